<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="dataentrytr.aspx.cs" Inherits="sybevan.dataentrytr" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>House-to-house collection plan</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager_1" runat="server" />
        <p>User: <asp:Label ID="lblUser" runat="server" /> |
            <asp:LinkButton ID="linkPreviousPage" runat="server" Text="Main menu" OnClick="linkPreviousPage_Click" /> |
            <asp:LinkButton ID="linkLogout" runat="server" Text="Log out" OnClick="linkLogout_Click" /></p>
        <h3>Household waste collection tracking plan</h3>
        <asp:UpdatePanel ID="UpdatePanel4" runat="server">
            <ContentTemplate>
                <p>ULB: <asp:DropDownList ID="ddlULB" runat="server" /></p>
                <p>Ward No.: <asp:TextBox ID="txtWard" runat="server" /></p>
                <p>From House: <asp:TextBox ID="txtFromHouse" runat="server" /></p>
                <p>To House: <asp:TextBox ID="txtToHouse" runat="server" /></p>
                <p>Total No. of Households: <asp:TextBox ID="txtTotNoHouseholds" runat="server" />
                    <asp:CompareValidator ID="CompareValidator3" runat="server" ControlToValidate="txtTotNoHouseholds" Operator="DataTypeCheck" Type="Integer" ErrorMessage="Numbers only" /></p>
                <p>Micro Planning Organization: <asp:TextBox ID="txtMicPlanOrg" runat="server" /></p>
                <p>Name of Nirmal Sathi: <asp:TextBox ID="txtNirmalSathi" runat="server" /></p>
                <p>Name of Nirmal Bandhu: <asp:TextBox ID="txtNirmalBandhu" runat="server" /></p>
                <p>Month: <asp:DropDownList ID="ddlMonth" runat="server">
                    <asp:ListItem>January</asp:ListItem><asp:ListItem>February</asp:ListItem><asp:ListItem>March</asp:ListItem>
                    <asp:ListItem>April</asp:ListItem><asp:ListItem>May</asp:ListItem><asp:ListItem>June</asp:ListItem>
                    <asp:ListItem>July</asp:ListItem><asp:ListItem>August</asp:ListItem><asp:ListItem>September</asp:ListItem>
                    <asp:ListItem>October</asp:ListItem><asp:ListItem>November</asp:ListItem><asp:ListItem>December</asp:ListItem>
                </asp:DropDownList>
                Year: <asp:DropDownList ID="ddlYear" runat="server">
                    <asp:ListItem>2021</asp:ListItem><asp:ListItem>2022</asp:ListItem><asp:ListItem>2023</asp:ListItem>
                    <asp:ListItem>2024</asp:ListItem><asp:ListItem>2025</asp:ListItem><asp:ListItem>2026</asp:ListItem>
                </asp:DropDownList></p>
            </ContentTemplate>
        </asp:UpdatePanel>
        <asp:UpdatePanel ID="UpdatePanel3" runat="server">
            <ContentTemplate>
                <asp:GridView ID="grdVwTRData" runat="server" AutoGenerateColumns="false" ShowFooter="true"
                    OnRowCommand="grdVwTRData_RowCommand" OnRowDataBound="grdVwTRData_RowDataBound" OnRowEditing="grdVwTRData_RowEditing"
                    OnRowCancelingEdit="grdVwTRData_RowCancelingEdit" OnRowUpdating="grdVwTRData_RowUpdating">
                    <Columns>
                        <asp:BoundField DataField="slno" HeaderText="slno" ReadOnly="true" />
                        <asp:BoundField DataField="slid" HeaderText="Sl. No." ReadOnly="true" />
                        <asp:TemplateField HeaderText="Name of the Household">
                            <ItemTemplate><%# Eval("hhname") %></ItemTemplate>
                            <FooterTemplate><asp:TextBox ID="txthouseholdname" runat="server" /></FooterTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField HeaderText="Holding Number">
                            <ItemTemplate><%# Eval("holdno") %></ItemTemplate>
                            <FooterTemplate><asp:TextBox ID="txtholdingno" runat="server" /></FooterTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField HeaderText="Name of the Road/Lane">
                            <ItemTemplate><%# Eval("road") %></ItemTemplate>
                            <FooterTemplate><asp:TextBox ID="txtroad" runat="server" /></FooterTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField HeaderText="Name of the W.G.U. (HH, Institution, Shop, Mall, Factory)">
                            <ItemTemplate><%# Eval("sgv") %></ItemTemplate>
                            <FooterTemplate><asp:TextBox ID="txtnamewgu" runat="server" /></FooterTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField HeaderText="Date">
                            <ItemTemplate><%# Eval("date_col") %></ItemTemplate>
                            <FooterTemplate><asp:TextBox ID="txtdateof" runat="server" /></FooterTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField HeaderText="Waste Given">
                            <ItemTemplate><%# Eval("wstcoll") %></ItemTemplate>
                            <EditItemTemplate>
                                <asp:Label ID="lblwastegiven" runat="server" Text='<%# Eval("wstcoll") %>' Visible="false" />
                                <asp:DropDownList ID="ddlwastegivenedit" runat="server"><asp:ListItem Value="" /><asp:ListItem>Yes</asp:ListItem><asp:ListItem>No</asp:ListItem></asp:DropDownList>
                            </EditItemTemplate>
                            <FooterTemplate><asp:DropDownList ID="ddlwastegiven" runat="server"><asp:ListItem Value="" /><asp:ListItem>Yes</asp:ListItem><asp:ListItem>No</asp:ListItem></asp:DropDownList></FooterTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField HeaderText="Waste Given in Segregated Manner">
                            <ItemTemplate><%# Eval("wstcollsm") %></ItemTemplate>
                            <EditItemTemplate>
                                <asp:Label ID="lblwastegivensm" runat="server" Text='<%# Eval("wstcollsm") %>' Visible="false" />
                                <asp:DropDownList ID="ddlwastegivensmedit" runat="server"><asp:ListItem Value="" /><asp:ListItem>Yes</asp:ListItem><asp:ListItem>No</asp:ListItem></asp:DropDownList>
                            </EditItemTemplate>
                            <FooterTemplate><asp:DropDownList ID="ddlwastegivensm" runat="server"><asp:ListItem Value="" /><asp:ListItem>Yes</asp:ListItem><asp:ListItem>No</asp:ListItem></asp:DropDownList></FooterTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField>
                            <FooterTemplate><asp:Button ID="btnAdd" runat="server" Text="Add" CommandName="insert" /></FooterTemplate>
                        </asp:TemplateField>
                    </Columns>
                </asp:GridView>
            </ContentTemplate>
        </asp:UpdatePanel>
        <p><asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" /></p>
    </form>
</body>
</html>
