<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="dataentryeh.aspx.cs" Inherits="sybevan.dataentryeh" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Enumeration of households</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager_1" runat="server" />
        <p>User: <asp:Label ID="lblUser" runat="server" /> |
            <asp:LinkButton ID="linkPreviousPage" runat="server" Text="Main menu" OnClick="linkPreviousPage_Click" /> |
            <asp:LinkButton ID="linkLogout" runat="server" Text="Log out" OnClick="linkLogout_Click" /></p>
        <h3>Enumeration of households</h3>
        <asp:UpdatePanel ID="UpdatePanel4" runat="server">
            <ContentTemplate>
                <p>ULB: <asp:DropDownList ID="ddlULB" runat="server" /></p>
                <p>Date: <asp:TextBox ID="txtDateof" runat="server" />
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtDateof" Format="dd/MM/yyyy" /></p>
                <p>Ward No.: <asp:TextBox ID="txtWard" runat="server" /></p>
                <p>Name of the occupant of household/commercial/establishment: <asp:TextBox ID="txtoccupanthousehold" runat="server" /></p>
                <p>Type of occupant: <asp:TextBox ID="txttypeoccupant" runat="server" /></p>
                <p>Owner/Tenant: <asp:DropDownList ID="ddlOwnTent" runat="server">
                    <asp:ListItem>Owner</asp:ListItem>
                    <asp:ListItem>Tenant</asp:ListItem>
                </asp:DropDownList></p>
                <p>Address/Location: <asp:TextBox ID="txtAddLoc" runat="server" /></p>
                <p>Mobile No.: <asp:TextBox ID="txtMobNo" runat="server" /></p>
                <p>No. of the existing persons: <asp:TextBox ID="txtNoExistPers" runat="server" />
                    <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="txtNoExistPers" Operator="DataTypeCheck" Type="Integer" ErrorMessage="Enter a number" /></p>
                <p>Name of the assigned Nirmal Bandhu (if any): <asp:TextBox ID="txtNirmalBandhu" runat="server" /></p>
                <p>Household bins provided or not: <asp:DropDownList ID="ddlhouseholdbins" runat="server">
                    <asp:ListItem>Yes</asp:ListItem>
                    <asp:ListItem>No</asp:ListItem>
                </asp:DropDownList></p>
                <p><asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" /></p>
            </ContentTemplate>
        </asp:UpdatePanel>
    </form>
</body>
</html>
