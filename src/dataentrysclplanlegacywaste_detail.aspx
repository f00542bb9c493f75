<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="dataentrysclplanlegacywaste_detail.aspx.cs" Inherits="sybevan.dataentrysclplanlegacywaste_detail" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Scale-up plan, legacy waste: daily details</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager_1" runat="server" />
        <p>User: <asp:Label ID="lblUser" runat="server" /> |
            <asp:LinkButton ID="linkPreviousPage" runat="server" Text="Main menu" OnClick="linkPreviousPage_Click" /> |
            <asp:LinkButton ID="linkLogout" runat="server" Text="Log out" OnClick="linkLogout_Click" /></p>
        <%-- Menu groups that the code hides by role. --%>
        <div><span id="dd1" runat="server"></span> <span id="dd2" runat="server"></span> <span id="dd3" runat="server"></span> <span id="dd4" runat="server"></span> <span id="dd5" runat="server"></span> <span id="dd6" runat="server"></span> <span id="dd7" runat="server"></span> <span id="dd8" runat="server"></span> <span id="dd9" runat="server"></span> <span id="dd10" runat="server"></span> <span id="dd11" runat="server"></span></div>
        <h3>Scale-up plan, legacy waste: daily details</h3>
        <asp:UpdatePanel ID="UpdatePanel4" runat="server">
            <ContentTemplate>
                <p>ULB: <asp:DropDownList ID="ddlULB" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlULB_SelectedIndexChanged" /></p>
                <p>Dumpsite: <asp:DropDownList ID="ddlDumpSites" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlDumpSites_SelectedIndexChanged" /></p>
                <p>Reference challan no.: <asp:TextBox ID="txtref_challan_no" runat="server" /></p>
                <p>Date of reference challan: <asp:TextBox ID="txtdate_ref_challan" runat="server" />
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtdate_ref_challan" Format="dd/MM/yyyy" />
                    <ajaxToolkit:TextBoxWatermarkExtender ID="TextBoxWatermarkExtender1" runat="server" TargetControlID="txtdate_ref_challan" WatermarkText="dd/MM/YYYY" /></p>
                <p>Tendered quantity of legacy waste to be processed (MT): <asp:TextBox ID="txtestm_qnty" runat="server" />
                    <asp:CompareValidator ID="CompareValidator2" runat="server" ControlToValidate="txtestm_qnty" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                <p>Quantity of legacy waste to be processed daily (MT): <asp:TextBox ID="txtestm_qnty_daily" runat="server" />
                    <asp:CompareValidator ID="CompareValidator12" runat="server" ControlToValidate="txtestm_qnty_daily" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                <p>Processed on the day, inert (MT): <asp:TextBox ID="txtqnty_prcd_ontheday_inert" runat="server" />
                    <asp:CompareValidator ID="CompareValidator15" runat="server" ControlToValidate="txtqnty_prcd_ontheday_inert" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                <p>Processed on the day, good earth (MT): <asp:TextBox ID="txtqnty_prcd_ontheday_goodearth" runat="server" />
                    <asp:CompareValidator ID="CompareValidator5" runat="server" ControlToValidate="txtqnty_prcd_ontheday_goodearth" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                <p>Processed on the day, RDF (MT): <asp:TextBox ID="txtqnty_prcd_ontheday_rdf" runat="server" />
                    <asp:CompareValidator ID="CompareValidator6" runat="server" ControlToValidate="txtqnty_prcd_ontheday_rdf" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                <p>Processed till date, inert (MT): <asp:TextBox ID="txtqnty_prcd_tilldate_inert" runat="server" />
                    <asp:CompareValidator ID="CompareValidator3" runat="server" ControlToValidate="txtqnty_prcd_tilldate_inert" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                <p>Processed till date, good earth (MT): <asp:TextBox ID="txtqnty_prcd_tilldate_goodearth" runat="server" />
                    <asp:CompareValidator ID="CompareValidator4" runat="server" ControlToValidate="txtqnty_prcd_tilldate_goodearth" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                <p>Processed till date, RDF (MT): <asp:TextBox ID="txtqnty_prcd_tilldate_rdf" runat="server" />
                    <asp:CompareValidator ID="CompareValidator7" runat="server" ControlToValidate="txtqnty_prcd_tilldate_rdf" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                <p>Disposed on the day, inert (MT): <asp:TextBox ID="txtqnty_disposd_ontheday_inert" runat="server" />
                    <asp:CompareValidator ID="CompareValidator8" runat="server" ControlToValidate="txtqnty_disposd_ontheday_inert" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                <p>Disposed on the day, good earth (MT): <asp:TextBox ID="txtqnty_disposd_ontheday_goodearth" runat="server" />
                    <asp:CompareValidator ID="CompareValidator9" runat="server" ControlToValidate="txtqnty_disposd_ontheday_goodearth" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                <p>Disposed on the day, RDF (MT): <asp:TextBox ID="txtqnty_disposd_ontheday_rdf" runat="server" />
                    <asp:CompareValidator ID="CompareValidator10" runat="server" ControlToValidate="txtqnty_disposd_ontheday_rdf" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                <p>Disposed till date, inert (MT): <asp:TextBox ID="txtqnty_disposd_tilldate_inert" runat="server" />
                    <asp:CompareValidator ID="CompareValidator13" runat="server" ControlToValidate="txtqnty_disposd_tilldate_inert" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                <p>Disposed till date, good earth (MT): <asp:TextBox ID="txtqnty_disposd_tilldate_goodearth" runat="server" />
                    <asp:CompareValidator ID="CompareValidator11" runat="server" ControlToValidate="txtqnty_disposd_tilldate_goodearth" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                <p>Disposed till date, RDF (MT): <asp:TextBox ID="txtqnty_disposd_tilldate_rdf" runat="server" />
                    <asp:CompareValidator ID="CompareValidator14" runat="server" ControlToValidate="txtqnty_disposd_tilldate_rdf" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                <p><asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" /></p>
            </ContentTemplate>
        </asp:UpdatePanel>
    </form>
</body>
</html>
