<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="dataentrysclplanfrshwaste_iecplan.aspx.cs" Inherits="sybevan.dataentrysclplanfrshwaste_iecplan" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Scale-up plan, fresh waste: IEC plan</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager_1" runat="server" />
        <p>User: <asp:Label ID="lblUser" runat="server" /> |
            <asp:LinkButton ID="linkPreviousPage" runat="server" Text="Main menu" OnClick="linkPreviousPage_Click" /> |
            <asp:LinkButton ID="linkLogout" runat="server" Text="Log out" OnClick="linkLogout_Click" /></p>
        <h3>Scale-up plan, fresh waste: IEC plan</h3>
        <asp:UpdatePanel ID="UpdatePanel4" runat="server">
            <ContentTemplate>
                <p>ULB: <asp:DropDownList ID="ddlULB" runat="server" /></p>
                <p>Ward no.: <asp:TextBox ID="txtward_no" runat="server" />
                    <asp:CompareValidator ID="CompareValidator5" runat="server" ControlToValidate="txtward_no" Operator="DataTypeCheck" Type="Integer" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                <p>IEC material: <asp:DropDownList ID="ddlIECMaterial" runat="server">
                        <asp:ListItem Value="Hoarding">Hoarding</asp:ListItem>
                        <asp:ListItem Value="Banner">Banner</asp:ListItem>
                        <asp:ListItem Value="Wall Painting">Wall Painting</asp:ListItem>
                        <asp:ListItem Value="Leaflet">Leaflet</asp:ListItem>
                        <asp:ListItem Value="Sticker">Sticker</asp:ListItem>
                    </asp:DropDownList></p>
                <p>Planned: <asp:TextBox ID="txtiecplanned" runat="server" />
                    <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="txtiecplanned" Operator="DataTypeCheck" Type="Integer" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                <p>Installed / distributed: <asp:TextBox ID="txtiecinstalled" runat="server" />
                    <asp:CompareValidator ID="CompareValidator2" runat="server" ControlToValidate="txtiecinstalled" Operator="DataTypeCheck" Type="Integer" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                <p><asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" /></p>
            </ContentTemplate>
        </asp:UpdatePanel>
    </form>
</body>
</html>
