<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="dataentrybwg.aspx.cs" Inherits="sybevan.dataentrybwg" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Bulk waste generators</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager_1" runat="server" />
        <p>User: <asp:Label ID="lblUser" runat="server" /> |
            <asp:LinkButton ID="linkPreviousPage" runat="server" Text="Main menu" OnClick="linkPreviousPage_Click" /> |
            <asp:LinkButton ID="linkLogout" runat="server" Text="Log out" OnClick="linkLogout_Click" /></p>
        <h3>Bulk waste generators</h3>
        <asp:UpdatePanel ID="UpdatePanel4" runat="server">
            <ContentTemplate>
                <p>ULB: <asp:DropDownList ID="ddlULB" runat="server" /></p>
                <p>Date: <asp:TextBox ID="txtDateof" runat="server" />
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtDateof" Format="dd/MM/yyyy" /></p>
                <p>Ward No.: <asp:TextBox ID="txtWard" runat="server" /></p>
                <p>Category of BWG: <asp:DropDownList ID="ddlCatebwg" runat="server">
                    <asp:ListItem>RWA</asp:ListItem>
                    <asp:ListItem>Market</asp:ListItem>
                    <asp:ListItem>Association</asp:ListItem>
                    <asp:ListItem>Hotel</asp:ListItem>
                    <asp:ListItem>Restaurant</asp:ListItem>
                    <asp:ListItem>Others</asp:ListItem>
                </asp:DropDownList></p>
                <p>Name and location of the BWG: <asp:TextBox ID="txtNmLocBWG" runat="server" /></p>
                <p>Quantity of waste (Kg): <asp:TextBox ID="txtNumWasteGen" runat="server" />
                    <asp:CompareValidator ID="CompareValidator1011" runat="server" ControlToValidate="txtNumWasteGen" Operator="DataTypeCheck" Type="Integer" ErrorMessage="Enter a number" /></p>
                <p>Wet waste (Kg): <asp:TextBox ID="txtwetwaste" runat="server" />
                    <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="txtwetwaste" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" /></p>
                <p>Dry waste (Kg): <asp:TextBox ID="txtdrywaste" runat="server" />
                    <asp:CompareValidator ID="CompareValidator2" runat="server" ControlToValidate="txtdrywaste" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" /></p>
                <p>Contact person name: <asp:TextBox ID="txtCntrPerName" runat="server" /></p>
                <p>Contact person phone No.: <asp:TextBox ID="txtCntrPerContNo" runat="server" /></p>
                <p>Mode of processing: <asp:DropDownList ID="ddlmodeofprocss" runat="server">
                    <asp:ListItem>In House</asp:ListItem>
                    <asp:ListItem>ULB</asp:ListItem>
                </asp:DropDownList></p>
                <p>If in house, processing mode: <asp:DropDownList ID="ddlinhousemodeofprocss" runat="server">
                    <asp:ListItem></asp:ListItem>
                    <asp:ListItem>Composting</asp:ListItem>
                    <asp:ListItem>Bio-methanation</asp:ListItem>
                    <asp:ListItem>Recycling</asp:ListItem>
                </asp:DropDownList></p>
                <p>Processing capacity per day (Kg): <asp:TextBox ID="txtprocsscapaperday" runat="server" />
                    <asp:CompareValidator ID="CompareValidator3" runat="server" ControlToValidate="txtprocsscapaperday" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" /></p>
                <p>If ULB, monthly service charges collected (Rs.): <asp:TextBox ID="txtulbmnthsrvchrgcoll" runat="server" />
                    <asp:CompareValidator ID="CompareValidator4" runat="server" ControlToValidate="txtulbmnthsrvchrgcoll" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" /></p>
                <p><asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" /></p>
            </ContentTemplate>
        </asp:UpdatePanel>
    </form>
</body>
</html>
