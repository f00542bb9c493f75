<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ancillaryworkdetailsedit.aspx.cs" Inherits="sybevan.ancillaryworkdetailsedit" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Ancillary works: work details edit</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager_1" runat="server" />
        <p>User: <asp:Label ID="lblUser" runat="server" /> |
            <asp:LinkButton ID="linkPreviousPage" runat="server" Text="Main menu" OnClick="linkPreviousPage_Click" /> |
            <asp:LinkButton ID="linkLogout" runat="server" Text="Log out" OnClick="linkLogout_Click" /></p>
        <h3>Ancillary works: work details edit</h3>
        <asp:UpdatePanel ID="UpdatePanel4" runat="server">
            <ContentTemplate>
                <p>ULB: <asp:DropDownList ID="ddlULB" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlULB_SelectedIndexChanged" /></p>
                <p>Dumpsite location: <asp:DropDownList ID="ddlDumpsite" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlDumpsite_SelectedIndexChanged" /></p>
                <p>Name of the work: <asp:DropDownList ID="ddlNamoftheWork" runat="server" />
                    <asp:Button ID="btnShow" runat="server" Text="Show" OnClick="btnShow_Click" /></p>
                <div id="divConsvData" runat="server">
                    <p>Category: <asp:DropDownList ID="ddlCategory" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCategory_SelectedIndexChanged">
                        <asp:ListItem Value="1">Ancillary Work</asp:ListItem>
                        <asp:ListItem Value="2">Composit Unit</asp:ListItem>
                    </asp:DropDownList></p>
                    <asp:Panel ID="checkBoxPanel" runat="server">Type: <asp:CheckBoxList ID="chktype" runat="server" /></asp:Panel>
                    <asp:Panel ID="Panel1" runat="server" Visible="false"><asp:CheckBoxList ID="chktypeid" runat="server" /></asp:Panel>
                    <p>Name of the work: <asp:TextBox ID="txtNameofthework" runat="server" /></p>
                    <p>SHPC approval meeting No.: <asp:TextBox ID="txtshpcapprvmeetingno" runat="server" /></p>
                    <p>SHPC approval meeting date: <asp:TextBox ID="txtshpcapprvmeetingdt" runat="server" />
                        <ajaxToolkit:CalendarExtender ID="CalendarExtender12" runat="server" TargetControlID="txtshpcapprvmeetingdt" Format="dd/MM/yyyy" /></p>
                    <p>Implementing agency: <asp:DropDownList ID="ddlImplAgency" runat="server">
                        <asp:ListItem>ULB</asp:ListItem>
                        <asp:ListItem>MED</asp:ListItem>
                        <asp:ListItem>SUDA</asp:ListItem>
                        <asp:ListItem>KMDA</asp:ListItem>
                    </asp:DropDownList></p>
                    <p>Vetted amount: <asp:TextBox ID="txtVettedAmt" runat="server" />
                        <asp:CompareValidator ID="CompareValidator4" runat="server" ControlToValidate="txtVettedAmt" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter an amount" /></p>
                </div>
                <input type="hidden" id="Hidden4" runat="server" />
                <p><asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" /></p>
            </ContentTemplate>
        </asp:UpdatePanel>
    </form>
</body>
</html>
