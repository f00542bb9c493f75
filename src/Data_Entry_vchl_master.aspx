<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Data_Entry_vchl_master.aspx.cs" Inherits="sybevan.dataentryvchlmaster" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Vehicle master</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager_1" runat="server" />
        <p>User: <asp:Label ID="lblUser" runat="server" /> |
            <asp:LinkButton ID="linkPreviousPage" runat="server" Text="Main menu" OnClick="linkPreviousPage_Click" /> |
            <asp:LinkButton ID="linkLogout" runat="server" Text="Log out" OnClick="linkLogout_Click" /></p>
        <h3>Vehicle master</h3>
        <asp:UpdatePanel ID="UpdatePanel4" runat="server">
            <ContentTemplate>
                <p>ULB: <asp:DropDownList ID="ddlULB" runat="server" /></p>
                <p>Date: <asp:TextBox ID="txtDateof" runat="server" />
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtDateof" Format="dd/MM/yyyy" /></p>
                <p>Type of Vehicle: <asp:DropDownList ID="ddlTypeOfVehicle" runat="server">
                    <asp:ListItem Value="" /><asp:ListItem>Pedal Tri Cycle Van</asp:ListItem><asp:ListItem>Battery Operated Tipper</asp:ListItem><asp:ListItem>Fuel Operated Tipper (3 Wheeler)</asp:ListItem><asp:ListItem>Fuel Operated Tipper (4 Wheeler)</asp:ListItem><asp:ListItem>Compactor</asp:ListItem>
                </asp:DropDownList></p>
                <p>Company Make: <asp:TextBox ID="txtCompanyMake" runat="server" /></p>
                <p>Registration No.: <asp:TextBox ID="txtRegistrNo" runat="server" /></p>
                <p>Capacity: <asp:TextBox ID="txtCapacity" runat="server" /></p>
                <p>Purchase Price: <asp:TextBox ID="txtPurchPrice" runat="server" />
                    <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="txtPurchPrice" Operator="DataTypeCheck" Type="Double" ErrorMessage="Numbers only" /></p>
                <p>Purchase Date: <asp:TextBox ID="txtPurchaseDate" runat="server" />
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender12" runat="server" TargetControlID="txtPurchaseDate" Format="dd/MM/yyyy" /></p>
                <p>Receiver's Name: <asp:TextBox ID="txtRcvrNm" runat="server" /></p>
                <p>Receipt Date: <asp:TextBox ID="txtRcvrDt" runat="server" />
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender13" runat="server" TargetControlID="txtRcvrDt" Format="dd/MM/yyyy" /></p>
                <p>Commissioning Date: <asp:TextBox ID="txtCommDt" runat="server" />
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender14" runat="server" TargetControlID="txtCommDt" Format="dd/MM/yyyy" /></p>
                <p>Chasis No.: <asp:TextBox ID="txtChasisNo" runat="server" /></p>
                <p>Engine No.: <asp:TextBox ID="txtEngNo" runat="server" /></p>
                <p>Onroad Operation Date: <asp:TextBox ID="txtOnBrdOperDt" runat="server" />
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender15" runat="server" TargetControlID="txtOnBrdOperDt" Format="dd/MM/yyyy" /></p>
                <p>No. of Services as per contract: <asp:TextBox ID="txtNoSrvContract" runat="server" />
                    <asp:CompareValidator ID="CompareValidator2" runat="server" ControlToValidate="txtNoSrvContract" Operator="DataTypeCheck" Type="Integer" ErrorMessage="Numbers only" /></p>
                <p>No. of Services Done: <asp:TextBox ID="txtNoSrvDone" runat="server" />
                    <asp:CompareValidator ID="CompareValidator3" runat="server" ControlToValidate="txtNoSrvDone" Operator="DataTypeCheck" Type="Integer" ErrorMessage="Numbers only" /></p>
                <p>ULB Vehicle Incharge: <asp:TextBox ID="txtULBInchrgNm" runat="server" /></p>
                <p>Contact No.: <asp:TextBox ID="txtULBInchrgPhNo" runat="server" /></p>
                <p>Functional/Non Functional: <asp:DropDownList ID="ddlFunctional" runat="server">
                    <asp:ListItem Value="" /><asp:ListItem>Functional</asp:ListItem><asp:ListItem>Non Functional</asp:ListItem>
                </asp:DropDownList></p>
            </ContentTemplate>
        </asp:UpdatePanel>
        <p><asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" /></p>
    </form>
</body>
</html>
