<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="assetregisteredit.aspx.cs" Inherits="sybevan.assetregisteredit" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Edit assets</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager_1" runat="server" />
        <p>User: <asp:Label ID="lblUser" runat="server" /> |
            <asp:LinkButton ID="linkPreviousPage" runat="server" Text="Main menu" OnClick="linkPreviousPage_Click" /> |
            <asp:LinkButton ID="linkLogout" runat="server" Text="Log out" OnClick="linkLogout_Click" /></p>
        <%-- Menu entries that the code hides by role. --%>
        <div><span id="Li1" runat="server"></span> <span id="Li2" runat="server"></span> <span id="dd1" runat="server"></span> <span id="dd10" runat="server"></span> <span id="dd11" runat="server"></span> <span id="dd12" runat="server"></span> <span id="dd2" runat="server"></span> <span id="dd3" runat="server"></span> <span id="dd4" runat="server"></span> <span id="dd5" runat="server"></span> <span id="dd6" runat="server"></span> <span id="dd7" runat="server"></span> <span id="dd8" runat="server"></span> <span id="dd9" runat="server"></span>
            <a id="A1" runat="server"></a> <a id="A10" runat="server"></a> <a id="A11" runat="server"></a> <a id="A12" runat="server"></a> <a id="A13" runat="server"></a> <a id="A14" runat="server"></a> <a id="A15" runat="server"></a> <a id="A16" runat="server"></a> <a id="A17" runat="server"></a> <a id="A18" runat="server"></a> <a id="A19" runat="server"></a> <a id="A2" runat="server"></a> <a id="A20" runat="server"></a> <a id="A21" runat="server"></a> <a id="A22" runat="server"></a> <a id="A23" runat="server"></a> <a id="A24" runat="server"></a> <a id="A25" runat="server"></a> <a id="A26" runat="server"></a> <a id="A27" runat="server"></a> <a id="A28" runat="server"></a> <a id="A29" runat="server"></a> <a id="A3" runat="server"></a> <a id="A30" runat="server"></a> <a id="A4" runat="server"></a> <a id="A5" runat="server"></a> <a id="A555" runat="server"></a> <a id="A556" runat="server"></a> <a id="A557" runat="server"></a> <a id="A558" runat="server"></a> <a id="A559" runat="server"></a> <a id="A560" runat="server"></a> <a id="A561" runat="server"></a> <a id="A562" runat="server"></a> <a id="A563" runat="server"></a> <a id="A564" runat="server"></a> <a id="A565" runat="server"></a> <a id="A566" runat="server"></a> <a id="A567" runat="server"></a> <a id="A568" runat="server"></a> <a id="A569" runat="server"></a> <a id="A570" runat="server"></a> <a id="A571" runat="server"></a> <a id="A572" runat="server"></a> <a id="A573" runat="server"></a> <a id="A574" runat="server"></a> <a id="A575" runat="server"></a> <a id="A576" runat="server"></a> <a id="A577" runat="server"></a> <a id="A578" runat="server"></a> <a id="A6" runat="server"></a> <a id="A7" runat="server"></a> <a id="A8" runat="server"></a> <a id="A9" runat="server"></a> <a id="A921" runat="server"></a> <a id="A922" runat="server"></a> <a id="A923" runat="server"></a> <a id="A931" runat="server"></a> <a id="A932" runat="server"></a> <a id="A933" runat="server"></a> <a id="A934" runat="server"></a> <a id="A935" runat="server"></a> <a id="A936" runat="server"></a> <a id="A937" runat="server"></a> <a id="AA31" runat="server"></a> <a id="AA32" runat="server"></a> <a id="AA33" runat="server"></a> <a id="AA36" runat="server"></a> <a id="AA37" runat="server"></a> <a id="AA38" runat="server"></a> <a id="AA39" runat="server"></a> <a id="AA40" runat="server"></a> <a id="AA41" runat="server"></a> <a id="AA42" runat="server"></a> <a id="AA43" runat="server"></a> <a id="AA45" runat="server"></a> <a id="AA46" runat="server"></a> <a id="AA47" runat="server"></a> <a id="AA48" runat="server"></a> <a id="AA49" runat="server"></a> <a id="AA99" runat="server"></a> <a id="AB51" runat="server"></a> <a id="AB52" runat="server"></a> <a id="AB53" runat="server"></a> <a id="dd92" runat="server"></a></div>
        <h3>Edit assets</h3>
        <asp:UpdatePanel ID="UpdatePanel4" runat="server">
            <ContentTemplate>
                <p>Building: <asp:DropDownList ID="ddlBldgInstalled" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBldgInstalled_SelectedIndexChanged" />
                    Floor: <asp:DropDownList ID="ddlFloorInstalled" runat="server" />
                    <asp:Button ID="btnShow" runat="server" Text="Show" OnClick="btnShow_Click" /></p>
            </ContentTemplate>
        </asp:UpdatePanel>
        <asp:UpdatePanel ID="UpdatePanel3" runat="server">
            <ContentTemplate>
                <div id="divtrData" runat="server">
                <asp:GridView ID="grdVwTRData" runat="server" AutoGenerateColumns="false" OnRowDataBound="grdVwTRData_RowDataBound" OnRowEditing="grdVwTRData_RowEditing" OnRowCancelingEdit="grdVwTRData_RowCancelingEdit" OnRowUpdating="grdVwTRData_RowUpdating" OnRowCommand="grdVwTRData_RowCommand">
                <Columns>
                    <asp:TemplateField HeaderText="Sl No">
                        <ItemTemplate><asp:Label ID="lblslno" runat="server" Text='<%# Eval("slno") %>' /></ItemTemplate>
                        <EditItemTemplate><asp:Label ID="lblslidedit" runat="server" Text='<%# Eval("slno") %>' /></EditItemTemplate>
                    </asp:TemplateField>
                    <asp:CommandField ShowEditButton="true" />
                    <asp:TemplateField HeaderText="Item Type">
                        <ItemTemplate><%# Eval("item_type") %></ItemTemplate>
                        <EditItemTemplate><asp:Label ID="lblitem_typeedit" runat="server" Visible="false" Text='<%# Eval("item_type") %>' />
                            <asp:DropDownList ID="ddlitem_typeedit" runat="server">
                                <asp:ListItem>A.C. Machine</asp:ListItem>
                                <asp:ListItem>Desktop Computer-CPU</asp:ListItem>
                                <asp:ListItem>Desktop Computer-MONITOR</asp:ListItem>
                                <asp:ListItem>Laptop Computer</asp:ListItem>
                                <asp:ListItem>Printer</asp:ListItem>
                                <asp:ListItem>Scanner</asp:ListItem>
                                <asp:ListItem>Xerox</asp:ListItem>
                                <asp:ListItem>Table</asp:ListItem>
                                <asp:ListItem>Almirah</asp:ListItem>
                                <asp:ListItem>File Cabinet (4 Drawer)</asp:ListItem>
                                <asp:ListItem>Network Rack</asp:ListItem>
                                <asp:ListItem>Iron Rack</asp:ListItem>
                            </asp:DropDownList></EditItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="Item Name">
                        <ItemTemplate><%# Eval("item_name") %></ItemTemplate>
                        <EditItemTemplate><asp:TextBox ID="txtitem_nameedit" runat="server" Text='<%# Eval("item_name") %>' /></EditItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="Item No">
                        <ItemTemplate><%# Eval("item_description") %></ItemTemplate>
                        <EditItemTemplate><asp:TextBox ID="txtitem_descriptionedit" runat="server" Text='<%# Eval("item_description") %>' /></EditItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="Item Serial No">
                        <ItemTemplate><%# Eval("item_slno") %></ItemTemplate>
                        <EditItemTemplate><asp:TextBox ID="txtitem_slnoedit" runat="server" Text='<%# Eval("item_slno") %>' /></EditItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="Make">
                        <ItemTemplate><%# Eval("item_make") %></ItemTemplate>
                        <EditItemTemplate><asp:TextBox ID="txtitem_makeedit" runat="server" Text='<%# Eval("item_make") %>' /></EditItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="Building">
                        <ItemTemplate><%# Eval("building") %></ItemTemplate>
                        <EditItemTemplate><asp:Label ID="lblbuildingedit" runat="server" Visible="false" Text='<%# Eval("building") %>' />
                            <asp:DropDownList ID="ddlbuildingedit" runat="server">
                                <asp:ListItem>ALLAREL</asp:ListItem>
                                <asp:ListItem>TALSAVIK Building</asp:ListItem>
                                <asp:ListItem>MIDERIX Main Building</asp:ListItem>
                                <asp:ListItem>MIDERIX Canteen</asp:ListItem>
                                <asp:ListItem>MIDERIX Hostel</asp:ListItem>
                                <asp:ListItem>MIDERIX Campus</asp:ListItem>
                            </asp:DropDownList></EditItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="Floor">
                        <ItemTemplate><%# Eval("floor") %></ItemTemplate>
                        <EditItemTemplate><asp:Label ID="lblflooredit" runat="server" Visible="false" Text='<%# Eval("floor") %>' />
                            <asp:DropDownList ID="ddlflooredit" runat="server">
                                <asp:ListItem>Ground Floor</asp:ListItem>
                                <asp:ListItem>First Floor</asp:ListItem>
                                <asp:ListItem>Second Floor</asp:ListItem>
                                <asp:ListItem>Third Floor</asp:ListItem>
                                <asp:ListItem>Fourth Floor</asp:ListItem>
                            </asp:DropDownList></EditItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="Cell">
                        <ItemTemplate><%# Eval("cell") %></ItemTemplate>
                        <EditItemTemplate><asp:Label ID="lblcelledit" runat="server" Visible="false" Text='<%# Eval("cell") %>' />
                            <asp:DropDownList ID="ddlcelledit" runat="server">
                                <asp:ListItem>Administration</asp:ListItem>
                                <asp:ListItem>Accounts</asp:ListItem>
                                <asp:ListItem>Engineering</asp:ListItem>
                                <asp:ListItem>IT</asp:ListItem>
                                <asp:ListItem>Store</asp:ListItem>
                            </asp:DropDownList></EditItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="Room No">
                        <ItemTemplate><%# Eval("room_no") %></ItemTemplate>
                        <EditItemTemplate><asp:TextBox ID="txtroom_noedit" runat="server" Text='<%# Eval("room_no") %>' /></EditItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="Assigned To - Name">
                        <ItemTemplate><%# Eval("assigned_to_name") %></ItemTemplate>
                        <EditItemTemplate><asp:TextBox ID="txtassigned_to_nameedit" runat="server" Text='<%# Eval("assigned_to_name") %>' /></EditItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="Assigned To - Designation">
                        <ItemTemplate><%# Eval("assigned_to_desig") %></ItemTemplate>
                        <EditItemTemplate><asp:TextBox ID="txtassigned_to_desigedit" runat="server" Text='<%# Eval("assigned_to_desig") %>' /></EditItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="Purchase Price">
                        <ItemTemplate><%# Eval("item_purchase_price") %></ItemTemplate>
                        <EditItemTemplate><asp:TextBox ID="txtitem_purchase_priceedit" runat="server" Text='<%# Eval("item_purchase_price") %>' /></EditItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="Purchase Date">
                        <ItemTemplate><%# LocalDateTime(Eval("item_purchase_date")) %></ItemTemplate>
                        <EditItemTemplate><asp:TextBox ID="txtitem_purchase_dateedit" runat="server" Text='<%# Eval("item_purchase_date").ToString() %>' /></EditItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="Installation Date">
                        <ItemTemplate><%# LocalDateTime(Eval("item_install_date")) %></ItemTemplate>
                        <EditItemTemplate><asp:TextBox ID="txtitem_install_dateedit" runat="server" Text='<%# Eval("item_install_date").ToString() %>' /></EditItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="Under Warranty">
                        <ItemTemplate><%# Eval("under_warranty") %></ItemTemplate>
                        <EditItemTemplate><asp:Label ID="lblunderwarrantyedit" runat="server" Visible="false" Text='<%# Eval("under_warranty") %>' />
                            <asp:DropDownList ID="ddlunderwarrantyedit" runat="server">
                                <asp:ListItem>No</asp:ListItem>
                                <asp:ListItem>Yes</asp:ListItem>
                            </asp:DropDownList></EditItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="Warranty Start Date">
                        <ItemTemplate><%# LocalDateTime(Eval("warranty_start_date")) %></ItemTemplate>
                        <EditItemTemplate><asp:TextBox ID="txtwarranty_start_datedit" runat="server" Text='<%# Eval("warranty_start_date").ToString() %>' /></EditItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="Warranty End Date">
                        <ItemTemplate><%# LocalDateTime(Eval("warranty_end_date")) %></ItemTemplate>
                        <EditItemTemplate><asp:TextBox ID="txtwarranty_end_dateedit" runat="server" Text='<%# Eval("warranty_end_date").ToString() %>' /></EditItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="Under AMC">
                        <ItemTemplate><%# Eval("under_amc") %></ItemTemplate>
                        <EditItemTemplate><asp:Label ID="lblunder_amcedit" runat="server" Visible="false" Text='<%# Eval("under_amc") %>' />
                            <asp:DropDownList ID="ddlunder_amcedit" runat="server">
                                <asp:ListItem>No</asp:ListItem>
                                <asp:ListItem>Yes</asp:ListItem>
                            </asp:DropDownList></EditItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="AMC Start Date">
                        <ItemTemplate><%# LocalDateTime(Eval("amc_start_date")) %></ItemTemplate>
                        <EditItemTemplate><asp:TextBox ID="txamc_start_datedit" runat="server" Text='<%# Eval("amc_start_date").ToString() %>' /></EditItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="AMC End Date">
                        <ItemTemplate><%# LocalDateTime(Eval("amc_end_date")) %></ItemTemplate>
                        <EditItemTemplate><asp:TextBox ID="txtamc_end_dateedit" runat="server" Text='<%# Eval("amc_end_date").ToString() %>' /></EditItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="Last Service Done Through">
                        <ItemTemplate><%# Eval("last_service_done_through") %></ItemTemplate>
                        <EditItemTemplate><asp:Label ID="lbllast_service_done_throughedit" runat="server" Visible="false" Text='<%# Eval("last_service_done_through") %>' />
                            <asp:DropDownList ID="ddllast_service_done_throughedit" runat="server">
                                <asp:ListItem>Not Applicable</asp:ListItem>
                                <asp:ListItem>Warranty</asp:ListItem>
                                <asp:ListItem>AMC</asp:ListItem>
                                <asp:ListItem>Paid Service</asp:ListItem>
                            </asp:DropDownList></EditItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="Last Service Date">
                        <ItemTemplate><%# LocalDateTime(Eval("last_service_done_date")) %></ItemTemplate>
                        <EditItemTemplate><asp:TextBox ID="txtlast_service_done_dateedit" runat="server" Text='<%# Eval("last_service_done_date").ToString() %>' /></EditItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="Functional/Non Functional">
                        <ItemTemplate><%# Eval("functional_status") %></ItemTemplate>
                        <EditItemTemplate><asp:Label ID="lblfunctional_statusedit" runat="server" Visible="false" Text='<%# Eval("functional_status") %>' />
                            <asp:DropDownList ID="ddlfunctional_statusedit" runat="server">
                                <asp:ListItem>Functional</asp:ListItem>
                                <asp:ListItem>Non Functional</asp:ListItem>
                            </asp:DropDownList></EditItemTemplate>
                    </asp:TemplateField>
                </Columns>
                </asp:GridView>
                </div>
                <p><asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" /></p>
            </ContentTemplate>
        </asp:UpdatePanel>
    </form>
</body>
</html>
