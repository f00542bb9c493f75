<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="reportvchmstdtl.aspx.cs" Inherits="sybevan.reportvchmstdtl" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Vehicle master and service details</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager_1" runat="server" />
        <p>User: <asp:Label ID="lblUser" runat="server" /> |
            <asp:LinkButton ID="linkPreviousPage" runat="server" Text="Main menu" OnClick="linkPreviousPage_Click" /> |
            <asp:LinkButton ID="linkLogout" runat="server" Text="Log out" OnClick="linkLogout_Click" /></p>
        <h3>Vehicle master and service details</h3>
        <p>ULB: <asp:DropDownList ID="ddlULB" runat="server" />
            <asp:Label ID="lblAllULB" runat="server" Text="All ULBs" /> <asp:CheckBox ID="chkAllULB" runat="server" />
            <asp:Button ID="btnShow" runat="server" Text="Show" OnClick="btnShow_Click" />
            <asp:ImageButton ID="btnExprotExcel" runat="server" AlternateText="Export to Excel" OnClick="btnExprotExcel_Click" />
            <asp:LinkButton ID="Linkdownload" runat="server" Text="Download vehicle master (CSV)" OnClick="linkDownload_Click" /></p>
        <table id="tableReport" runat="server" border="1">
            <tr><th>ULB</th><th>Date</th><th>Vehicle Type</th><th>Company Make</th><th>Registration No.</th><th>Capacity</th><th>Purchase Price</th><th>Purchase Date</th><th>Receiver's Name</th><th>Receipt Date</th><th>Commissioning Date</th><th>Chasis No.</th><th>Engine No.</th><th>Onroad Operation Date</th><th>No. of Services as per contract</th><th>No. of Services Done</th><th>ULB Vehicle Incharge</th><th>Contact No.</th><th>Functional/Non Functional</th></tr>
        </table>
    </form>
</body>
</html>
