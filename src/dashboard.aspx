<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="dashboard.aspx.cs" Inherits="sybevan.dashboard" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Legacy waste dashboard</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>User: <asp:Label ID="lblUser" runat="server" /> |
            <asp:LinkButton ID="linkPreviousPage" runat="server" Text="Main menu" OnClick="linkPreviousPage_Click" /> |
            <asp:LinkButton ID="linkLogout" runat="server" Text="Log out" OnClick="linkLogout_Click" /></p>
        <%-- Menu groups that the code hides by role. --%>
        <div><span id="dd1" runat="server"></span> <span id="dd2" runat="server"></span> <span id="dd3" runat="server"></span> <span id="dd4" runat="server"></span> <span id="dd5" runat="server"></span> <span id="dd6" runat="server"></span> <span id="dd7" runat="server"></span> <span id="dd8" runat="server"></span> <span id="dd9" runat="server"></span> <span id="dd10" runat="server"></span> <span id="dd11" runat="server"></span></div>
        <h3>Legacy waste bio-mining</h3>
        <p><asp:HyperLink ID="lnkbtnULBDashboard" runat="server" NavigateUrl="~/DashBoardULB.aspx" Text="Dashboard by ULB" /></p>
        <ul>
            <li>Tendered quantity (MT), target: <asp:LinkButton ID="LinkButton1" runat="server" Text="0" OnClientClick="location='dashboardreport1.aspx?viewoption=1';return false;" /></li>
            <li>Processed till date (MT): <asp:LinkButton ID="LinkButton2" runat="server" Text="0" OnClientClick="location='dashboardreport1.aspx?viewoption=2';return false;" /></li>
            <li>Disposed till date (MT): <asp:LinkButton ID="LinkButton3" runat="server" Text="0" OnClientClick="location='dashboardreport1.aspx?viewoption=3';return false;" /></li>
            <li>Sites completed: <asp:LinkButton ID="LinkButton4" runat="server" Text="0" OnClientClick="location='dashboardreport1.aspx?viewoption=6';return false;" /></li>
            <li>Processed today (MT): <asp:LinkButton ID="LinkButton5" runat="server" Text="0" OnClientClick="location='dashboardreport1.aspx?viewoption=4';return false;" /></li>
            <li>Disposed today (MT): <asp:LinkButton ID="LinkButton6" runat="server" Text="0" OnClientClick="location='dashboardreport1.aspx?viewoption=5';return false;" /></li>
        </ul>
    </form>
</body>
</html>
