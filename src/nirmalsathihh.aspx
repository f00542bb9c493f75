<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="nirmalsathihh.aspx.cs" Inherits="sybevan.nirmalsathihh" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Nirmal Sathi households</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager_1" runat="server" />
        <p>User: <asp:Label ID="lblUser" runat="server" /> |
            <asp:LinkButton ID="linkPreviousPage" runat="server" Text="Main menu" OnClick="linkPreviousPage_Click" /> |
            <asp:LinkButton ID="linkLogout" runat="server" Text="Log out" OnClick="linkLogout_Click" /></p>
        <h3>Nirmal Sathi households</h3>
        <asp:UpdatePanel ID="UpdatePanel4" runat="server">
            <ContentTemplate>
                <p>Date: <asp:TextBox ID="txtentrydt" runat="server" />
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender12" runat="server" TargetControlID="txtentrydt" Format="dd/MM/yyyy" />
                    <asp:CompareValidator ID="CompareValidator10" runat="server" ControlToValidate="txtentrydt" Operator="DataTypeCheck" Type="Date" ErrorMessage="Enter a date" /></p>
                <p>ULB: <asp:DropDownList ID="ddlULB" runat="server" /></p>
                <p>Nirmal Sathi name: <asp:TextBox ID="txtNSName" runat="server" /></p>
                <p>Nirmal Bandhu tagged: <asp:TextBox ID="txtNBtagged" runat="server" />
                    <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="txtNBtagged" Operator="DataTypeCheck" Type="Integer" ErrorMessage="Enter a number" /></p>
                <p>Ward No.: <asp:TextBox ID="txtWardNo" runat="server" />
                    <asp:CompareValidator ID="CompareValidator2" runat="server" ControlToValidate="txtWardNo" Operator="DataTypeCheck" Type="Integer" ErrorMessage="Enter a number" /></p>
                <p>Households assigned: <asp:TextBox ID="txthhasigned" runat="server" />
                    <asp:CompareValidator ID="CompareValidator3" runat="server" ControlToValidate="txthhasigned" Operator="DataTypeCheck" Type="Integer" ErrorMessage="Enter a number" /></p>
                <p>Households giving segregated waste: <asp:TextBox ID="txthhgvsegwaste" runat="server" />
                    <asp:CompareValidator ID="CompareValidator4" runat="server" ControlToValidate="txthhgvsegwaste" Operator="DataTypeCheck" Type="Integer" ErrorMessage="Enter a number" /></p>
                <p>Households giving mixed waste: <asp:TextBox ID="txthhgvmixedwaste" runat="server" />
                    <asp:CompareValidator ID="CompareValidator5" runat="server" ControlToValidate="txthhgvmixedwaste" Operator="DataTypeCheck" Type="Integer" ErrorMessage="Enter a number" /></p>
                <p>Households giving no waste: <asp:TextBox ID="txtnowastehh" runat="server" />
                    <asp:CompareValidator ID="CompareValidator8" runat="server" ControlToValidate="txtnowastehh" Operator="DataTypeCheck" Type="Integer" ErrorMessage="Enter a number" /></p>
                <p>Resistant households: <asp:TextBox ID="txtresisthh" runat="server" />
                    <asp:CompareValidator ID="CompareValidator6" runat="server" ControlToValidate="txtresisthh" Operator="DataTypeCheck" Type="Integer" ErrorMessage="Enter a number" /></p>
                <p>Names of resistant households: <asp:TextBox ID="txtresisthhnm" runat="server" /></p>
                <p>Closed households: <asp:TextBox ID="txtclosedhh" runat="server" />
                    <asp:CompareValidator ID="CompareValidator7" runat="server" ControlToValidate="txtclosedhh" Operator="DataTypeCheck" Type="Integer" ErrorMessage="Enter a number" /></p>
                <p>Names of closed households: <asp:TextBox ID="txtclosedhhnm" runat="server" /></p>
                <p>GVPs identified: <asp:TextBox ID="txtGVPidentifed" runat="server" />
                    <asp:CompareValidator ID="CompareValidator9" runat="server" ControlToValidate="txtGVPidentifed" Operator="DataTypeCheck" Type="Integer" ErrorMessage="Enter a number" /></p>
                <p>GVP locations: <asp:TextBox ID="txtGVPlocation" runat="server" /></p>
                <p><asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" /></p>
            </ContentTemplate>
        </asp:UpdatePanel>
    </form>
</body>
</html>
