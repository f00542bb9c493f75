<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ancillarydumpsiteedit.aspx.cs" Inherits="sybevan.ancillarydumpsiteedit" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Ancillary works: dumpsite edit</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager_1" runat="server" />
        <p>User: <asp:Label ID="lblUser" runat="server" /> |
            <asp:LinkButton ID="linkPreviousPage" runat="server" Text="Main menu" OnClick="linkPreviousPage_Click" /> |
            <asp:LinkButton ID="linkLogout" runat="server" Text="Log out" OnClick="linkLogout_Click" /></p>
        <h3>Ancillary works: dumpsite edit</h3>
        <asp:UpdatePanel ID="UpdatePanel4" runat="server">
            <ContentTemplate>
                <p>ULB: <asp:DropDownList ID="ddlULB" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlULB_SelectedIndexChanged" /></p>
                <p>Dumpsite location: <asp:DropDownList ID="ddlDumpsiteLocation" runat="server" />
                    <asp:Button ID="btnShow" runat="server" Text="Show" OnClick="btnShow_Click" /></p>
                <div id="divConsvData" runat="server">
                    <p>No. of wards: <asp:TextBox ID="txtWard" runat="server" />
                        <asp:CompareValidator ID="CompareValidator4" runat="server" ControlToValidate="txtWard" Operator="DataTypeCheck" Type="Integer" ErrorMessage="Enter a number" /></p>
                    <p>Dumpsite location: <asp:TextBox ID="txtDumpsiteLocation" runat="server" /></p>
                </div>
                <p><asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" /></p>
            </ContentTemplate>
        </asp:UpdatePanel>
    </form>
</body>
</html>
