<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="assetregister.aspx.cs" Inherits="sybevan.assetregister" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Asset register</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager_1" runat="server" />
        <p>User: <asp:Label ID="lblUser" runat="server" /> |
            <asp:LinkButton ID="linkPreviousPage" runat="server" Text="Main menu" OnClick="linkPreviousPage_Click" /> |
            <asp:LinkButton ID="linkLogout" runat="server" Text="Log out" OnClick="linkLogout_Click" /></p>
        <%-- Menu entries that the code hides by role. --%>
        <div><span id="Li1" runat="server"></span> <span id="Li2" runat="server"></span> <span id="Li3" runat="server"></span> <span id="dd1" runat="server"></span> <span id="dd10" runat="server"></span> <span id="dd11" runat="server"></span> <span id="dd12" runat="server"></span> <span id="dd2" runat="server"></span> <span id="dd3" runat="server"></span> <span id="dd4" runat="server"></span> <span id="dd5" runat="server"></span> <span id="dd6" runat="server"></span> <span id="dd7" runat="server"></span> <span id="dd8" runat="server"></span> <span id="dd9" runat="server"></span>
            <a id="A1" runat="server"></a> <a id="A10" runat="server"></a> <a id="A1001" runat="server"></a> <a id="A1002" runat="server"></a> <a id="A11" runat="server"></a> <a id="A12" runat="server"></a> <a id="A13" runat="server"></a> <a id="A14" runat="server"></a> <a id="A15" runat="server"></a> <a id="A16" runat="server"></a> <a id="A17" runat="server"></a> <a id="A18" runat="server"></a> <a id="A19" runat="server"></a> <a id="A2" runat="server"></a> <a id="A20" runat="server"></a> <a id="A21" runat="server"></a> <a id="A22" runat="server"></a> <a id="A23" runat="server"></a> <a id="A24" runat="server"></a> <a id="A25" runat="server"></a> <a id="A26" runat="server"></a> <a id="A27" runat="server"></a> <a id="A28" runat="server"></a> <a id="A29" runat="server"></a> <a id="A3" runat="server"></a> <a id="A30" runat="server"></a> <a id="A4" runat="server"></a> <a id="A5" runat="server"></a> <a id="A555" runat="server"></a> <a id="A556" runat="server"></a> <a id="A557" runat="server"></a> <a id="A558" runat="server"></a> <a id="A559" runat="server"></a> <a id="A560" runat="server"></a> <a id="A561" runat="server"></a> <a id="A562" runat="server"></a> <a id="A563" runat="server"></a> <a id="A564" runat="server"></a> <a id="A565" runat="server"></a> <a id="A566" runat="server"></a> <a id="A567" runat="server"></a> <a id="A568" runat="server"></a> <a id="A569" runat="server"></a> <a id="A570" runat="server"></a> <a id="A571" runat="server"></a> <a id="A572" runat="server"></a> <a id="A573" runat="server"></a> <a id="A574" runat="server"></a> <a id="A575" runat="server"></a> <a id="A576" runat="server"></a> <a id="A577" runat="server"></a> <a id="A578" runat="server"></a> <a id="A6" runat="server"></a> <a id="A7" runat="server"></a> <a id="A8" runat="server"></a> <a id="A9" runat="server"></a> <a id="A921" runat="server"></a> <a id="A922" runat="server"></a> <a id="A923" runat="server"></a> <a id="A931" runat="server"></a> <a id="A932" runat="server"></a> <a id="A933" runat="server"></a> <a id="A934" runat="server"></a> <a id="A935" runat="server"></a> <a id="A936" runat="server"></a> <a id="A937" runat="server"></a> <a id="AA31" runat="server"></a> <a id="AA32" runat="server"></a> <a id="AA33" runat="server"></a> <a id="AA36" runat="server"></a> <a id="AA37" runat="server"></a> <a id="AA38" runat="server"></a> <a id="AA39" runat="server"></a> <a id="AA40" runat="server"></a> <a id="AA41" runat="server"></a> <a id="AA42" runat="server"></a> <a id="AA43" runat="server"></a> <a id="AA45" runat="server"></a> <a id="AA46" runat="server"></a> <a id="AA47" runat="server"></a> <a id="AA48" runat="server"></a> <a id="AA49" runat="server"></a> <a id="AA99" runat="server"></a> <a id="AB51" runat="server"></a> <a id="AB52" runat="server"></a> <a id="AB53" runat="server"></a> <a id="dd92" runat="server"></a></div>
        <h3>Register an asset</h3>
        <asp:UpdatePanel ID="UpdatePanel4" runat="server">
            <ContentTemplate>
                <p>Item type:
                    <asp:DropDownList ID="ddlItemType" runat="server">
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
                    </asp:DropDownList></p>
                <p>Item name: <asp:TextBox ID="txtItemName" runat="server" /></p>
                <p>Item No: <asp:TextBox ID="txtItemDescription" runat="server" />
                    <asp:CompareValidator ID="CompareValidator2" runat="server" ControlToValidate="txtItemDescription" Operator="DataTypeCheck" Type="Integer" ErrorMessage="Item No must be number" /></p>
                <p>Item serial no: <asp:TextBox ID="txtItemSerialNo" runat="server" /></p>
                <p>Make/company/brand: <asp:TextBox ID="txtitemMake" runat="server" /></p>
                <p>Installed at building:
                    <asp:DropDownList ID="ddlBldgInstalled" runat="server">
                        <asp:ListItem>ALLAREL</asp:ListItem>
                        <asp:ListItem>TALSAVIK Building</asp:ListItem>
                        <asp:ListItem>MIDERIX Main Building</asp:ListItem>
                        <asp:ListItem>MIDERIX Canteen</asp:ListItem>
                        <asp:ListItem>MIDERIX Hostel</asp:ListItem>
                        <asp:ListItem>MIDERIX Campus</asp:ListItem>
                    </asp:DropDownList></p>
                <p>Floor:
                    <asp:DropDownList ID="ddlFloorInstalled" runat="server">
                        <asp:ListItem>Ground Floor</asp:ListItem>
                        <asp:ListItem>First Floor</asp:ListItem>
                        <asp:ListItem>Second Floor</asp:ListItem>
                        <asp:ListItem>Third Floor</asp:ListItem>
                        <asp:ListItem>Fourth Floor</asp:ListItem>
                    </asp:DropDownList></p>
                <p>Cell:
                    <asp:DropDownList ID="ddlCellInstalled" runat="server">
                        <asp:ListItem>Administration</asp:ListItem>
                        <asp:ListItem>Accounts</asp:ListItem>
                        <asp:ListItem>Engineering</asp:ListItem>
                        <asp:ListItem>IT</asp:ListItem>
                        <asp:ListItem>Store</asp:ListItem>
                    </asp:DropDownList></p>
                <p>Room no: <asp:TextBox ID="txtRoomNo" runat="server" /></p>
                <p>Assigned to - name: <asp:TextBox ID="txtAssignedTo" runat="server" /></p>
                <p>Assigned to - designation: <asp:TextBox ID="txtAssignedToDesig" runat="server" /></p>
                <p>Purchase price: <asp:TextBox ID="txtItemPurchasePrice" runat="server" />
                    <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="txtItemPurchasePrice" Operator="DataTypeCheck" Type="Double" ErrorMessage="Purchase price must be a number" /></p>
                <p>Purchase date: <asp:TextBox ID="txtPurchaseDt" runat="server" />
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender2" runat="server" TargetControlID="txtPurchaseDt" Format="dd/MM/yyyy" /></p>
                <p>Installation date: <asp:TextBox ID="txtInstallationDt" runat="server" />
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtInstallationDt" Format="dd/MM/yyyy" /></p>
                <p>Under warranty:
                    <asp:DropDownList ID="ddlUnderWarranty" runat="server">
                        <asp:ListItem>No</asp:ListItem>
                        <asp:ListItem>Yes</asp:ListItem>
                    </asp:DropDownList></p>
                <p>Warranty start date: <asp:TextBox ID="txtWarrantyStartDt" runat="server" />
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender3" runat="server" TargetControlID="txtWarrantyStartDt" Format="dd/MM/yyyy" /></p>
                <p>Warranty end date: <asp:TextBox ID="txtWarrantyEndDt" runat="server" />
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender4" runat="server" TargetControlID="txtWarrantyEndDt" Format="dd/MM/yyyy" /></p>
                <p>Under AMC:
                    <asp:DropDownList ID="ddlUnderAMC" runat="server">
                        <asp:ListItem>No</asp:ListItem>
                        <asp:ListItem>Yes</asp:ListItem>
                    </asp:DropDownList></p>
                <p>AMC start date: <asp:TextBox ID="txtAMCStartDt" runat="server" />
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender5" runat="server" TargetControlID="txtAMCStartDt" Format="dd/MM/yyyy" /></p>
                <p>AMC end date: <asp:TextBox ID="txtAMCEndDt" runat="server" />
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender6" runat="server" TargetControlID="txtAMCEndDt" Format="dd/MM/yyyy" /></p>
                <p>Last service done through:
                    <asp:DropDownList ID="ddlLstSrvceDoneThrough" runat="server">
                        <asp:ListItem>Not Applicable</asp:ListItem>
                        <asp:ListItem>Warranty</asp:ListItem>
                        <asp:ListItem>AMC</asp:ListItem>
                        <asp:ListItem>Paid Service</asp:ListItem>
                    </asp:DropDownList></p>
                <p>Last service date: <asp:TextBox ID="txtLastSrvcDt" runat="server" />
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender7" runat="server" TargetControlID="txtLastSrvcDt" Format="dd/MM/yyyy" /></p>
                <p>Functional/non functional:
                    <asp:DropDownList ID="ddlItemFunctional" runat="server">
                        <asp:ListItem>Functional</asp:ListItem>
                        <asp:ListItem>Non Functional</asp:ListItem>
                    </asp:DropDownList></p>
                <p><asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" /></p>
            </ContentTemplate>
        </asp:UpdatePanel>
    </form>
</body>
</html>
