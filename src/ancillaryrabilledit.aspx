<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ancillaryrabilledit.aspx.cs" Inherits="sybevan.ancillaryrabilledit" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Ancillary work: edit RA bill</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager_1" runat="server" />
        <p>User: <asp:Label ID="lblUser" runat="server" /> |
            <asp:LinkButton ID="linkPreviousPage" runat="server" Text="Main menu" OnClick="linkPreviousPage_Click" /> |
            <asp:LinkButton ID="linkLogout" runat="server" Text="Log out" OnClick="linkLogout_Click" /></p>
        <h3>Ancillary work: edit RA bill</h3>
        <asp:UpdatePanel ID="UpdatePanel4" runat="server">
            <ContentTemplate>
                <p>ULB: <asp:DropDownList ID="ddlULB" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlULB_SelectedIndexChanged" /></p>
                <p>Dumpsite: <asp:DropDownList ID="ddlDumpsite" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlDumpsite_SelectedIndexChanged" /></p>
                <p>Name of the work: <asp:DropDownList ID="ddlNamoftheWork" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlNamoftheWork_SelectedIndexChanged" /></p>
                <p>Work order no.: <asp:DropDownList ID="ddlWorkOrderNo" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlWorkOrderNo_SelectedIndexChanged" /></p>
                <p>RA bill no.: <asp:DropDownList ID="ddlrabillno" runat="server" /></p>
                <p><asp:Button ID="btnShow" runat="server" Text="Show" OnClick="btnShow_Click" /></p>
                <div id="divConsvData" runat="server">
                    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
                        <ContentTemplate>
                            <p>RA bill memo no.: <asp:TextBox ID="txtRABillMemoNo" runat="server" /></p>
                            <p>RA bill date: <asp:TextBox ID="txtRABillDate" runat="server" placeholder="dd/mm/yyyy" />
                                <ajaxToolkit:CalendarExtender ID="CalendarExtender13" runat="server" TargetControlID="txtRABillDate" Format="dd/MM/yyyy" /></p>
                            <p>RA bill amount: <asp:TextBox ID="txtRABillAmt" runat="server" />
                                <asp:CompareValidator ID="CompareValidator4" runat="server" ControlToValidate="txtRABillAmt" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                        </ContentTemplate>
                    </asp:UpdatePanel>
                </div>
                <p><asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" /></p>
            </ContentTemplate>
        </asp:UpdatePanel>
    </form>
</body>
</html>
