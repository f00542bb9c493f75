<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ancillaryphysicalstatusentry.aspx.cs" Inherits="sybevan.ancillaryphysicalstatusentry" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Ancillary work: physical status entry</title>
</head>
<body>
    <form id="form1" runat="server" enctype="multipart/form-data">
        <asp:ScriptManager ID="ScriptManager_1" runat="server" />
        <p>User: <asp:Label ID="lblUser" runat="server" /> |
            <asp:LinkButton ID="linkPreviousPage" runat="server" Text="Main menu" OnClick="linkPreviousPage_Click" /> |
            <asp:LinkButton ID="linkLogout" runat="server" Text="Log out" OnClick="linkLogout_Click" /></p>
        <h3>Ancillary work: physical status entry</h3>
        <asp:UpdatePanel ID="UpdatePanel4" runat="server">
            <Triggers><asp:PostBackTrigger ControlID="btnSave" /></Triggers>
            <ContentTemplate>
                <p>ULB: <asp:DropDownList ID="ddlULB" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlULB_SelectedIndexChanged" /></p>
                <p>Dumpsite: <asp:DropDownList ID="ddlDumpsite" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlDumpsite_SelectedIndexChanged" /></p>
                <p>Name of the work: <asp:DropDownList ID="ddlNamoftheWork" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlNamoftheWork_SelectedIndexChanged" /></p>
                <p>Work order no.: <asp:DropDownList ID="ddlWorkOrderNo" runat="server" /></p>
                <p>Work started: <asp:DropDownList ID="ddlWorkStarted" runat="server">
                    <asp:ListItem>Yes</asp:ListItem>
                    <asp:ListItem>No</asp:ListItem>
                </asp:DropDownList></p>
                <p>Commencement date: <asp:TextBox ID="txtCommencementDate" runat="server" placeholder="dd/mm/yyyy" />
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender12" runat="server" TargetControlID="txtCommencementDate" Format="dd/MM/yyyy" /></p>
                <p>Date of work in progress: <asp:TextBox ID="txtWorkProgressDate" runat="server" placeholder="dd/mm/yyyy" />
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender13" runat="server" TargetControlID="txtWorkProgressDate" Format="dd/MM/yyyy" /></p>
                <p>% of work in progress till date: <asp:TextBox ID="txtPerWorkProgress" runat="server" />
                    <asp:CompareValidator ID="CompareValidator4" runat="server" ControlToValidate="txtPerWorkProgress" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                <p>Work completed: <asp:DropDownList ID="ddlWorkCompltd" runat="server">
                    <asp:ListItem>No</asp:ListItem>
                    <asp:ListItem>Yes</asp:ListItem>
                </asp:DropDownList></p>
                <p>If no, tentative timeline of work completion: <asp:TextBox ID="txtTntvTimelineWrkCompltdDt" runat="server" placeholder="dd/mm/yyyy" />
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender14" runat="server" TargetControlID="txtTntvTimelineWrkCompltdDt" Format="dd/MM/yyyy" /></p>
                <p>If yes, actual date of completion: <asp:TextBox ID="txtActualDateWrkCompltdDt" runat="server" placeholder="dd/mm/yyyy" />
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender15" runat="server" TargetControlID="txtActualDateWrkCompltdDt" Format="dd/MM/yyyy" /></p>
                <p>Pre-work photo (up to 60KB): <asp:FileUpload ID="FileUploadPreImage" runat="server" /></p>
                <p>During-work photo (up to 60KB): <asp:FileUpload ID="FileUploadDuringImage" runat="server" /></p>
                <p>Post-work photo (up to 60KB): <asp:FileUpload ID="FileUploadPostImage" runat="server" /></p>
                <p><asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" /></p>
            </ContentTemplate>
        </asp:UpdatePanel>
    </form>
</body>
</html>
