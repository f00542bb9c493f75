<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ancillaryworkorderentry.aspx.cs" Inherits="sybevan.ancillaryworkorderentry" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Ancillary work: work order entry</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager_1" runat="server" />
        <p>User: <asp:Label ID="lblUser" runat="server" /> |
            <asp:LinkButton ID="linkPreviousPage" runat="server" Text="Main menu" OnClick="linkPreviousPage_Click" /> |
            <asp:LinkButton ID="linkLogout" runat="server" Text="Log out" OnClick="linkLogout_Click" /></p>
        <h3>Ancillary work: work order entry</h3>
        <asp:UpdatePanel ID="UpdatePanel4" runat="server">
            <ContentTemplate>
                <p>ULB: <asp:DropDownList ID="ddlULB" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlULB_SelectedIndexChanged" /></p>
                <p>Dumpsite: <asp:DropDownList ID="ddlDumpsite" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlDumpsite_SelectedIndexChanged" /></p>
                <p>Name of the work: <asp:DropDownList ID="ddlNamoftheWork" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlNamoftheWork_SelectedIndexChanged" /></p>
                <p>Tender ID: <asp:DropDownList ID="ddlTenderID" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlTenderID_SelectedIndexChanged" /></p>
                <p>Tender NIT no.: <asp:TextBox ID="txtTenderNITNo" runat="server" ReadOnly="true" /></p>
                <p>Tender NIT date: <asp:TextBox ID="txtTenderNITDate" runat="server" ReadOnly="true" /></p>
                <p>Tender amount: <asp:TextBox ID="txtTenderAmt" runat="server" ReadOnly="true" />
                    <asp:CompareValidator ID="CompareValidator2" runat="server" ControlToValidate="txtTenderAmt" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                <p>Work order issued: <asp:DropDownList ID="ddlworkorderissued" runat="server">
                    <asp:ListItem>Yes</asp:ListItem>
                    <asp:ListItem>No</asp:ListItem>
                </asp:DropDownList></p>
                <p>Work order no.: <asp:TextBox ID="txtworkorderno" runat="server" /></p>
                <p>Work order date: <asp:TextBox ID="txtworkorderdate" runat="server" placeholder="dd/mm/yyyy" />
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender15" runat="server" TargetControlID="txtworkorderdate" Format="dd/MM/yyyy" /></p>
                <p>Work order amount: <asp:TextBox ID="txtworkorderamt" runat="server" />
                    <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="txtworkorderamt" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                <p>Timeline for work completion: <asp:TextBox ID="txttimelineworkcmpldate" runat="server" placeholder="dd/mm/yyyy" />
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender16" runat="server" TargetControlID="txttimelineworkcmpldate" Format="dd/MM/yyyy" /></p>
                <p><asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" /></p>
            </ContentTemplate>
        </asp:UpdatePanel>
    </form>
</body>
</html>
