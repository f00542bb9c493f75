<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ancillarytenderedit.aspx.cs" Inherits="sybevan.ancillarytenderedit" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Ancillary works: tender edit</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager_1" runat="server" />
        <p>User: <asp:Label ID="lblUser" runat="server" /> |
            <asp:LinkButton ID="linkPreviousPage" runat="server" Text="Main menu" OnClick="linkPreviousPage_Click" /> |
            <asp:LinkButton ID="linkLogout" runat="server" Text="Log out" OnClick="linkLogout_Click" /></p>
        <h3>Ancillary works: tender edit</h3>
        <asp:UpdatePanel ID="UpdatePanel4" runat="server">
            <ContentTemplate>
                <p>ULB: <asp:DropDownList ID="ddlULB" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlULB_SelectedIndexChanged" /></p>
                <p>Dumpsite location: <asp:DropDownList ID="ddlDumpsite" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlDumpsite_SelectedIndexChanged" /></p>
                <p>Name of the work: <asp:DropDownList ID="ddlNamoftheWork" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlNamoftheWork_SelectedIndexChanged" /></p>
                <p>Tender ID: <asp:DropDownList ID="ddlTenderID" runat="server" />
                    <asp:Button ID="btnShow" runat="server" Text="Show" OnClick="btnShow_Click" /></p>
                <div id="divConsvData" runat="server">
                    <p>Tender invited: <asp:DropDownList ID="ddltenderinvited" runat="server">
                        <asp:ListItem>Yes</asp:ListItem>
                        <asp:ListItem>No</asp:ListItem>
                    </asp:DropDownList></p>
                    <p>Tender call: <asp:DropDownList ID="ddlTenderCall" runat="server">
                        <asp:ListItem>1</asp:ListItem>
                        <asp:ListItem>2</asp:ListItem>
                        <asp:ListItem>3</asp:ListItem>
                        <asp:ListItem>4</asp:ListItem>
                        <asp:ListItem>5</asp:ListItem>
                    </asp:DropDownList></p>
                    <p>Tender ID: <asp:TextBox ID="txtTenderID" runat="server" /></p>
                    <p>Tender NIT No.: <asp:TextBox ID="txtTenderNITNo" runat="server" /></p>
                    <p>Tender amount: <asp:TextBox ID="txtTenderAmt" runat="server" />
                        <asp:CompareValidator ID="CompareValidator2" runat="server" ControlToValidate="txtTenderAmt" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter an amount" /></p>
                    <p>Tender NIT date: <asp:TextBox ID="txtTenderNITDate" runat="server" />
                        <ajaxToolkit:CalendarExtender ID="CalendarExtender14" runat="server" TargetControlID="txtTenderNITDate" Format="dd/MM/yyyy" /></p>
                    <p>No. of bidders participated: <asp:TextBox ID="txtBiddersPartcptd" runat="server" />
                        <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="txtBiddersPartcptd" Operator="DataTypeCheck" Type="Integer" ErrorMessage="Enter a number" /></p>
                    <p>Tender finalized: <asp:DropDownList ID="ddlTenderFinlzd" runat="server">
                        <asp:ListItem>Yes</asp:ListItem>
                        <asp:ListItem>No</asp:ListItem>
                    </asp:DropDownList></p>
                    <p>L1 bidder: <asp:TextBox ID="txtl1bidderNm" runat="server" /></p>
                </div>
                <p><asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" /></p>
            </ContentTemplate>
        </asp:UpdatePanel>
    </form>
</body>
</html>
