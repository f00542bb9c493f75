<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ancillaryworkorderedit.aspx.cs" Inherits="sybevan.ancillaryworkorderedit" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Ancillary work: edit work order</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager_1" runat="server" />
        <p>User: <asp:Label ID="lblUser" runat="server" /> |
            <asp:LinkButton ID="linkPreviousPage" runat="server" Text="Main menu" OnClick="linkPreviousPage_Click" /> |
            <asp:LinkButton ID="linkLogout" runat="server" Text="Log out" OnClick="linkLogout_Click" /></p>
        <h3>Ancillary work: edit work order</h3>
        <asp:UpdatePanel ID="UpdatePanel4" runat="server">
            <ContentTemplate>
                <p>ULB: <asp:DropDownList ID="ddlULB" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlULB_SelectedIndexChanged" /></p>
                <p>Dumpsite: <asp:DropDownList ID="ddlDumpsite" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlDumpsite_SelectedIndexChanged" /></p>
                <p>Name of the work: <asp:DropDownList ID="ddlNamoftheWork" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlNamoftheWork_SelectedIndexChanged" /></p>
                <p>Tender ID: <asp:DropDownList ID="ddlTenderID" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlTenderID_SelectedIndexChanged" /></p>
                <p>Work order no.: <asp:DropDownList ID="ddlworkorderno" runat="server" /></p>
                <p><asp:Button ID="btnShow" runat="server" Text="Show" OnClick="btnShow_Click" /></p>
                <div id="divConsvData" runat="server">
                    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
                        <ContentTemplate>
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
                                <ajaxToolkit:CalendarExtender ID="CalendarExtender14" runat="server" TargetControlID="txttimelineworkcmpldate" Format="dd/MM/yyyy" /></p>
                            <p>Record no.: <asp:TextBox ID="txtSlno" runat="server" ReadOnly="true" /></p>
                        </ContentTemplate>
                    </asp:UpdatePanel>
                </div>
                <p><asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" /></p>
            </ContentTemplate>
        </asp:UpdatePanel>
    </form>
</body>
</html>
