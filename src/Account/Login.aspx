<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Login.aspx.cs" Inherits="sybevan.Account.Login" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Log in</title>
</head>
<body>
    <form id="form1" runat="server">
        <h2>Log in</h2>
        <p>User: <asp:TextBox ID="txtUserName" runat="server" /></p>
        <p>Password: <asp:TextBox ID="txtUserPass" runat="server" TextMode="Password" /></p>
        <p><asp:CheckBox ID="exampleCheck1" runat="server" Text="Remember me" /></p>
        <p><asp:Button ID="cmdLogin" runat="server" Text="Log in" OnClick="cmdLogin_Click" /></p>
        <p><asp:LinkButton ID="LinkButtonCantLogIn" runat="server" Text="Forgot password?" OnClick="LinkButtonCantLogIn_Click" /></p>
        <p><asp:Label ID="lblMsg" runat="server" /></p>
    </form>
</body>
</html>
