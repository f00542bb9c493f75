<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AttendanceUpload.aspx.cs" Inherits="sybevan.attendanceupload" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Attendance upload</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager_1" runat="server" />
        <p>User: <asp:Label ID="lblUser" runat="server" /> |
            <asp:LinkButton ID="linkPreviousPage" runat="server" Text="Main menu" OnClick="linkPreviousPage_Click" /> |
            <asp:LinkButton ID="linkLogout" runat="server" Text="Log out" OnClick="linkLogout_Click" /></p>
        <%-- Menu entries that the code hides by role. --%>
        <div><span id="Li1" runat="server"></span> <span id="Li2" runat="server"></span> <span id="Li3" runat="server"></span> <span id="dd1" runat="server"></span> <span id="dd10" runat="server"></span> <span id="dd11" runat="server"></span> <span id="dd12" runat="server"></span> <span id="dd2" runat="server"></span> <span id="dd3" runat="server"></span> <span id="dd4" runat="server"></span> <span id="dd5" runat="server"></span> <span id="dd6" runat="server"></span> <span id="dd7" runat="server"></span> <span id="dd8" runat="server"></span> <span id="dd9" runat="server"></span> <span id="dd92" runat="server"></span>
            <a id="A1" runat="server"></a> <a id="A10" runat="server"></a> <a id="A1001" runat="server"></a> <a id="A1002" runat="server"></a> <a id="A11" runat="server"></a> <a id="A12" runat="server"></a> <a id="A13" runat="server"></a> <a id="A14" runat="server"></a> <a id="A15" runat="server"></a> <a id="A16" runat="server"></a> <a id="A18" runat="server"></a> <a id="A19" runat="server"></a> <a id="A2" runat="server"></a> <a id="A20" runat="server"></a> <a id="A21" runat="server"></a> <a id="A22" runat="server"></a> <a id="A23" runat="server"></a> <a id="A24" runat="server"></a> <a id="A25" runat="server"></a> <a id="A26" runat="server"></a> <a id="A27" runat="server"></a> <a id="A28" runat="server"></a> <a id="A29" runat="server"></a> <a id="A3" runat="server"></a> <a id="A30" runat="server"></a> <a id="A3001" runat="server"></a> <a id="A4" runat="server"></a> <a id="A5" runat="server"></a> <a id="A555" runat="server"></a> <a id="A556" runat="server"></a> <a id="A557" runat="server"></a> <a id="A558" runat="server"></a> <a id="A559" runat="server"></a> <a id="A560" runat="server"></a> <a id="A561" runat="server"></a> <a id="A562" runat="server"></a> <a id="A563" runat="server"></a> <a id="A564" runat="server"></a> <a id="A565" runat="server"></a> <a id="A566" runat="server"></a> <a id="A567" runat="server"></a> <a id="A568" runat="server"></a> <a id="A569" runat="server"></a> <a id="A570" runat="server"></a> <a id="A571" runat="server"></a> <a id="A572" runat="server"></a> <a id="A573" runat="server"></a> <a id="A574" runat="server"></a> <a id="A575" runat="server"></a> <a id="A576" runat="server"></a> <a id="A577" runat="server"></a> <a id="A578" runat="server"></a> <a id="A6" runat="server"></a> <a id="A7" runat="server"></a> <a id="A8" runat="server"></a> <a id="A9" runat="server"></a> <a id="A921" runat="server"></a> <a id="A922" runat="server"></a> <a id="A923" runat="server"></a> <a id="A931" runat="server"></a> <a id="A932" runat="server"></a> <a id="A933" runat="server"></a> <a id="A934" runat="server"></a> <a id="A935" runat="server"></a> <a id="A936" runat="server"></a> <a id="A937" runat="server"></a> <a id="AA31" runat="server"></a> <a id="AA32" runat="server"></a> <a id="AA33" runat="server"></a> <a id="AA36" runat="server"></a> <a id="AA37" runat="server"></a> <a id="AA38" runat="server"></a> <a id="AA39" runat="server"></a> <a id="AA40" runat="server"></a> <a id="AA41" runat="server"></a> <a id="AA42" runat="server"></a> <a id="AA43" runat="server"></a> <a id="AA45" runat="server"></a> <a id="AA46" runat="server"></a> <a id="AA47" runat="server"></a> <a id="AA48" runat="server"></a> <a id="AA49" runat="server"></a> <a id="AA99" runat="server"></a> <a id="AB51" runat="server"></a> <a id="AB52" runat="server"></a> <a id="AB53" runat="server"></a></div>
        <h3>Attendance upload</h3>
        <asp:UpdatePanel ID="UpdatePanel4" runat="server">
            <ContentTemplate>
                <p>Attendance summary by month (.xlsx): <asp:FileUpload ID="FileUploadDocument" runat="server" />
                    <asp:Button ID="btnReport" runat="server" Text="Upload" OnClick="btnReport_Click" /></p>
            </ContentTemplate>
            <Triggers><asp:PostBackTrigger ControlID="btnReport" /></Triggers>
        </asp:UpdatePanel>
        <asp:UpdatePanel ID="UpdatePanel1" runat="server">
            <ContentTemplate>
                <p>Muster roll totals for one month (.xlsx): <asp:FileUpload ID="FileUploadDocument2" runat="server" />
                    <asp:Button ID="btnReport2" runat="server" Text="Upload" OnClick="btnReport2_Click" /></p>
            </ContentTemplate>
            <Triggers><asp:PostBackTrigger ControlID="btnReport2" /></Triggers>
        </asp:UpdatePanel>
    </form>
</body>
</html>
