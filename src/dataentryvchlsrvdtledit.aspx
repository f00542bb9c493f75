<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="dataentryvchlsrvdtledit.aspx.cs" Inherits="sybevan.dataentryvchlsrvdtledit" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Vehicle service details: edit</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager_1" runat="server" />
        <p>User: <asp:Label ID="lblUser" runat="server" /> |
            <asp:LinkButton ID="linkPreviousPage" runat="server" Text="Main menu" OnClick="linkPreviousPage_Click" /> |
            <asp:LinkButton ID="linkLogout" runat="server" Text="Log out" OnClick="linkLogout_Click" /></p>
        <h3>Vehicle service details: edit</h3>
        <asp:UpdatePanel ID="UpdatePanel4" runat="server">
            <ContentTemplate>
                <p>ULB: <asp:DropDownList ID="ddlULB" runat="server" /></p>
                <p>Vehicle Registration No.: <asp:DropDownList ID="ddlRegNo" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlRegNo_SelectedIndexChanged" />
                    Service No.: <asp:DropDownList ID="ddlServNo" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlServNo_SelectedIndexChanged" />
                    Consumables/Spares Name: <asp:DropDownList ID="ddlSprPartsNm" runat="server" />
                    <asp:Button ID="btnShow" runat="server" Text="Show" OnClick="btnShow_Click" /></p>
            </ContentTemplate>
        </asp:UpdatePanel>
        <div id="divConsvData" runat="server">
        <asp:UpdatePanel ID="UpdatePanel1" runat="server">
            <ContentTemplate>
                <p>Service No.: <asp:DropDownList ID="ddlSrv" runat="server">
                    <asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem>
                </asp:DropDownList></p>
                <p>Service Date: <asp:TextBox ID="txtDateof" runat="server" />
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtDateof" Format="dd/MM/yyyy" /></p>
                <p>Service Provider Name: <asp:TextBox ID="txtSrvPrvNm" runat="server" /></p>
                <p>Service Provider Contact No.: <asp:TextBox ID="txtSrvPrvContNo" runat="server" /></p>
                <p>Warranty / Expiry Date: <asp:TextBox ID="txtExpiryDt" runat="server" />
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender12" runat="server" TargetControlID="txtExpiryDt" Format="dd/MM/yyyy" /></p>
                <p>Category: <asp:DropDownList ID="ddlCategory" runat="server">
                    <asp:ListItem>Consumables</asp:ListItem><asp:ListItem>Spares</asp:ListItem>
                </asp:DropDownList></p>
                <p>Consumables/Spares Name: <asp:DropDownList ID="ddlConsSprsNm" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlConsSprsNm_SelectedIndexChanged" /></p>
                <asp:TextBox ID="txtSlno" runat="server" ReadOnly="true" style="display:none" />
                <p>Unit: <asp:TextBox ID="txtUnitNm" runat="server" /></p>
                <p>Unit Price: <asp:TextBox ID="txtUnitPrice" runat="server" AutoPostBack="true" OnTextChanged="TextBox4_TextChanged" />
                    <asp:CompareValidator ID="CompareValidator51" runat="server" ControlToValidate="txtUnitPrice" Operator="DataTypeCheck" Type="Double" ErrorMessage="Numbers only" /></p>
                <p>Quantity: <asp:TextBox ID="txtQnty" runat="server" AutoPostBack="true" OnTextChanged="TextBox4_TextChanged" />
                    <asp:CompareValidator ID="CompareValidator2" runat="server" ControlToValidate="txtQnty" Operator="DataTypeCheck" Type="Double" ErrorMessage="Numbers only" /></p>
                <p>Total Price: <asp:TextBox ID="txtTotalPrice" runat="server" />
                    <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="txtTotalPrice" Operator="DataTypeCheck" Type="Double" ErrorMessage="Numbers only" /></p>
                <input type="hidden" id="Hidden1" runat="server" />
            </ContentTemplate>
        </asp:UpdatePanel>
        </div>
        <p><asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" /></p>
    </form>
</body>
</html>
