<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="dataentrysclplanlegacywaste_masteredit.aspx.cs" Inherits="sybevan.dataentrysclplanlegacywaste_masteredit" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Scale-up plan, legacy waste: edit dumpsite master</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager_1" runat="server" />
        <p>User: <asp:Label ID="lblUser" runat="server" /> |
            <asp:LinkButton ID="linkPreviousPage" runat="server" Text="Main menu" OnClick="linkPreviousPage_Click" /> |
            <asp:LinkButton ID="linkLogout" runat="server" Text="Log out" OnClick="linkLogout_Click" /></p>
        <%-- Menu groups that the code hides by role. --%>
        <div><span id="dd1" runat="server"></span> <span id="dd2" runat="server"></span> <span id="dd3" runat="server"></span> <span id="dd4" runat="server"></span> <span id="dd5" runat="server"></span> <span id="dd6" runat="server"></span> <span id="dd7" runat="server"></span> <span id="dd8" runat="server"></span> <span id="dd9" runat="server"></span> <span id="dd10" runat="server"></span> <span id="dd11" runat="server"></span></div>
        <h3>Scale-up plan, legacy waste: edit dumpsite master</h3>
        <asp:UpdatePanel ID="UpdatePanel4" runat="server">
            <ContentTemplate>
                <p>ULB: <asp:DropDownList ID="ddlULB" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlULB_SelectedIndexChanged" /></p>
                <p>Dumpsite: <asp:DropDownList ID="ddlDumpSiteNm" runat="server" /></p>
                <p><asp:Button ID="btnShow" runat="server" Text="Show" OnClick="btnShow_Click" /></p>
                <div id="disclupfrwstData" runat="server">
                    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
                        <ContentTemplate>
                        <p>Dumpsite area (acre): <asp:TextBox ID="txtdumpsite_area" runat="server" />
                            <asp:CompareValidator ID="CompareValidator4" runat="server" ControlToValidate="txtdumpsite_area" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                        <p>Dumpsite location: <asp:TextBox ID="txtdumpsite_loc" runat="server" /></p>
                        <p>Agency name: <asp:TextBox ID="txtagncy_nm" runat="server" /></p>
                        <p>Total estimated quantity to be processed (MT), target: <asp:TextBox ID="txttotalestmdqnty" runat="server" />
                            <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="txttotalestmdqnty" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                        <p>Opening quantity processed till date (MT): <asp:TextBox ID="txtqntyprocdtilldt" runat="server" />
                            <asp:CompareValidator ID="CompareValidator3" runat="server" ControlToValidate="txtqntyprocdtilldt" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                        <p>Target for weekly RDF disposal (MT): <asp:TextBox ID="txttrgywklyrdfdisposal" runat="server" />
                            <asp:CompareValidator ID="CompareValidator8" runat="server" ControlToValidate="txttrgywklyrdfdisposal" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                        <p>Per day estimated quantity to be processed (MT), target: <asp:TextBox ID="txtdailyestmdqnty" runat="server" />
                            <asp:CompareValidator ID="CompareValidator2" runat="server" ControlToValidate="txtdailyestmdqnty" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                        <p>Target date of completion as per tender: <asp:TextBox ID="txttrgdtcompl" runat="server" />
                            <ajaxToolkit:CalendarExtender ID="CalendarExtender6" runat="server" TargetControlID="txttrgdtcompl" Format="dd/MM/yyyy" />
                            <ajaxToolkit:TextBoxWatermarkExtender ID="TextBoxWatermarkExtender6" runat="server" TargetControlID="txttrgdtcompl" WatermarkText="dd/MM/YYYY" /></p>
                        <p>Target date of completion as extended: <asp:TextBox ID="txttrgdtcomplextnd" runat="server" />
                            <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txttrgdtcomplextnd" Format="dd/MM/yyyy" />
                            <ajaxToolkit:TextBoxWatermarkExtender ID="TextBoxWatermarkExtender1" runat="server" TargetControlID="txttrgdtcomplextnd" WatermarkText="dd/MM/YYYY" /></p>
                        <p>Actual date of completion: <asp:TextBox ID="txtactdtcompl" runat="server" />
                            <ajaxToolkit:CalendarExtender ID="CalendarExtender7" runat="server" TargetControlID="txtactdtcompl" Format="dd/MM/yyyy" />
                            <ajaxToolkit:TextBoxWatermarkExtender ID="TextBoxWatermarkExtender7" runat="server" TargetControlID="txtactdtcompl" WatermarkText="dd/MM/YYYY" /></p>
                        <p>Estimated quantity of legacy waste, initial (MT): <asp:TextBox ID="txtest_qnty_leg_wst_initial" runat="server" />
                            <asp:CompareValidator ID="CompareValidator5" runat="server" ControlToValidate="txtest_qnty_leg_wst_initial" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                        <p>Tendered quantity of legacy waste (MT): <asp:TextBox ID="txttender_qnty_leg_wst" runat="server" />
                            <asp:CompareValidator ID="CompareValidator6" runat="server" ControlToValidate="txttender_qnty_leg_wst" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                        <p>Revised quantity of legacy waste as per site (MT): <asp:TextBox ID="txtrev_qnty_leg_wst" runat="server" />
                            <asp:CompareValidator ID="CompareValidator54" runat="server" ControlToValidate="txtrev_qnty_leg_wst" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                        <p>Implementing agency: <asp:DropDownList ID="ddlimpl_agency" runat="server">
                                <asp:ListItem Value="ULB">ULB</asp:ListItem>
                                <asp:ListItem Value="BRIVELOR">BRIVELOR</asp:ListItem>
                                <asp:ListItem Value="KMDA">KMDA</asp:ListItem>
                            </asp:DropDownList></p>
                        <p>AA&amp;FS memo no.: <asp:TextBox ID="txtaafs_memono" runat="server" /></p>
                        <p>AA&amp;FS date: <asp:TextBox ID="txtaafs_date" runat="server" />
                            <ajaxToolkit:CalendarExtender ID="CalendarExtender2" runat="server" TargetControlID="txtaafs_date" Format="dd/MM/yyyy" />
                            <ajaxToolkit:TextBoxWatermarkExtender ID="TextBoxWatermarkExtender2" runat="server" TargetControlID="txtaafs_date" WatermarkText="dd/MM/YYYY" /></p>
                        <p>AA&amp;FS amount: <asp:TextBox ID="txtaafs_amt" runat="server" />
                            <asp:CompareValidator ID="CompareValidator49" runat="server" ControlToValidate="txtaafs_amt" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                        <p>Tender finalised: <asp:DropDownList ID="ddltender_finalz" runat="server">
                                <asp:ListItem Value="No">No</asp:ListItem>
                                <asp:ListItem Value="Yes">Yes</asp:ListItem>
                            </asp:DropDownList></p>
                        <p>Work order issued: <asp:DropDownList ID="ddlwkord_issued" runat="server">
                                <asp:ListItem Value="No">No</asp:ListItem>
                                <asp:ListItem Value="Yes">Yes</asp:ListItem>
                            </asp:DropDownList></p>
                        <p>Work started: <asp:DropDownList ID="ddlwk_started" runat="server">
                                <asp:ListItem Value="No">No</asp:ListItem>
                                <asp:ListItem Value="Yes">Yes</asp:ListItem>
                            </asp:DropDownList></p>
                        <p>Date of commencement of processing: <asp:TextBox ID="txtdate_pros_started" runat="server" />
                            <ajaxToolkit:CalendarExtender ID="CalendarExtender3" runat="server" TargetControlID="txtdate_pros_started" Format="dd/MM/yyyy" />
                            <ajaxToolkit:TextBoxWatermarkExtender ID="TextBoxWatermarkExtender3" runat="server" TargetControlID="txtdate_pros_started" WatermarkText="dd/MM/YYYY" /></p>
                        <p>Progress (%): <asp:TextBox ID="txtprg_per" runat="server" />
                            <asp:CompareValidator ID="CompareValidator45" runat="server" ControlToValidate="txtprg_per" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                        <p>Work completed: <asp:DropDownList ID="ddlwk_completed" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlwk_completed_SelectedIndexChanged">
                                <asp:ListItem Value="No">No</asp:ListItem>
                                <asp:ListItem Value="Yes">Yes</asp:ListItem>
                            </asp:DropDownList></p>
                        <div id="divadditional" runat="server">
                            <p>Tentative date of completion of processing: <asp:TextBox ID="txtdate_tent_compl_procss" runat="server" />
                                <ajaxToolkit:CalendarExtender ID="CalendarExtender4" runat="server" TargetControlID="txtdate_tent_compl_procss" Format="dd/MM/yyyy" />
                                <ajaxToolkit:TextBoxWatermarkExtender ID="TextBoxWatermarkExtender4" runat="server" TargetControlID="txtdate_tent_compl_procss" WatermarkText="dd/MM/YYYY" /></p>
                        </div>
                        <p>Quantity processed during this month (MT): <asp:TextBox ID="txtqty_proc_month" runat="server" />
                            <asp:CompareValidator ID="CompareValidator39" runat="server" ControlToValidate="txtqty_proc_month" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                        <p>Quantity processed, cumulative (MT): <asp:TextBox ID="txtqty_proc_cum" runat="server" />
                            <asp:CompareValidator ID="CompareValidator7" runat="server" ControlToValidate="txtqty_proc_cum" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                        <p>Quantity disposed from site (MT): <asp:TextBox ID="txtqty_disposed" runat="server" />
                            <asp:CompareValidator ID="CompareValidator42" runat="server" ControlToValidate="txtqty_disposed" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                        <p>Disposed up to (date): <asp:TextBox ID="txtdate_qty_disposed" runat="server" />
                            <ajaxToolkit:CalendarExtender ID="CalendarExtender5" runat="server" TargetControlID="txtdate_qty_disposed" Format="dd/MM/yyyy" />
                            <ajaxToolkit:TextBoxWatermarkExtender ID="TextBoxWatermarkExtender5" runat="server" TargetControlID="txtdate_qty_disposed" WatermarkText="dd/MM/YYYY" /></p>
                        <p>Weigh bridge installed: <asp:DropDownList ID="ddlweigh_bridge_installed" runat="server">
                                <asp:ListItem Value="No">No</asp:ListItem>
                                <asp:ListItem Value="Yes">Yes</asp:ListItem>
                            </asp:DropDownList></p>
                        <p>Real-time monitoring installed at site: <asp:DropDownList ID="ddlrealtm_mon_installed" runat="server">
                                <asp:ListItem Value="No">No</asp:ListItem>
                                <asp:ListItem Value="Yes">Yes</asp:ListItem>
                            </asp:DropDownList></p>
                        <p>Legacy waste processed at site or transported: <asp:DropDownList ID="ddllegwst_proc_site_or_transport" runat="server">
                                <asp:ListItem Value="Processed at site">Processed at site</asp:ListItem>
                                <asp:ListItem Value="Transported to other site">Transported to other site</asp:ListItem>
                            </asp:DropDownList></p>
                        <p>Environmental compliance done: <asp:DropDownList ID="ddlenv_compl_done" runat="server">
                                <asp:ListItem Value="No">No</asp:ListItem>
                                <asp:ListItem Value="Yes">Yes</asp:ListItem>
                            </asp:DropDownList></p>
                        <p>Air quality checked: <asp:DropDownList ID="ddlair_qlty_chkd" runat="server">
                                <asp:ListItem Value="No">No</asp:ListItem>
                                <asp:ListItem Value="Yes">Yes</asp:ListItem>
                            </asp:DropDownList></p>
                        <p>Ground water checked: <asp:DropDownList ID="ddlgrnd_wtr_chkd" runat="server">
                                <asp:ListItem Value="No">No</asp:ListItem>
                                <asp:ListItem Value="Yes">Yes</asp:ListItem>
                            </asp:DropDownList></p>
                        <p>Ground water check in detail: <asp:TextBox ID="txtgrnd_wtr_chkd_dtl" runat="server" /></p>
                        <p>Waste plastic checked: <asp:DropDownList ID="ddlwst_plastic_chkd" runat="server">
                                <asp:ListItem Value="No">No</asp:ListItem>
                                <asp:ListItem Value="Yes">Yes</asp:ListItem>
                            </asp:DropDownList></p>
                        <p>Good earth checked: <asp:DropDownList ID="ddlgood_hlth_chkd" runat="server">
                                <asp:ListItem Value="No">No</asp:ListItem>
                                <asp:ListItem Value="Yes">Yes</asp:ListItem>
                            </asp:DropDownList></p>
                        <p>Leachate checked: <asp:DropDownList ID="ddlleachate_chkd" runat="server">
                                <asp:ListItem Value="No">No</asp:ListItem>
                                <asp:ListItem Value="Yes">Yes</asp:ListItem>
                            </asp:DropDownList></p>
                        <p>Fund allotted (Rs. in lakh): <asp:TextBox ID="txtfund_allotd" runat="server" />
                            <asp:CompareValidator ID="CompareValidator58" runat="server" ControlToValidate="txtfund_allotd" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                        <p>Payment made (Rs. in lakh): <asp:TextBox ID="txtpaymnt_made" runat="server" />
                            <asp:CompareValidator ID="CompareValidator59" runat="server" ControlToValidate="txtpaymnt_made" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                        <p>Nodal authority for implementation: <asp:DropDownList ID="ddlnodal_auth" runat="server">
                                <asp:ListItem Value="ULB">ULB</asp:ListItem>
                                <asp:ListItem Value="BRIVELOR">BRIVELOR</asp:ListItem>
                                <asp:ListItem Value="KMDA">KMDA</asp:ListItem>
                            </asp:DropDownList></p>
                        <p>Concerned nodal / executive engineer, name: <asp:TextBox ID="txtcon_nodal_engg" runat="server" /></p>
                        <p>Concerned nodal / executive engineer, mobile no.: <asp:TextBox ID="txtcon_nodal_engg_cntno" runat="server" /></p>
                        <p>Issue: <asp:TextBox ID="txtissue" runat="server" TextMode="MultiLine" /></p>
                        </ContentTemplate>
                    </asp:UpdatePanel>
                </div>
                <p><asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" /></p>
            </ContentTemplate>
        </asp:UpdatePanel>
    </form>
</body>
</html>
