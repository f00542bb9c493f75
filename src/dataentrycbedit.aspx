<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="dataentrycbedit.aspx.cs" Inherits="sybevan.dataentrycbedit" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Capacity building plan: edit</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager_1" runat="server" />
        <p>User: <asp:Label ID="lblUser" runat="server" /> |
            <asp:LinkButton ID="linkPreviousPage" runat="server" Text="Main menu" OnClick="linkPreviousPage_Click" /> |
            <asp:LinkButton ID="linkLogout" runat="server" Text="Log out" OnClick="linkLogout_Click" /></p>
        <h3>Capacity building plan: edit</h3>
        <asp:UpdatePanel ID="UpdatePanel4" runat="server">
            <ContentTemplate>
                <p>ULB: <asp:DropDownList ID="ddlULB" runat="server" /></p>
                <p>Date: <asp:DropDownList ID="ddlDate" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlDate_SelectedIndexChanged" />
                    Ward No.: <asp:DropDownList ID="ddlWard" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlWard_SelectedIndexChanged" />
                    Category: <asp:DropDownList ID="ddlCategoryStakeholdersShow" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCategoryStakeholdersShow_SelectedIndexChanged" />
                    <asp:Button ID="btnShow" runat="server" Text="Show" OnClick="btnShow_Click" /></p>
                <div id="divCBData" runat="server">
                <p>Date: <asp:TextBox ID="txtDateof" runat="server" />
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtDateof" Format="dd/MM/yyyy" /></p>
                <p>Ward No.: <asp:TextBox ID="txtWard" runat="server" /></p>
                <p>Category of stakeholders: <asp:DropDownList ID="ddlCategoryStakeholders" runat="server">
                    <asp:ListItem>Nirmal Bandhu</asp:ListItem>
                    <asp:ListItem>Nirmal Sathi</asp:ListItem>
                    <asp:ListItem>Supervisor</asp:ListItem>
                    <asp:ListItem>Ward Committee</asp:ListItem>
                    <asp:ListItem>Self Help Group</asp:ListItem>
                    <asp:ListItem>Resident Welfare Association</asp:ListItem>
                    <asp:ListItem>School Students</asp:ListItem>
                </asp:DropDownList></p>
                <p>Total number of participants: <asp:TextBox ID="txtTotPart" runat="server" />
                    <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="txtTotPart" Operator="DataTypeCheck" Type="Integer" ErrorMessage="Enter a number" /></p>
                <p>Number of meetings/trainings: <asp:TextBox ID="txtNoofMeeting" runat="server" />
                    <asp:CompareValidator ID="CompareValidator2" runat="server" ControlToValidate="txtNoofMeeting" Operator="DataTypeCheck" Type="Integer" ErrorMessage="Enter a number" /></p>
                <p>Remarks: <asp:TextBox ID="txtRemarks" runat="server" /></p>
                </div>
                <p><asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" /></p>
            </ContentTemplate>
        </asp:UpdatePanel>
    </form>
</body>
</html>
