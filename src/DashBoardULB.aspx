<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DashBoardULB.aspx.cs" Inherits="sybevan.dashboardulb" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Legacy waste dashboard by ULB</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>User: <asp:Label ID="lblUser" runat="server" /> |
            <asp:LinkButton ID="linkPreviousPage" runat="server" Text="Main menu" OnClick="linkPreviousPage_Click" /> |
            <asp:LinkButton ID="linkLogout" runat="server" Text="Log out" OnClick="linkLogout_Click" /></p>
        <%-- Menu groups that the code hides by role. --%>
        <div><span id="dd1" runat="server"></span> <span id="dd2" runat="server"></span> <span id="dd3" runat="server"></span> <span id="dd4" runat="server"></span> <span id="dd5" runat="server"></span> <span id="dd6" runat="server"></span> <span id="dd7" runat="server"></span> <span id="dd8" runat="server"></span> <span id="dd9" runat="server"></span> <span id="dd10" runat="server"></span> <span id="dd11" runat="server"></span></div>
        <h3>Legacy waste bio-mining by ULB</h3>
        <p>ULB: <asp:DropDownList ID="ddlULB" runat="server" />
            <asp:Button ID="btnShow" runat="server" Text="Show" OnClick="btnShow_Click" /></p>
        <div id="pnlulbdashboard" runat="server">
            <ul>
            <li>Tendered quantity (MT), target: <asp:LinkButton ID="LinkButton1" runat="server" Text="0" OnClientClick="location='dashboardreport2.aspx?viewoption=1&amp;ulb='+document.getElementById('ddlULB').value;return false;" /></li>
            <li>Processed till date (MT): <asp:LinkButton ID="LinkButton2" runat="server" Text="0" OnClientClick="location='dashboardreport2.aspx?viewoption=2&amp;ulb='+document.getElementById('ddlULB').value;return false;" /></li>
            <li>Disposed till date (MT): <asp:LinkButton ID="LinkButton3" runat="server" Text="0" OnClientClick="location='dashboardreport2.aspx?viewoption=3&amp;ulb='+document.getElementById('ddlULB').value;return false;" /></li>
            <li>Sites completed: <asp:LinkButton ID="LinkButton4" runat="server" Text="0" OnClientClick="location='dashboardreport2.aspx?viewoption=6&amp;ulb='+document.getElementById('ddlULB').value;return false;" /></li>
            <li>Processed today (MT): <asp:LinkButton ID="LinkButton5" runat="server" Text="0" OnClientClick="location='dashboardreport2.aspx?viewoption=4&amp;ulb='+document.getElementById('ddlULB').value;return false;" /></li>
            <li>Disposed today (MT): <asp:LinkButton ID="LinkButton6" runat="server" Text="0" OnClientClick="location='dashboardreport2.aspx?viewoption=5&amp;ulb='+document.getElementById('ddlULB').value;return false;" /></li>
            </ul>
            <asp:LinkButton ID="lnkbtnCloseDashboard" runat="server" Text="Close" OnClick="lnkbtnCloseDashboard_Click" />
        </div>
    </form>
</body>
</html>
