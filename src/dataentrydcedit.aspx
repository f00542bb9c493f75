<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="dataentrydcedit.aspx.cs" Inherits="sybevan.dataentrydcedit" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Drain cleaning plan: edit</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager_1" runat="server" />
        <p>User: <asp:Label ID="lblUser" runat="server" /> |
            <asp:LinkButton ID="linkPreviousPage" runat="server" Text="Main menu" OnClick="linkPreviousPage_Click" /> |
            <asp:LinkButton ID="linkLogout" runat="server" Text="Log out" OnClick="linkLogout_Click" /></p>
        <h3>Drain cleaning plan: edit</h3>
        <asp:UpdatePanel ID="UpdatePanel4" runat="server">
            <ContentTemplate>
                <p>ULB: <asp:DropDownList ID="ddlULB" runat="server" /></p>
                <p>Date: <asp:DropDownList ID="ddlDate" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlDate_SelectedIndexChanged" />
                    Ward No.: <asp:DropDownList ID="ddlWard" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlWard_SelectedIndexChanged" />
                    <asp:Button ID="btnShow" runat="server" Text="Show" OnClick="btnShow_Click" /></p>
                <div id="divdcData" runat="server">
                <p>Date: <asp:TextBox ID="txtDateof" runat="server" />
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtDateof" Format="dd/MM/yyyy" /></p>
                <p>Ward No.: <asp:TextBox ID="txtWard" runat="server" /></p>
                <h4>Drain cleaning</h4>
                <p>Nirmal Bandhu assigned: <asp:TextBox ID="txtNirmalBandhu" runat="server" /></p>
                <p>Contact No.: <asp:TextBox ID="txtNirmalBandhuContactNo" runat="server" /></p>
                <p>Length of drain covered: <asp:TextBox ID="txtLngthdraincovrd" runat="server" />
                    <asp:CompareValidator ID="CompareValidator1011" runat="server" ControlToValidate="txtLngthdraincovrd" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" /></p>
                <p>From location: <asp:TextBox ID="txtFromLocation" runat="server" /></p>
                <p>To location: <asp:TextBox ID="txtToLocation" runat="server" /></p>
                <h4>Road sweeping</h4>
                <p>Nirmal Bandhu assigned: <asp:TextBox ID="txtNirmalBandhu2" runat="server" /></p>
                <p>Contact No.: <asp:TextBox ID="txtNirmalBandhuCntNo2" runat="server" /></p>
                <p>Length of road covered: <asp:TextBox ID="txtLngthroadcovrd" runat="server" />
                    <asp:CompareValidator ID="CompareValidator2" runat="server" ControlToValidate="txtLngthroadcovrd" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" /></p>
                <p>From location: <asp:TextBox ID="txtFromLocation2" runat="server" /></p>
                <p>To location: <asp:TextBox ID="txtToLocation2" runat="server" /></p>
                <p>Supervisor name: <asp:TextBox ID="txtSuperVisorNm" runat="server" /></p>
                <p>Supervisor contact No.: <asp:TextBox ID="txtSuperVisorCnt" runat="server" /></p>
                <p>Remarks: <asp:TextBox ID="txtRemarks" runat="server" /></p>
                </div>
                <p><asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" /></p>
            </ContentTemplate>
        </asp:UpdatePanel>
    </form>
</body>
</html>
