<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="dashboardreport2.aspx.cs" Inherits="sybevan.dashboardreport2" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Dashboard report</title>
</head>
<body>
    <form id="form1" runat="server">
        <p><a href="javascript:history.back()">Back</a> | <a href="default.aspx">Main menu</a></p>
        <asp:Panel ID="Panel1" runat="server" />
    </form>
</body>
</html>
