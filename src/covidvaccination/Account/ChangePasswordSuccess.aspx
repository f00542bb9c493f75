<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ChangePasswordSuccess.aspx.cs" Inherits="covidvaccination.Account.ChangePasswordSuccess" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Change password</title>
</head>
<body>
    <form runat="server">
        <h2>Change password</h2>
        <p>Your password has been changed successfully.</p>
        <p><a href="../../default.aspx">Main menu</a></p>
    </form>
</body>
</html>
