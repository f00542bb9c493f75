<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="dataentrysclplanfrshwaste_master_pc.aspx.cs" Inherits="sybevan.dataentrysclplanfrshwaste_master_pc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Scale-up plan, fresh waste: programme coordinator</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager_1" runat="server" />
        <p>User: <asp:Label ID="lblUser" runat="server" /> |
            <asp:LinkButton ID="linkPreviousPage" runat="server" Text="Main menu" OnClick="linkPreviousPage_Click" /> |
            <asp:LinkButton ID="linkLogout" runat="server" Text="Log out" OnClick="linkLogout_Click" /></p>
        <h3>Scale-up plan, fresh waste: programme coordinator</h3>
        <asp:UpdatePanel ID="UpdatePanel4" runat="server">
            <ContentTemplate>
                <p>ULB: <asp:DropDownList ID="ddlULB" runat="server" /></p>
                <p>Programme coordinator name: <asp:TextBox ID="txtprgcoordnm" runat="server" /></p>
                <p>Contact no.: <asp:TextBox ID="txtprgcoordcontactno" runat="server" /></p>
                <p>Wards assigned:</p>
                <asp:Panel ID="checkBoxPanel" runat="server">
                    <asp:CheckBoxList ID="chkwardsassigned" runat="server" RepeatColumns="15" />
                </asp:Panel>
                <p><asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" /></p>
            </ContentTemplate>
        </asp:UpdatePanel>
    </form>
</body>
</html>
