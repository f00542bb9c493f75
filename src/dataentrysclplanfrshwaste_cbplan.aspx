<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="dataentrysclplanfrshwaste_cbplan.aspx.cs" Inherits="sybevan.dataentrysclplanfrshwaste_cbplan" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Scale-up plan, fresh waste: capacity building plan</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager_1" runat="server" />
        <p>User: <asp:Label ID="lblUser" runat="server" /> |
            <asp:LinkButton ID="linkPreviousPage" runat="server" Text="Main menu" OnClick="linkPreviousPage_Click" /> |
            <asp:LinkButton ID="linkLogout" runat="server" Text="Log out" OnClick="linkLogout_Click" /></p>
        <h3>Scale-up plan, fresh waste: capacity building plan</h3>
        <asp:UpdatePanel ID="UpdatePanel4" runat="server">
            <ContentTemplate>
                <p>ULB: <asp:DropDownList ID="ddlULB" runat="server" /></p>
                <p>Component: <asp:DropDownList ID="ddlcbcomponent" runat="server">
                        <asp:ListItem Value="Training of Nirmal Sathi">Training of Nirmal Sathi</asp:ListItem>
                        <asp:ListItem Value="Training of Nirmal Bandhu">Training of Nirmal Bandhu</asp:ListItem>
                        <asp:ListItem Value="Training of Programme Coordinator">Training of Programme Coordinator</asp:ListItem>
                        <asp:ListItem Value="Workshop">Workshop</asp:ListItem>
                        <asp:ListItem Value="Exposure Visit">Exposure Visit</asp:ListItem>
                    </asp:DropDownList></p>
                <p>Planned: <asp:TextBox ID="txtcbplanned" runat="server" />
                    <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="txtcbplanned" Operator="DataTypeCheck" Type="Integer" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                <p>Conducted: <asp:TextBox ID="txtcbconducted" runat="server" />
                    <asp:CompareValidator ID="CompareValidator2" runat="server" ControlToValidate="txtcbconducted" Operator="DataTypeCheck" Type="Integer" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                <p><asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" /></p>
            </ContentTemplate>
        </asp:UpdatePanel>
    </form>
</body>
</html>
