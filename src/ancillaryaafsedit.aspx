<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ancillaryaafsedit.aspx.cs" Inherits="sybevan.ancillaryaafsedit" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Ancillary works: AA&amp;FS edit</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager_1" runat="server" />
        <p>User: <asp:Label ID="lblUser" runat="server" /> |
            <asp:LinkButton ID="linkPreviousPage" runat="server" Text="Main menu" OnClick="linkPreviousPage_Click" /> |
            <asp:LinkButton ID="linkLogout" runat="server" Text="Log out" OnClick="linkLogout_Click" /></p>
        <h3>Ancillary works: AA&amp;FS edit</h3>
        <asp:UpdatePanel ID="UpdatePanel4" runat="server">
            <ContentTemplate>
                <p>ULB: <asp:DropDownList ID="ddlULB" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlULB_SelectedIndexChanged" /></p>
                <p>Dumpsite location: <asp:DropDownList ID="ddlDumpsite" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlDumpsite_SelectedIndexChanged" /></p>
                <p>Name of the work: <asp:DropDownList ID="ddlNamoftheWork" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlNamoftheWork_SelectedIndexChanged" /></p>
                <p>Vetted estimated amount: <asp:TextBox ID="txtVettedAmt" runat="server" />
                    <asp:CompareValidator ID="CompareValidator4" runat="server" ControlToValidate="txtVettedAmt" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter an amount" /></p>
                <p>AA&amp;FS memo No.: <asp:DropDownList ID="ddlaafsmemono" runat="server" />
                    <asp:Button ID="btnShow" runat="server" Text="Show" OnClick="btnShow_Click" /></p>
                <div id="divConsvData" runat="server">
                    <p>AA&amp;FS issued: <asp:DropDownList ID="ddlaafsissued" runat="server">
                        <asp:ListItem>Yes</asp:ListItem>
                        <asp:ListItem>No</asp:ListItem>
                    </asp:DropDownList></p>
                    <p>AA&amp;FS memo No.: <asp:TextBox ID="txtaafsmemono" runat="server" /></p>
                    <p>AA&amp;FS memo date: <asp:TextBox ID="txtaafsmemodate" runat="server" />
                        <ajaxToolkit:CalendarExtender ID="CalendarExtender12" runat="server" TargetControlID="txtaafsmemodate" Format="dd/MM/yyyy" /></p>
                    <p>AA&amp;FS amount: <asp:TextBox ID="txtaafsamt" runat="server" />
                        <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="txtaafsamt" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter an amount" /></p>
                    <asp:TextBox ID="txtslno" runat="server" style="display:none" />
                </div>
                <p><asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" /></p>
            </ContentTemplate>
        </asp:UpdatePanel>
    </form>
</body>
</html>
