<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="dataentryvcedit.aspx.cs" Inherits="sybevan.dataentryvcedit" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Vehicle deployment plan: edit</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager_1" runat="server" />
        <p>User: <asp:Label ID="lblUser" runat="server" /> |
            <asp:LinkButton ID="linkPreviousPage" runat="server" Text="Main menu" OnClick="linkPreviousPage_Click" /> |
            <asp:LinkButton ID="linkLogout" runat="server" Text="Log out" OnClick="linkLogout_Click" /></p>
        <h3>Vehicle deployment plan: edit</h3>
        <asp:UpdatePanel ID="UpdatePanel4" runat="server">
            <ContentTemplate>
                <p>ULB: <asp:DropDownList ID="ddlULB" runat="server" /></p>
                <p>Date: <asp:DropDownList ID="ddlDate" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlDate_SelectedIndexChanged" />
                    Ward No.: <asp:DropDownList ID="ddlWard" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlWard_SelectedIndexChanged" />
                    <asp:Button ID="btnShow" runat="server" Text="Show" OnClick="btnShow_Click" /></p>
            </ContentTemplate>
        </asp:UpdatePanel>
        <div id="divvcData" runat="server">
        <asp:UpdatePanel ID="UpdatePanel1" runat="server">
            <ContentTemplate>
                <p>Date: <asp:TextBox ID="txtDateof" runat="server" />
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtDateof" Format="dd/MM/yyyy" /></p>
                <p>Ward No.: <asp:TextBox ID="txtWard" runat="server" />
                    <asp:CompareValidator ID="CompareValidator2" runat="server" ControlToValidate="txtWard" Operator="DataTypeCheck" Type="Double" ErrorMessage="Numbers only" /></p>
                <p>Present Household: <asp:TextBox ID="txtPresenthousehold" runat="server" />
                    <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="txtPresenthousehold" Operator="DataTypeCheck" Type="Double" ErrorMessage="Numbers only" /></p>
                <p>Present Population: <asp:TextBox ID="txtPresentPopulation" runat="server" />
                    <asp:CompareValidator ID="CompareValidator3" runat="server" ControlToValidate="txtPresentPopulation" Operator="DataTypeCheck" Type="Double" ErrorMessage="Numbers only" /></p>
                <p>Waste Generation in gpcd (As considered): <asp:TextBox ID="txtwastegengpcd" runat="server" />
                    <asp:CompareValidator ID="CompareValidator4" runat="server" ControlToValidate="txtwastegengpcd" Operator="DataTypeCheck" Type="Double" ErrorMessage="Numbers only" /></p>
                <p>Waste Generation in the year 2021 in TPD: <asp:TextBox ID="txtwastegen2021tpd" runat="server" />
                    <asp:CompareValidator ID="CompareValidator5" runat="server" ControlToValidate="txtwastegen2021tpd" Operator="DataTypeCheck" Type="Double" ErrorMessage="Numbers only" /></p>
                <p>Dry Waste (in MT) @40% of the waste: <asp:TextBox ID="txtdrywastemtmt" runat="server" />
                    <asp:CompareValidator ID="CompareValidator6" runat="server" ControlToValidate="txtdrywastemtmt" Operator="DataTypeCheck" Type="Double" ErrorMessage="Numbers only" /></p>
                <p>Wet Waste (in MT) @60% of the waste: <asp:TextBox ID="txtwetwastemtmt" runat="server" />
                    <asp:CompareValidator ID="CompareValidator7" runat="server" ControlToValidate="txtwetwastemtmt" Operator="DataTypeCheck" Type="Double" ErrorMessage="Numbers only" /></p>
                <p>Pedal Tri Cycle Van (2 Trips) @61 Kg/trip/day for Dry waste: <asp:TextBox ID="txtpedaltricvdrywst" runat="server" />
                    <asp:CompareValidator ID="CompareValidator8" runat="server" ControlToValidate="txtpedaltricvdrywst" Operator="DataTypeCheck" Type="Double" ErrorMessage="Numbers only" /></p>
                <p>Pedal Tri Cycle Van @81 Kg/trip/day for Wet waste: <asp:TextBox ID="txtpedaltricvwetwst" runat="server" />
                    <asp:CompareValidator ID="CompareValidator9" runat="server" ControlToValidate="txtpedaltricvwetwst" Operator="DataTypeCheck" Type="Double" ErrorMessage="Numbers only" /></p>
                <p>Total Pedal Tri Cycle Van (Maximum Vehicle of Dry Waste &amp; Wet Waste): <asp:TextBox ID="txtTotpedaltricvdrywet" runat="server" />
                    <asp:CompareValidator ID="CompareValidator10" runat="server" ControlToValidate="txtTotpedaltricvdrywet" Operator="DataTypeCheck" Type="Double" ErrorMessage="Numbers only" /></p>
                <p>Total Pedal Tri Cycle including 20% Stand by: <asp:TextBox ID="txtTotPedaltricycle20per" runat="server" />
                    <asp:CompareValidator ID="CompareValidator19" runat="server" ControlToValidate="txtTotPedaltricycle20per" Operator="DataTypeCheck" Type="Double" ErrorMessage="Numbers only" /></p>
                <p>Pedal Tri Cycle Needed (2021): <asp:TextBox ID="txtpedaltricneed2021" runat="server" />
                    <asp:CompareValidator ID="CompareValidator11" runat="server" ControlToValidate="txtpedaltricneed2021" Operator="DataTypeCheck" Type="Double" ErrorMessage="Numbers only" /></p>
                <p>Battery Operated Tipper (2021): <asp:TextBox ID="txtBattOprtdTripper" runat="server" />
                    <asp:CompareValidator ID="CompareValidator12" runat="server" ControlToValidate="txtBattOprtdTripper" Operator="DataTypeCheck" Type="Double" ErrorMessage="Numbers only" /></p>
                <p>Fuel Operated Tipper 4 Wheeler @672 Kg/trip/day of Dry Waste: <asp:TextBox ID="txtFuelOprtdTripperDryWst" runat="server" />
                    <asp:CompareValidator ID="CompareValidator13" runat="server" ControlToValidate="txtFuelOprtdTripperDryWst" Operator="DataTypeCheck" Type="Double" ErrorMessage="Numbers only" /></p>
                <p>Fuel Operated Tipper 4 Wheeler @896 Kg/trip/day of Wet Waste: <asp:TextBox ID="txtFuelOprtdTripperWetyWst" runat="server" />
                    <asp:CompareValidator ID="CompareValidator14" runat="server" ControlToValidate="txtFuelOprtdTripperWetyWst" Operator="DataTypeCheck" Type="Double" ErrorMessage="Numbers only" /></p>
                <p>Total Fuel Operated Tipper: <asp:TextBox ID="txtTotFuelOperatedTripper" runat="server" />
                    <asp:CompareValidator ID="CompareValidator15" runat="server" ControlToValidate="txtTotFuelOperatedTripper" Operator="DataTypeCheck" Type="Double" ErrorMessage="Numbers only" /></p>
                <p>Total Fuel Operated Tipper including 20% Stand by: <asp:TextBox ID="txtTotFuelOperatedTripper20stndby" runat="server" />
                    <asp:CompareValidator ID="CompareValidator16" runat="server" ControlToValidate="txtTotFuelOperatedTripper20stndby" Operator="DataTypeCheck" Type="Double" ErrorMessage="Numbers only" /></p>
                <p>Fuel Operated Tipper Needed (2021) 4 Wheeler: <asp:TextBox ID="txtFuelOprtTripperNeed2021wh4" runat="server" />
                    <asp:CompareValidator ID="CompareValidator17" runat="server" ControlToValidate="txtFuelOprtTripperNeed2021wh4" Operator="DataTypeCheck" Type="Double" ErrorMessage="Numbers only" /></p>
                <p>Fuel Operated Tipper Needed (2021) 3 Wheeler: <asp:TextBox ID="txtFuelOprtTripperNeed2021wh3" runat="server" />
                    <asp:CompareValidator ID="CompareValidator18" runat="server" ControlToValidate="txtFuelOprtTripperNeed2021wh3" Operator="DataTypeCheck" Type="Double" ErrorMessage="Numbers only" /></p>
            </ContentTemplate>
        </asp:UpdatePanel>
        </div>
        <p><asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" /></p>
    </form>
</body>
</html>
