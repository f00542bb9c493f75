<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="dashboard2.aspx.cs" Inherits="sybevan.dashboard2" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Dashboard</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>User: <asp:Label ID="lblUser" runat="server" /> | <a href="default.aspx">Main menu</a> | <a href="dashboard.aspx">Legacy waste dashboard</a></p>
    </form>
</body>
</html>
