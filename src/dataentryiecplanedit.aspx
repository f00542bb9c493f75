<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="dataentryiecplanedit.aspx.cs" Inherits="sybevan.dataentryiecplanedit" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>IEC plan: edit</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager_1" runat="server" />
        <p>User: <asp:Label ID="lblUser" runat="server" /> |
            <asp:LinkButton ID="linkPreviousPage" runat="server" Text="Main menu" OnClick="linkPreviousPage_Click" /> |
            <asp:LinkButton ID="linkLogout" runat="server" Text="Log out" OnClick="linkLogout_Click" /></p>
        <h3>IEC plan: edit</h3>
        <asp:UpdatePanel ID="UpdatePanel4" runat="server">
            <ContentTemplate>
                <p>ULB: <asp:DropDownList ID="ddlULB" runat="server" /></p>
                <p>Date: <asp:DropDownList ID="ddlDate" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlDate_SelectedIndexChanged" />
                    IEC materials: <asp:DropDownList ID="ddlIECMaterialShow" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlIECMaterialShow_SelectedIndexChanged" />
                    <asp:Button ID="btnShow" runat="server" Text="Show" OnClick="btnShow_Click" /></p>
                <div id="diviecplanData" runat="server">
                    <p>Date: <asp:TextBox ID="txtDateof" runat="server" />
                        <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtDateof" Format="dd/MM/yyyy" /></p>
                    <p>IEC materials: <asp:DropDownList ID="ddlIECMaterial" runat="server">
                        <asp:ListItem>Hoarding</asp:ListItem>
                        <asp:ListItem>Banner</asp:ListItem>
                        <asp:ListItem>Poster</asp:ListItem>
                        <asp:ListItem>Leaflet</asp:ListItem>
                        <asp:ListItem>Wall Painting</asp:ListItem>
                    </asp:DropDownList></p>
                    <p>Strategic location (complete list to be attached): <asp:TextBox ID="txtStrategicLoc" runat="server" /></p>
                    <p>Required number of IEC materials: <asp:TextBox ID="txtReqNoIECMt" runat="server" /></p>
                    <p>Size of IEC materials: <asp:TextBox ID="txtSizeIECMt" runat="server" /></p>
                    <p>Total quantity required: <asp:TextBox ID="txttotQntyReq" runat="server" />
                        <asp:CompareValidator ID="CompareValidator1011" runat="server" ControlToValidate="txttotQntyReq" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" /></p>
                </div>
                <p><asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" /></p>
            </ContentTemplate>
        </asp:UpdatePanel>
    </form>
</body>
</html>
