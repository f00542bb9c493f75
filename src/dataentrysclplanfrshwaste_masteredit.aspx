<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="dataentrysclplanfrshwaste_masteredit.aspx.cs" Inherits="sybevan.dataentrysclplanfrshwaste_masteredit" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Scale-up plan, fresh waste: edit ULB master</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager_1" runat="server" />
        <p>User: <asp:Label ID="lblUser" runat="server" /> |
            <asp:LinkButton ID="linkPreviousPage" runat="server" Text="Main menu" OnClick="linkPreviousPage_Click" /> |
            <asp:LinkButton ID="linkLogout" runat="server" Text="Log out" OnClick="linkLogout_Click" /></p>
        <h3>Scale-up plan, fresh waste: edit ULB master</h3>
        <asp:UpdatePanel ID="UpdatePanel4" runat="server">
            <ContentTemplate>
                <p>ULB: <asp:DropDownList ID="ddlULB" runat="server" />
                    <asp:Button ID="btnShow" runat="server" Text="Show" OnClick="btnShow_Click" /></p>
                <div id="disclupfrwstData" runat="server">
                    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
                        <ContentTemplate>
                            <h4>General</h4>
                            <p>Total wards: <asp:TextBox ID="txttotal_wards" runat="server" /></p>
                            <p>Micro planner name: <asp:TextBox ID="txtmcplnrnm" runat="server" /></p>
                            <p>Programme coordinator name: <asp:TextBox ID="txtprgcordnm" runat="server" /></p>
                            <p>Programme coordinator contact no.: <asp:TextBox ID="txtprgcordcntno" runat="server" /></p>
                            <h4>Nirmal Sathi</h4>
                            <p>Required: <asp:TextBox ID="txtnsrqrd" runat="server" />
                                <asp:CompareValidator ID="CompareValidator54" runat="server" ControlToValidate="txtnsrqrd" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <p>In position, trained: <asp:TextBox ID="txtnsinpostrnd" runat="server" />
                                <asp:CompareValidator ID="CompareValidator53" runat="server" ControlToValidate="txtnsinpostrnd" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <p>In position, untrained: <asp:TextBox ID="txtnsinposuntrnd" runat="server" />
                                <asp:CompareValidator ID="CompareValidator52" runat="server" ControlToValidate="txtnsinposuntrnd" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <p>Gap: <asp:TextBox ID="txtnsgap" runat="server" />
                                <asp:CompareValidator ID="CompareValidator51" runat="server" ControlToValidate="txtnsgap" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <h4>Nirmal Bandhu</h4>
                            <p>Required: <asp:TextBox ID="txtnbrqrd" runat="server" />
                                <asp:CompareValidator ID="CompareValidator50" runat="server" ControlToValidate="txtnbrqrd" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <p>In position, trained: <asp:TextBox ID="txtnbinpostrnd" runat="server" />
                                <asp:CompareValidator ID="CompareValidator49" runat="server" ControlToValidate="txtnbinpostrnd" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <p>In position, untrained: <asp:TextBox ID="txtnbinposuntrnd" runat="server" />
                                <asp:CompareValidator ID="CompareValidator48" runat="server" ControlToValidate="txtnbinposuntrnd" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <p>Gap: <asp:TextBox ID="txtnbgap" runat="server" />
                                <asp:CompareValidator ID="CompareValidator47" runat="server" ControlToValidate="txtnbgap" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <h4>Programme coordinators</h4>
                            <p>Required: <asp:TextBox ID="txtpcrqrd" runat="server" />
                                <asp:CompareValidator ID="CompareValidator46" runat="server" ControlToValidate="txtpcrqrd" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <p>In position, trained: <asp:TextBox ID="txtpcinpostrnd" runat="server" />
                                <asp:CompareValidator ID="CompareValidator45" runat="server" ControlToValidate="txtpcinpostrnd" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <p>In position, untrained: <asp:TextBox ID="txtpcinposuntrnd" runat="server" />
                                <asp:CompareValidator ID="CompareValidator44" runat="server" ControlToValidate="txtpcinposuntrnd" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <p>Gap: <asp:TextBox ID="txtpcgap" runat="server" />
                                <asp:CompareValidator ID="CompareValidator43" runat="server" ControlToValidate="txtpcgap" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <h4>Segregation</h4>
                            <p>Wards with 100% segregation: <asp:TextBox ID="txtnoofwards_fullseg" runat="server" />
                                <asp:CompareValidator ID="CompareValidator42" runat="server" ControlToValidate="txtnoofwards_fullseg" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <p>Wards with partial segregation: <asp:TextBox ID="txtnoofwards_partseg" runat="server" />
                                <asp:CompareValidator ID="CompareValidator41" runat="server" ControlToValidate="txtnoofwards_partseg" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <p>Wards not covered: <asp:TextBox ID="txtnoofwards_notcovered" runat="server" />
                                <asp:CompareValidator ID="CompareValidator39" runat="server" ControlToValidate="txtnoofwards_notcovered" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <h4>Bins and vehicles (required / available / gap)</h4>
                            <p>Household bins required: <asp:TextBox ID="txthbreq" runat="server" />
                                <asp:CompareValidator ID="CompareValidator55" runat="server" ControlToValidate="txthbreq" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <p>Household bins available: <asp:TextBox ID="txthbavl" runat="server" />
                                <asp:CompareValidator ID="CompareValidator56" runat="server" ControlToValidate="txthbavl" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <p>Household bins gap: <asp:TextBox ID="txthbgap" runat="server" />
                                <asp:CompareValidator ID="CompareValidator57" runat="server" ControlToValidate="txthbgap" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <p>Community bins required: <asp:TextBox ID="txtcbreq" runat="server" />
                                <asp:CompareValidator ID="CompareValidator58" runat="server" ControlToValidate="txtcbreq" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <p>Community bins available: <asp:TextBox ID="txtcbavl" runat="server" />
                                <asp:CompareValidator ID="CompareValidator59" runat="server" ControlToValidate="txtcbavl" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <p>Community bins gap: <asp:TextBox ID="txtcbgap" runat="server" />
                                <asp:CompareValidator ID="CompareValidator60" runat="server" ControlToValidate="txtcbgap" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <p>Pedal tricycles required: <asp:TextBox ID="txtptcreq" runat="server" />
                                <asp:CompareValidator ID="CompareValidator61" runat="server" ControlToValidate="txtptcreq" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <p>Pedal tricycles available: <asp:TextBox ID="txtptcavl" runat="server" />
                                <asp:CompareValidator ID="CompareValidator62" runat="server" ControlToValidate="txtptcavl" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <p>Pedal tricycles gap: <asp:TextBox ID="txtptcgap" runat="server" />
                                <asp:CompareValidator ID="CompareValidator63" runat="server" ControlToValidate="txtptcgap" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <p>BOT required: <asp:TextBox ID="txtbotreq" runat="server" />
                                <asp:CompareValidator ID="CompareValidator64" runat="server" ControlToValidate="txtbotreq" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <p>BOT available: <asp:TextBox ID="txtbotavl" runat="server" />
                                <asp:CompareValidator ID="CompareValidator65" runat="server" ControlToValidate="txtbotavl" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <p>BOT gap: <asp:TextBox ID="txtbotgap" runat="server" />
                                <asp:CompareValidator ID="CompareValidator66" runat="server" ControlToValidate="txtbotgap" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <p>FOT required: <asp:TextBox ID="txtfotreq" runat="server" />
                                <asp:CompareValidator ID="CompareValidator67" runat="server" ControlToValidate="txtfotreq" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <p>FOT available: <asp:TextBox ID="txtfotavl" runat="server" />
                                <asp:CompareValidator ID="CompareValidator68" runat="server" ControlToValidate="txtfotavl" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <p>FOT gap: <asp:TextBox ID="txtfotgap" runat="server" />
                                <asp:CompareValidator ID="CompareValidator69" runat="server" ControlToValidate="txtfotgap" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <h4>Processing</h4>
                            <p>Wet waste processing unit already set up: <asp:DropDownList ID="ddlalrdstupwtwstpu" runat="server">
                                <asp:ListItem Value="" Text="" />
                                <asp:ListItem Value="Yes" Text="Yes" />
                                <asp:ListItem Value="No" Text="No" />
                            </asp:DropDownList></p>
                            <p>Wet waste processed partially or fully: <asp:DropDownList ID="ddlwtwstprtfull" runat="server">
                                <asp:ListItem Value="" Text="" />
                                <asp:ListItem Value="Partial" Text="Partial" />
                                <asp:ListItem Value="Full" Text="Full" />
                            </asp:DropDownList></p>
                            <p>Technology used: <asp:DropDownList ID="ddltchglyused" runat="server">
                                <asp:ListItem Value="" Text="" />
                                <asp:ListItem Value="Composting" Text="Composting" />
                                <asp:ListItem Value="Vermi-composting" Text="Vermi-composting" />
                                <asp:ListItem Value="Bio-methanation" Text="Bio-methanation" />
                                <asp:ListItem Value="Other" Text="Other" />
                            </asp:DropDownList></p>
                            <p>Capacity of the plant (TPD): <asp:TextBox ID="txtcapplant" runat="server" />
                                <asp:CompareValidator ID="CompareValidator70" runat="server" ControlToValidate="txtcapplant" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <p>Dry waste processing unit already set up: <asp:DropDownList ID="ddlalrdstupdrywstpu" runat="server">
                                <asp:ListItem Value="" Text="" />
                                <asp:ListItem Value="Yes" Text="Yes" />
                                <asp:ListItem Value="No" Text="No" />
                            </asp:DropDownList></p>
                            <p>Dry waste processed partially or fully: <asp:DropDownList ID="ddldrywstprtfull" runat="server">
                                <asp:ListItem Value="" Text="" />
                                <asp:ListItem Value="Partial" Text="Partial" />
                                <asp:ListItem Value="Full" Text="Full" />
                            </asp:DropDownList></p>
                            <p>How dry waste is being disposed: <asp:TextBox ID="txthwdrywstbngdisposed" runat="server" /></p>
                            <p>Capacity of the MRF (TPD): <asp:TextBox ID="txtcapmrf" runat="server" />
                                <asp:CompareValidator ID="CompareValidator71" runat="server" ControlToValidate="txtcapmrf" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <p>Land for fresh-waste processing available: <asp:DropDownList ID="ddllndfrwstproavl" runat="server">
                                <asp:ListItem Value="" Text="" />
                                <asp:ListItem Value="Yes" Text="Yes" />
                                <asp:ListItem Value="No" Text="No" />
                            </asp:DropDownList></p>
                            <p>Quantity of land (acres): <asp:TextBox ID="txtqntylnd" runat="server" />
                                <asp:CompareValidator ID="CompareValidator72" runat="server" ControlToValidate="txtqntylnd" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <p>Present status of land identification: <asp:TextBox ID="txtprsstuslndidproidt" runat="server" /></p>
                            <p>Expected date of taking possession of land: <asp:TextBox ID="txtdexpecteddatetkposslnd" runat="server" />
                                <ajaxToolkit:CalendarExtender ID="CalendarExtender15" runat="server" TargetControlID="txtdexpecteddatetkposslnd" Format="dd/MM/yyyy" />
                                <ajaxToolkit:TextBoxWatermarkExtender ID="TextBoxWatermarkExtender15" runat="server" TargetControlID="txtdexpecteddatetkposslnd" WatermarkText="dd/MM/yyyy" /></p>
                            <p>Area of land to get possession of: <asp:TextBox ID="txtarlndtogetposs" runat="server" />
                                <asp:CompareValidator ID="CompareValidator74" runat="server" ControlToValidate="txtarlndtogetposs" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <h4>Status of interim processing units</h4>
                            <p>Sanction no.: <asp:TextBox ID="txtsipu_sanc_no" runat="server" /></p>
                            <p>Sanction date: <asp:TextBox ID="txtsipu_sanc_date" runat="server" />
                                <ajaxToolkit:CalendarExtender ID="CalendarExtender234" runat="server" TargetControlID="txtsipu_sanc_date" Format="dd/MM/yyyy" />
                                <ajaxToolkit:TextBoxWatermarkExtender ID="TextBoxWatermarkExtender234" runat="server" TargetControlID="txtsipu_sanc_date" WatermarkText="dd/MM/yyyy" /></p>
                            <p>Sanctioned amount: <asp:TextBox ID="txtsoipu_sancamt" runat="server" />
                                <asp:CompareValidator ID="CompareValidator73" runat="server" ControlToValidate="txtsoipu_sancamt" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <p>Fund received: <asp:TextBox ID="txtsoipu_fundrcvd" runat="server" />
                                <asp:CompareValidator ID="CompareValidator75" runat="server" ControlToValidate="txtsoipu_fundrcvd" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <p>Tender finalised: <asp:DropDownList ID="ddlsoipu_tndrfinlzd" runat="server">
                                <asp:ListItem Value="" Text="" />
                                <asp:ListItem Value="Yes" Text="Yes" />
                                <asp:ListItem Value="No" Text="No" />
                            </asp:DropDownList></p>
                            <p>Work order issued: <asp:DropDownList ID="ddlsoipu_wkordissued" runat="server">
                                <asp:ListItem Value="" Text="" />
                                <asp:ListItem Value="Yes" Text="Yes" />
                                <asp:ListItem Value="No" Text="No" />
                            </asp:DropDownList></p>
                            <p>Work started: <asp:DropDownList ID="ddlsoipu_wkstarted" runat="server">
                                <asp:ListItem Value="" Text="" />
                                <asp:ListItem Value="Yes" Text="Yes" />
                                <asp:ListItem Value="No" Text="No" />
                            </asp:DropDownList></p>
                            <p>Work start date: <asp:TextBox ID="txtsipu_work_startdt" runat="server" />
                                <ajaxToolkit:CalendarExtender ID="CalendarExtender235" runat="server" TargetControlID="txtsipu_work_startdt" Format="dd/MM/yyyy" />
                                <ajaxToolkit:TextBoxWatermarkExtender ID="TextBoxWatermarkExtender235" runat="server" TargetControlID="txtsipu_work_startdt" WatermarkText="dd/MM/yyyy" /></p>
                            <p>Progress (%): <asp:TextBox ID="txtsoipu_progress" runat="server" />
                                <asp:CompareValidator ID="CompareValidator76" runat="server" ControlToValidate="txtsoipu_progress" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <p>Work completed: <asp:DropDownList ID="ddlsoipu_wrkcompltd" runat="server">
                                <asp:ListItem Value="" Text="" />
                                <asp:ListItem Value="Yes" Text="Yes" />
                                <asp:ListItem Value="No" Text="No" />
                            </asp:DropDownList></p>
                            <p>Work end date: <asp:TextBox ID="txtsipu_work_enddt" runat="server" />
                                <ajaxToolkit:CalendarExtender ID="CalendarExtender236" runat="server" TargetControlID="txtsipu_work_enddt" Format="dd/MM/yyyy" />
                                <ajaxToolkit:TextBoxWatermarkExtender ID="TextBoxWatermarkExtender236" runat="server" TargetControlID="txtsipu_work_enddt" WatermarkText="dd/MM/yyyy" /></p>
                            <p>Composting capacity (TPD): <asp:TextBox ID="txtsoipu_compcap" runat="server" />
                                <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="txtsoipu_compcap" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <p>Present composting (TPD): <asp:TextBox ID="txtsoipu_prsntcomp" runat="server" />
                                <asp:CompareValidator ID="CompareValidator3" runat="server" ControlToValidate="txtsoipu_prsntcomp" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <p>MRF capacity (TPD): <asp:TextBox ID="txtsoipu_mrfcap" runat="server" />
                                <asp:CompareValidator ID="CompareValidator2" runat="server" ControlToValidate="txtsoipu_mrfcap" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <p>Remarks: <asp:TextBox ID="txtsipu_remarks" runat="server" /></p>
                            <h4>Status of fresh-waste processing plant</h4>
                            <p>Tender finalised: <asp:DropDownList ID="ddlsofwpp_tndrfnlzd" runat="server">
                                <asp:ListItem Value="" Text="" />
                                <asp:ListItem Value="Yes" Text="Yes" />
                                <asp:ListItem Value="No" Text="No" />
                            </asp:DropDownList></p>
                            <p>AA &amp; FS memo no.: <asp:TextBox ID="txtsofwpp_aafsmemono" runat="server" /></p>
                            <p>AA &amp; FS date: <asp:TextBox ID="txtsofwpp_aafsdate" runat="server" />
                                <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtsofwpp_aafsdate" Format="dd/MM/yyyy" />
                                <ajaxToolkit:TextBoxWatermarkExtender ID="TextBoxWatermarkExtender1" runat="server" TargetControlID="txtsofwpp_aafsdate" WatermarkText="dd/MM/yyyy" /></p>
                            <p>AA &amp; FS amount: <asp:TextBox ID="txtsofwpp_aafsamt" runat="server" />
                                <asp:CompareValidator ID="CompareValidator77" runat="server" ControlToValidate="txtsofwpp_aafsamt" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <p>Tender invitation date: <asp:TextBox ID="txtsfwpp_tndrinvtdt" runat="server" />
                                <ajaxToolkit:CalendarExtender ID="CalendarExtender237" runat="server" TargetControlID="txtsfwpp_tndrinvtdt" Format="dd/MM/yyyy" />
                                <ajaxToolkit:TextBoxWatermarkExtender ID="TextBoxWatermarkExtender237" runat="server" TargetControlID="txtsfwpp_tndrinvtdt" WatermarkText="dd/MM/yyyy" /></p>
                            <p>Tender end date: <asp:TextBox ID="txtsfwpp_tndrenddt" runat="server" />
                                <ajaxToolkit:CalendarExtender ID="CalendarExtender238" runat="server" TargetControlID="txtsfwpp_tndrenddt" Format="dd/MM/yyyy" />
                                <ajaxToolkit:TextBoxWatermarkExtender ID="TextBoxWatermarkExtender238" runat="server" TargetControlID="txtsfwpp_tndrenddt" WatermarkText="dd/MM/yyyy" /></p>
                            <p>Work order issued: <asp:DropDownList ID="ddlsofwpp_wkordissued" runat="server">
                                <asp:ListItem Value="" Text="" />
                                <asp:ListItem Value="Yes" Text="Yes" />
                                <asp:ListItem Value="No" Text="No" />
                            </asp:DropDownList></p>
                            <p>Work order no.: <asp:TextBox ID="txtsfwpp_wo_no" runat="server" /></p>
                            <p>Work order date: <asp:TextBox ID="txtsfwpp_wo_dt" runat="server" />
                                <ajaxToolkit:CalendarExtender ID="CalendarExtender239" runat="server" TargetControlID="txtsfwpp_wo_dt" Format="dd/MM/yyyy" />
                                <ajaxToolkit:TextBoxWatermarkExtender ID="TextBoxWatermarkExtender239" runat="server" TargetControlID="txtsfwpp_wo_dt" WatermarkText="dd/MM/yyyy" /></p>
                            <p>Agreement finalised: <asp:DropDownList ID="ddlsfwpp_agrmnt_finlz" runat="server">
                                <asp:ListItem Value="" Text="" />
                                <asp:ListItem Value="Yes" Text="Yes" />
                                <asp:ListItem Value="No" Text="No" />
                            </asp:DropDownList></p>
                            <p>Agreement finalisation date: <asp:TextBox ID="txtsfwpp_agrmnt_finlzdt" runat="server" />
                                <ajaxToolkit:CalendarExtender ID="CalendarExtender240" runat="server" TargetControlID="txtsfwpp_agrmnt_finlzdt" Format="dd/MM/yyyy" />
                                <ajaxToolkit:TextBoxWatermarkExtender ID="TextBoxWatermarkExtender240" runat="server" TargetControlID="txtsfwpp_agrmnt_finlzdt" WatermarkText="dd/MM/yyyy" /></p>
                            <p>Work started: <asp:DropDownList ID="ddlsofwpp_wkstarted" runat="server">
                                <asp:ListItem Value="" Text="" />
                                <asp:ListItem Value="Yes" Text="Yes" />
                                <asp:ListItem Value="No" Text="No" />
                            </asp:DropDownList></p>
                            <p>Progress (%): <asp:TextBox ID="txtsofwpp_progress" runat="server" />
                                <asp:CompareValidator ID="CompareValidator78" runat="server" ControlToValidate="txtsofwpp_progress" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <p>Work completed: <asp:DropDownList ID="ddlsofwpp_wrkcompl" runat="server">
                                <asp:ListItem Value="" Text="" />
                                <asp:ListItem Value="Yes" Text="Yes" />
                                <asp:ListItem Value="No" Text="No" />
                            </asp:DropDownList></p>
                            <p>Composting capacity (TPD): <asp:TextBox ID="txtsofwpp_compocap" runat="server" />
                                <asp:CompareValidator ID="CompareValidator79" runat="server" ControlToValidate="txtsofwpp_compocap" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <p>MRF capacity (TPD): <asp:TextBox ID="txtsofwpp_mrfcap" runat="server" />
                                <asp:CompareValidator ID="CompareValidator80" runat="server" ControlToValidate="txtsofwpp_mrfcap" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <p>Wet waste, estimated quantity per day (tons): <asp:TextBox ID="txtsfwpp_wet_est_qnty_perday" runat="server" />
                                <asp:CompareValidator ID="CompareValidator81" runat="server" ControlToValidate="txtsfwpp_wet_est_qnty_perday" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <p>Wet waste processing started: <asp:DropDownList ID="ddlsfwpp_wet_prc_started" runat="server">
                                <asp:ListItem Value="" Text="" />
                                <asp:ListItem Value="Yes" Text="Yes" />
                                <asp:ListItem Value="No" Text="No" />
                            </asp:DropDownList></p>
                            <p>Dry waste, estimated quantity per day (tons): <asp:TextBox ID="txtsfwpp_dry_est_qnty_perday" runat="server" />
                                <asp:CompareValidator ID="CompareValidator4" runat="server" ControlToValidate="txtsfwpp_dry_est_qnty_perday" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <p>Dry waste processing started: <asp:DropDownList ID="ddlsfwpp_dry_prc_started" runat="server">
                                <asp:ListItem Value="" Text="" />
                                <asp:ListItem Value="Yes" Text="Yes" />
                                <asp:ListItem Value="No" Text="No" />
                            </asp:DropDownList></p>
                            <p>Permanent or interim: <asp:DropDownList ID="ddlsofwpp_ppporipp" runat="server">
                                <asp:ListItem Value="" Text="" />
                                <asp:ListItem Value="Permanent" Text="Permanent" />
                                <asp:ListItem Value="Interim" Text="Interim" />
                            </asp:DropDownList></p>
                            <p>Nodal authority: <asp:DropDownList ID="ddlsofwpp_nodalauth" runat="server">
                                <asp:ListItem Value="" Text="" />
                                <asp:ListItem Value="ULB" Text="ULB" />
                                <asp:ListItem Value="KMDA" Text="KMDA" />
                                <asp:ListItem Value="SUDA" Text="SUDA" />
                            </asp:DropDownList></p>
                            <p>Agency engaged: <asp:TextBox ID="txtsofwpp_agencyengd" runat="server" /></p>
                            <h4>Allocation of funds (Rs. in lakh): allocated / UC submitted / UC pending</h4>
                            <p>IEC allocated: <asp:TextBox ID="txtiecallcamt" runat="server" />
                                <asp:CompareValidator ID="CompareValidator82" runat="server" ControlToValidate="txtiecallcamt" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <p>IEC UC submitted: <asp:TextBox ID="txtiecucsubmtamt" runat="server" />
                                <asp:CompareValidator ID="CompareValidator83" runat="server" ControlToValidate="txtiecucsubmtamt" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <p>IEC UC pending: <asp:TextBox ID="txtiecucpendamt" runat="server" />
                                <asp:CompareValidator ID="CompareValidator84" runat="server" ControlToValidate="txtiecucpendamt" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <p>Capacity building allocated: <asp:TextBox ID="txtcballcamt" runat="server" />
                                <asp:CompareValidator ID="CompareValidator85" runat="server" ControlToValidate="txtcballcamt" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <p>Capacity building UC submitted: <asp:TextBox ID="txtcbucsubmtamt" runat="server" />
                                <asp:CompareValidator ID="CompareValidator86" runat="server" ControlToValidate="txtcbucsubmtamt" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <p>Capacity building UC pending: <asp:TextBox ID="txtcbucpendamt" runat="server" />
                                <asp:CompareValidator ID="CompareValidator87" runat="server" ControlToValidate="txtcbucpendamt" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <p>Nirmal Sathi wages allocated: <asp:TextBox ID="txtnsallcamt" runat="server" />
                                <asp:CompareValidator ID="CompareValidator88" runat="server" ControlToValidate="txtnsallcamt" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <p>Nirmal Sathi wages UC submitted: <asp:TextBox ID="txtnsucsubmtamt" runat="server" />
                                <asp:CompareValidator ID="CompareValidator89" runat="server" ControlToValidate="txtnsucsubmtamt" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <p>Nirmal Sathi wages UC pending: <asp:TextBox ID="txtnsucpendamt" runat="server" />
                                <asp:CompareValidator ID="CompareValidator90" runat="server" ControlToValidate="txtnsucpendamt" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <p>Nirmal Bandhu wages allocated: <asp:TextBox ID="txtnballcamt" runat="server" />
                                <asp:CompareValidator ID="CompareValidator91" runat="server" ControlToValidate="txtnballcamt" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <p>Nirmal Bandhu wages UC submitted: <asp:TextBox ID="txtnbucsubmtamt" runat="server" />
                                <asp:CompareValidator ID="CompareValidator92" runat="server" ControlToValidate="txtnbucsubmtamt" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <p>Nirmal Bandhu wages UC pending: <asp:TextBox ID="txtnbucpendamt" runat="server" />
                                <asp:CompareValidator ID="CompareValidator93" runat="server" ControlToValidate="txtnbucpendamt" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <p>Micro planners contract amount: <asp:TextBox ID="txtmpallcamt" runat="server" />
                                <asp:CompareValidator ID="CompareValidator94" runat="server" ControlToValidate="txtmpallcamt" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <p>Micro planners amount paid: <asp:TextBox ID="txtmpucsubmtamt" runat="server" />
                                <asp:CompareValidator ID="CompareValidator95" runat="server" ControlToValidate="txtmpucsubmtamt" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <p>Micro planners amount due: <asp:TextBox ID="txtmpucpendamt" runat="server" />
                                <asp:CompareValidator ID="CompareValidator96" runat="server" ControlToValidate="txtmpucpendamt" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" Display="Dynamic" /></p>
                            <h4>Overall scale-up plan</h4>
                            <p>Scale-up plan (descriptive): <asp:TextBox ID="txtovrallscaleupplan" runat="server" TextMode="MultiLine" /></p>
                        </ContentTemplate>
                    </asp:UpdatePanel>
                </div>
                <p><asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" /></p>
            </ContentTemplate>
        </asp:UpdatePanel>
    </form>
</body>
</html>
