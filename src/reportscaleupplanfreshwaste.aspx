<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="reportscaleupplanfreshwaste.aspx.cs" Inherits="sybevan.reportscaleupplanfreshwaste" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Scale-up plan, fresh waste: report</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager_1" runat="server" />
        <p>User: <asp:Label ID="lblUser" runat="server" /> |
            <asp:LinkButton ID="linkPreviousPage" runat="server" Text="Main menu" OnClick="linkPreviousPage_Click" /> |
            <asp:LinkButton ID="linkLogout" runat="server" Text="Log out" OnClick="linkLogout_Click" /></p>
        <h3>Scale-up plan, fresh waste: report</h3>
        <p>ULB: <asp:DropDownList ID="ddlULB" runat="server" />
            <asp:Label ID="lblAllULB" runat="server" Text="All ULBs" /> <asp:CheckBox ID="chkAllULB" runat="server" /></p>
        <p><asp:Button ID="btnShow" runat="server" Text="Show" OnClick="btnShow_Click" />
            <asp:ImageButton ID="btnExprotExcel" runat="server" AlternateText="Export to Excel" OnClick="btnExprotExcel_Click" /></p>
    </form>
</body>
</html>
