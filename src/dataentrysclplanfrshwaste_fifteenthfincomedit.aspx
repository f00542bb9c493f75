<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="dataentrysclplanfrshwaste_fifteenthfincomedit.aspx.cs" Inherits="sybevan.dataentrysclplanfrshwaste_fifteenthfincomedit" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Scale-up plan, fresh waste: 15th Finance Commission fund</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager_1" runat="server" />
        <p>User: <asp:Label ID="lblUser" runat="server" /> |
            <asp:LinkButton ID="linkPreviousPage" runat="server" Text="Main menu" OnClick="linkPreviousPage_Click" /> |
            <asp:LinkButton ID="linkLogout" runat="server" Text="Log out" OnClick="linkLogout_Click" /></p>
        <h3>Scale-up plan, fresh waste: 15th Finance Commission fund</h3>
        <asp:UpdatePanel ID="UpdatePanel4" runat="server">
            <ContentTemplate>
                <p>ULB: <asp:DropDownList ID="ddlULB" runat="server" /></p>
                <p>Financial year: <asp:DropDownList ID="ddlfin_year" runat="server">
                        <asp:ListItem Value="2021-22" Text="2021-22" />
                        <asp:ListItem Value="2022-23" Text="2022-23" />
                        <asp:ListItem Value="2023-24" Text="2023-24" />
                        <asp:ListItem Value="2024-25" Text="2024-25" />
                        <asp:ListItem Value="2025-26" Text="2025-26" />
                    </asp:DropDownList></p>
                <p>Installment: <asp:DropDownList ID="ddlinstallment" runat="server">
                        <asp:ListItem Value="1st Installment" Text="1st Installment" />
                        <asp:ListItem Value="2nd Installment" Text="2nd Installment" />
                    </asp:DropDownList></p>
                <p>Activity: <asp:DropDownList ID="ddlactivity" runat="server">
                        <asp:ListItem Value="Door-to-door collection" Text="Door-to-door collection" />
                        <asp:ListItem Value="Processing and disposal" Text="Processing and disposal" />
                        <asp:ListItem Value="IEC and capacity building" Text="IEC and capacity building" />
                    </asp:DropDownList></p>
                <p><asp:Button ID="btnShow" runat="server" Text="Show" OnClick="btnShow_Click" /></p>
                <div id="disclupfrwstData" runat="server">
                    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
                        <ContentTemplate>
                            <p>Tied grant: <asp:TextBox ID="txtfifteenfincomtiedgrant" runat="server" />
                                <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="txtfifteenfincomtiedgrant" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <p>UC amount: <asp:TextBox ID="txtfifteenfincomucamt" runat="server" />
                                <asp:CompareValidator ID="CompareValidator2" runat="server" ControlToValidate="txtfifteenfincomucamt" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <p>Planned, physical: <asp:TextBox ID="txtplanned_phy" runat="server" />
                                <asp:CompareValidator ID="CompareValidator3" runat="server" ControlToValidate="txtplanned_phy" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <p>Planned, financial: <asp:TextBox ID="txtplanned_fin" runat="server" />
                                <asp:CompareValidator ID="CompareValidator4" runat="server" ControlToValidate="txtplanned_fin" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <p>Implemented, physical: <asp:TextBox ID="txtimplemented_phy" runat="server" />
                                <asp:CompareValidator ID="CompareValidator5" runat="server" ControlToValidate="txtimplemented_phy" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <p>Implemented, financial: <asp:TextBox ID="txtimplemented_fin" runat="server" />
                                <asp:CompareValidator ID="CompareValidator6" runat="server" ControlToValidate="txtimplemented_fin" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                        </ContentTemplate>
                    </asp:UpdatePanel>
                </div>
                <p><asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" /></p>
            </ContentTemplate>
        </asp:UpdatePanel>
    </form>
</body>
</html>
