<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="reportvc.aspx.cs" Inherits="sybevan.reportvc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Details of vehicles calculations</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager_1" runat="server" />
        <p>User: <asp:Label ID="lblUser" runat="server" /> |
            <asp:LinkButton ID="linkPreviousPage" runat="server" Text="Main menu" OnClick="linkPreviousPage_Click" /> |
            <asp:LinkButton ID="linkLogout" runat="server" Text="Log out" OnClick="linkLogout_Click" /></p>
        <h3>Details of vehicles calculations</h3>
        <p>ULB: <asp:DropDownList ID="ddlULB" runat="server" />
            <asp:Label ID="lblAllULB" runat="server" Text="All ULBs" /> <asp:CheckBox ID="chkAllULB" runat="server" />
            <asp:Button ID="btnShow" runat="server" Text="Show" OnClick="btnShow_Click" />
            <asp:ImageButton ID="btnExprotExcel" runat="server" AlternateText="Export to Excel" OnClick="btnExprotExcel_Click" /></p>
        <table id="tableReport" runat="server" border="1">
            <tr><th>ULB</th><th>Date</th><th>Ward No</th><th>Present Household</th><th>Present Population</th><th>Waste Generation in gpcd (As considered)</th><th>Waste Generation in the year 2021 in TPD</th><th>Dry Waste (in MT) @40% of the waste</th><th>Wet Waste (in MT) @60% of the waste</th><th>Pedal Tri Cycle Van (2 Trips) @61 Kg/trip/day for Dry waste</th><th>Pedal Tri Cycle Van @81 Kg/trip/day for Wet waste</th><th>Total Pedal Tri Cycle Van (Maximum Vehicle of Dry Waste &amp; Wet Waste)</th><th>Total Pedal Tri Cycle including 20% Stand by</th><th>Pedal Tri Cycle Needed (2021)</th><th>Battery Operated Tipper (2021)</th><th>Fuel Operated Tipper 4 Wheeler (2 Tips) @672 Kg/trip/day of Dry Waste</th><th>Fuel Operated Tipper 4 Wheeler (2 Tips) @896 Kg/trip/day of Wet Waste</th><th>Total Fuel Operated Tripper</th><th>Total Fuel Operated Tripper including 20% Stand by</th><th>Fuel Operated Tripper Needed (2021) 4 Wheeler</th><th>Fuel Operated Tripper Needed (2021) 3 Wheeler</th></tr>
        </table>
    </form>
</body>
</html>
