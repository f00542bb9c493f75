<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ancillaryfinalbillentry.aspx.cs" Inherits="sybevan.ancillaryfinalbillentry" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Ancillary work: final bill entry</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager_1" runat="server" />
        <p>User: <asp:Label ID="lblUser" runat="server" /> |
            <asp:LinkButton ID="linkPreviousPage" runat="server" Text="Main menu" OnClick="linkPreviousPage_Click" /> |
            <asp:LinkButton ID="linkLogout" runat="server" Text="Log out" OnClick="linkLogout_Click" /></p>
        <h3>Ancillary work: final bill entry</h3>
        <asp:UpdatePanel ID="UpdatePanel4" runat="server">
            <ContentTemplate>
                <p>ULB: <asp:DropDownList ID="ddlULB" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlULB_SelectedIndexChanged" /></p>
                <p>Dumpsite: <asp:DropDownList ID="ddlDumpsite" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlDumpsite_SelectedIndexChanged" /></p>
                <p>Name of the work: <asp:DropDownList ID="ddlNamoftheWork" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlNamoftheWork_SelectedIndexChanged" /></p>
                <p>Work order no.: <asp:DropDownList ID="ddlWorkOrderNo" runat="server" /></p>
                <p>Final bill memo no.: <asp:TextBox ID="txtFinalBillMemoNo" runat="server" /></p>
                <p>Final bill date: <asp:TextBox ID="txtFinalBillDate" runat="server" placeholder="dd/mm/yyyy" />
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender13" runat="server" TargetControlID="txtFinalBillDate" Format="dd/MM/yyyy" /></p>
                <p>Final bill amount: <asp:TextBox ID="txtFinalBillAmt" runat="server" />
                    <asp:CompareValidator ID="CompareValidator4" runat="server" ControlToValidate="txtFinalBillAmt" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                <p><asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" /></p>
            </ContentTemplate>
        </asp:UpdatePanel>
    </form>
</body>
</html>
