<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="viewimage.aspx.cs" Inherits="sybevan.viewimage" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Ancillary work: photo</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>User: <asp:Label ID="lblUser" runat="server" /></p>
        <p><asp:Image ID="imgPhoto" runat="server" /></p>
        <p><asp:Label ID="lblMsg" runat="server" /></p>
    </form>
</body>
</html>
