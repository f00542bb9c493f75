<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="dataentry.aspx.cs" Inherits="sybevan.dataentry" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Conservancy plan</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager_1" runat="server" />
        <p>User: <asp:Label ID="lblUser" runat="server" /> |
            <asp:LinkButton ID="linkPreviousPage" runat="server" Text="Main menu" OnClick="linkPreviousPage_Click" /> |
            <asp:LinkButton ID="linkLogout" runat="server" Text="Log out" OnClick="linkLogout_Click" /></p>
        <h3>Conservancy plan</h3>
        <asp:UpdatePanel ID="UpdatePanel4" runat="server">
            <ContentTemplate>
                <p>ULB: <asp:DropDownList ID="ddlULB" runat="server" /></p>
                <p>Date: <asp:TextBox ID="txtDateof" runat="server" />
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtDateof" Format="dd/MM/yyyy" /></p>
                <p>Ward No.: <asp:TextBox ID="txtWard" runat="server" /></p>
                <p>Nirmal Bandhu assigned: <asp:TextBox ID="txtNirmalBandhu" runat="server" /></p>
                <p>Contact No.: <asp:TextBox ID="txtNirmalBandhuContactNo" runat="server" /></p>
                <p>Trip No.: <asp:TextBox ID="txtTripNo" runat="server" />
                    <asp:CompareValidator ID="CompareValidator1011" runat="server" ControlToValidate="txtTripNo" Operator="DataTypeCheck" Type="Integer" ErrorMessage="Enter a number" /></p>
                <p>Time to start collection: <asp:TextBox ID="txtTimetoStartColl" runat="server" /></p>
                <p>Type of waste: <asp:DropDownList ID="ddlWasteType" runat="server">
                    <asp:ListItem>Wet</asp:ListItem>
                    <asp:ListItem>Dry</asp:ListItem>
                </asp:DropDownList></p>
                <p>From household: <asp:TextBox ID="txtFromHousehold" runat="server" /></p>
                <p>To household: <asp:TextBox ID="txtToHousehold" runat="server" /></p>
                <p>No. of houses to be covered: <asp:TextBox ID="txtNoHseCovrd" runat="server" />
                    <asp:CompareValidator ID="CompareValidator36" runat="server" ControlToValidate="txtNoHseCovrd" Operator="DataTypeCheck" Type="Integer" ErrorMessage="Enter a number" /></p>
                <p>Type of vehicle: <asp:DropDownList ID="ddlTypeOfVehicle" runat="server">
                    <asp:ListItem>Pedal Tricycle Van</asp:ListItem>
                    <asp:ListItem>Battery Operated Tipper</asp:ListItem>
                    <asp:ListItem>Fuel Operated Tipper</asp:ListItem>
                </asp:DropDownList></p>
                <p>Specified transfer point location: <asp:DropDownList ID="ddlSTpntLoc" runat="server">
                    <asp:ListItem>Yes</asp:ListItem>
                    <asp:ListItem>No</asp:ListItem>
                </asp:DropDownList></p>
                <p>Nirmal Sathi assigned: <asp:TextBox ID="txtNirmalSathi" runat="server" /></p>
                <p>Nirmal Sathi contact No.: <asp:TextBox ID="txtNirmalSathiCntNo" runat="server" /></p>
                <p>Driver name: <asp:TextBox ID="txtDriverNm" runat="server" /></p>
                <p>Driver contact No.: <asp:TextBox ID="txtDriverCnt" runat="server" /></p>
                <p>Supervisor name: <asp:TextBox ID="txtSuperVisorNm" runat="server" /></p>
                <p>Supervisor contact No.: <asp:TextBox ID="txtSuperVisorCnt" runat="server" /></p>
                <p><asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" /></p>
            </ContentTemplate>
        </asp:UpdatePanel>
    </form>
</body>
</html>
