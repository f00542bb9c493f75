<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="dataentryconservancy.aspx.cs" Inherits="sybevan.dataentryconservancy" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Public toilet conservancy estimate</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager_1" runat="server" />
        <p><a href="default.aspx">Main menu</a></p>
        <h3>Public toilet conservancy estimate</h3>
        <asp:UpdatePanel ID="UpdatePanel4" runat="server">
            <ContentTemplate>
                <p>ULB: <asp:DropDownList ID="ddlULB" runat="server" /></p>
                <p>Location: <asp:TextBox ID="txtLocation" runat="server" /></p>
                <p>Date: <asp:TextBox ID="txtDateof" runat="server" />
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtDateof" Format="dd/MM/yyyy" /></p>
                <p>Toilet category: <asp:DropDownList ID="ddlToiletCategory" runat="server"><asp:ListItem>Public Toilet</asp:ListItem><asp:ListItem>Community Toilet</asp:ListItem></asp:DropDownList></p>
            </ContentTemplate>
        </asp:UpdatePanel>
        <p>Ward No.: <asp:TextBox ID="txtward" runat="server" />
            <asp:CompareValidator ID="CompareValidator1011" runat="server" ControlToValidate="txtward" Operator="DataTypeCheck" Type="Integer" ErrorMessage="Enter a number" /></p>
        <p>Male toilet seats: <asp:TextBox ID="txtmaletoiletseats" runat="server" />
            <asp:CompareValidator ID="CompareValidator32" runat="server" ControlToValidate="txtmaletoiletseats" Operator="DataTypeCheck" Type="Integer" ErrorMessage="Enter a number" /></p>
        <p>Female toilet seats: <asp:TextBox ID="txtfemaletoiletseats" runat="server" />
            <asp:CompareValidator ID="CompareValidator33" runat="server" ControlToValidate="txtfemaletoiletseats" Operator="DataTypeCheck" Type="Integer" ErrorMessage="Enter a number" /></p>
        <p>Male urinal units: <asp:TextBox ID="txtmaleurinalunits" runat="server" />
            <asp:CompareValidator ID="CompareValidator34" runat="server" ControlToValidate="txtmaleurinalunits" Operator="DataTypeCheck" Type="Integer" ErrorMessage="Enter a number" /></p>
        <p>Female urinal units: <asp:TextBox ID="txtfemaleurinalunits" runat="server" />
            <asp:CompareValidator ID="CompareValidator35" runat="server" ControlToValidate="txtfemaleurinalunits" Operator="DataTypeCheck" Type="Integer" ErrorMessage="Enter a number" /></p>
        <p>Total toilet seats: <asp:TextBox ID="txttotaltoiletseats" runat="server" />
            <asp:CompareValidator ID="CompareValidator1012" runat="server" ControlToValidate="txttotaltoiletseats" Operator="DataTypeCheck" Type="Integer" ErrorMessage="Enter a number" /></p>
        <p>Total urinal units: <asp:TextBox ID="txttotalurinalunits" runat="server" />
            <asp:CompareValidator ID="CompareValidator1013" runat="server" ControlToValidate="txttotalurinalunits" Operator="DataTypeCheck" Type="Integer" ErrorMessage="Enter a number" /></p>
        <table border="1">
            <tr><th>Item</th><th>Present status</th><th>Action to be taken</th><th>Estimated amount</th></tr>
            <tr><td>M1</td>
                <td><asp:DropDownList ID="ddlm1_presentstatus" runat="server"><asp:ListItem>Good</asp:ListItem><asp:ListItem>Repair</asp:ListItem><asp:ListItem>Replace</asp:ListItem></asp:DropDownList>
                    <asp:TextBox ID="txtm1_presentstatus" runat="server" /></td>
                <td><asp:TextBox ID="txtm1_action_taken" runat="server" /></td>
                <td><asp:TextBox ID="txtm1_estm_amt" runat="server" />
                    <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="txtm1_estm_amt" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter an amount" /></td></tr>
            <tr><td>M2</td>
                <td><asp:DropDownList ID="ddlm2_presentstatus" runat="server"><asp:ListItem>Good</asp:ListItem><asp:ListItem>Repair</asp:ListItem><asp:ListItem>Replace</asp:ListItem></asp:DropDownList>
                    <asp:TextBox ID="txtm2_presentstatus" runat="server" /></td>
                <td><asp:TextBox ID="txtm2_action_taken" runat="server" /></td>
                <td><asp:TextBox ID="txtm2_estm_amt" runat="server" />
                    <asp:CompareValidator ID="CompareValidator2" runat="server" ControlToValidate="txtm2_estm_amt" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter an amount" /></td></tr>
            <tr><td>M3</td>
                <td><asp:DropDownList ID="ddlm3_presentstatus" runat="server"><asp:ListItem>Good</asp:ListItem><asp:ListItem>Repair</asp:ListItem><asp:ListItem>Replace</asp:ListItem></asp:DropDownList>
                    <asp:TextBox ID="txtm3_presentstatus" runat="server" /></td>
                <td><asp:TextBox ID="txtm3_action_taken" runat="server" /></td>
                <td><asp:TextBox ID="txtm3_estm_amt" runat="server" />
                    <asp:CompareValidator ID="CompareValidator3" runat="server" ControlToValidate="txtm3_estm_amt" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter an amount" /></td></tr>
            <tr><td>M4</td>
                <td><asp:DropDownList ID="ddlm4_presentstatus" runat="server"><asp:ListItem>Good</asp:ListItem><asp:ListItem>Repair</asp:ListItem><asp:ListItem>Replace</asp:ListItem></asp:DropDownList>
                    <asp:TextBox ID="txtm4_presentstatus" runat="server" /></td>
                <td><asp:TextBox ID="txtm4_action_taken" runat="server" /></td>
                <td><asp:TextBox ID="txtm4_estm_amt" runat="server" />
                    <asp:CompareValidator ID="CompareValidator4" runat="server" ControlToValidate="txtm4_estm_amt" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter an amount" /></td></tr>
            <tr><td>M5</td>
                <td><asp:DropDownList ID="ddlm5_presentstatus" runat="server"><asp:ListItem>Good</asp:ListItem><asp:ListItem>Repair</asp:ListItem><asp:ListItem>Replace</asp:ListItem></asp:DropDownList>
                    <asp:TextBox ID="txtm5_presentstatus" runat="server" /></td>
                <td><asp:TextBox ID="txtm5_action_taken" runat="server" /></td>
                <td><asp:TextBox ID="txtm5_estm_amt" runat="server" />
                    <asp:CompareValidator ID="CompareValidator5" runat="server" ControlToValidate="txtm5_estm_amt" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter an amount" /></td></tr>
            <tr><td>M6</td>
                <td><asp:DropDownList ID="ddlm6_presentstatus" runat="server"><asp:ListItem>Good</asp:ListItem><asp:ListItem>Repair</asp:ListItem><asp:ListItem>Replace</asp:ListItem></asp:DropDownList>
                    <asp:TextBox ID="txtm6_presentstatus" runat="server" /></td>
                <td><asp:TextBox ID="txtm6_action_taken" runat="server" /></td>
                <td><asp:TextBox ID="txtm6_estm_amt" runat="server" />
                    <asp:CompareValidator ID="CompareValidator6" runat="server" ControlToValidate="txtm6_estm_amt" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter an amount" /></td></tr>
            <tr><td>M7</td>
                <td><asp:DropDownList ID="ddlm7_presentstatus" runat="server"><asp:ListItem>Good</asp:ListItem><asp:ListItem>Repair</asp:ListItem><asp:ListItem>Replace</asp:ListItem></asp:DropDownList>
                    <asp:TextBox ID="txtm7_presentstatus" runat="server" /></td>
                <td><asp:TextBox ID="txtm7_action_taken" runat="server" /></td>
                <td><asp:TextBox ID="txtm7_estm_amt" runat="server" />
                    <asp:CompareValidator ID="CompareValidator7" runat="server" ControlToValidate="txtm7_estm_amt" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter an amount" /></td></tr>
            <tr><td>E1</td>
                <td><asp:DropDownList ID="ddle1_presentstatus" runat="server"><asp:ListItem>Good</asp:ListItem><asp:ListItem>Repair</asp:ListItem><asp:ListItem>Replace</asp:ListItem></asp:DropDownList>
                    <asp:TextBox ID="txte1_presentstatus" runat="server" /></td>
                <td><asp:TextBox ID="txte1_action_taken" runat="server" /></td>
                <td><asp:TextBox ID="txte1_estm_amt" runat="server" />
                    <asp:CompareValidator ID="CompareValidator8" runat="server" ControlToValidate="txte1_estm_amt" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter an amount" /></td></tr>
            <tr><td>E2</td>
                <td><asp:DropDownList ID="ddle2_presentstatus" runat="server"><asp:ListItem>Good</asp:ListItem><asp:ListItem>Repair</asp:ListItem><asp:ListItem>Replace</asp:ListItem></asp:DropDownList>
                    <asp:TextBox ID="txte2_presentstatus" runat="server" /></td>
                <td><asp:TextBox ID="txte2_action_taken" runat="server" /></td>
                <td><asp:TextBox ID="txte2_estm_amt" runat="server" />
                    <asp:CompareValidator ID="CompareValidator9" runat="server" ControlToValidate="txte2_estm_amt" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter an amount" /></td></tr>
            <tr><td>E3</td>
                <td><asp:DropDownList ID="ddle3_presentstatus" runat="server"><asp:ListItem>Good</asp:ListItem><asp:ListItem>Repair</asp:ListItem><asp:ListItem>Replace</asp:ListItem></asp:DropDownList>
                    <asp:TextBox ID="txte3_presentstatus" runat="server" /></td>
                <td><asp:TextBox ID="txte3_action_taken" runat="server" /></td>
                <td><asp:TextBox ID="txte3_estm_amt" runat="server" />
                    <asp:CompareValidator ID="CompareValidator10" runat="server" ControlToValidate="txte3_estm_amt" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter an amount" /></td></tr>
            <tr><td>E4</td>
                <td><asp:DropDownList ID="ddle4_presentstatus" runat="server"><asp:ListItem>Good</asp:ListItem><asp:ListItem>Repair</asp:ListItem><asp:ListItem>Replace</asp:ListItem></asp:DropDownList>
                    <asp:TextBox ID="txte4_presentstatus" runat="server" /></td>
                <td><asp:TextBox ID="txte4_action_taken" runat="server" /></td>
                <td><asp:TextBox ID="txte4_estm_amt" runat="server" />
                    <asp:CompareValidator ID="CompareValidator11" runat="server" ControlToValidate="txte4_estm_amt" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter an amount" /></td></tr>
            <tr><td>E5</td>
                <td><asp:DropDownList ID="ddle5_presentstatus" runat="server"><asp:ListItem>Good</asp:ListItem><asp:ListItem>Repair</asp:ListItem><asp:ListItem>Replace</asp:ListItem></asp:DropDownList>
                    <asp:TextBox ID="txte5_presentstatus" runat="server" /></td>
                <td><asp:TextBox ID="txte5_action_taken" runat="server" /></td>
                <td><asp:TextBox ID="txte5_estm_amt" runat="server" />
                    <asp:CompareValidator ID="CompareValidator12" runat="server" ControlToValidate="txte5_estm_amt" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter an amount" /></td></tr>
            <tr><td>E6</td>
                <td><asp:DropDownList ID="ddle6_presentstatus" runat="server"><asp:ListItem>Good</asp:ListItem><asp:ListItem>Repair</asp:ListItem><asp:ListItem>Replace</asp:ListItem></asp:DropDownList>
                    <asp:TextBox ID="txte6_presentstatus" runat="server" /></td>
                <td><asp:TextBox ID="txte6_action_taken" runat="server" /></td>
                <td><asp:TextBox ID="txte6_estm_amt" runat="server" />
                    <asp:CompareValidator ID="CompareValidator13" runat="server" ControlToValidate="txte6_estm_amt" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter an amount" /></td></tr>
            <tr><td>E7</td>
                <td><asp:DropDownList ID="ddle7_presentstatus" runat="server"><asp:ListItem>Good</asp:ListItem><asp:ListItem>Repair</asp:ListItem><asp:ListItem>Replace</asp:ListItem></asp:DropDownList>
                    <asp:TextBox ID="txte7_presentstatus" runat="server" /></td>
                <td><asp:TextBox ID="txte7_action_taken" runat="server" /></td>
                <td><asp:TextBox ID="txte7_estm_amt" runat="server" />
                    <asp:CompareValidator ID="CompareValidator14" runat="server" ControlToValidate="txte7_estm_amt" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter an amount" /></td></tr>
            <tr><td>E8</td>
                <td><asp:DropDownList ID="ddle8_presentstatus" runat="server"><asp:ListItem>Good</asp:ListItem><asp:ListItem>Repair</asp:ListItem><asp:ListItem>Replace</asp:ListItem></asp:DropDownList>
                    <asp:TextBox ID="txte8_presentstatus" runat="server" /></td>
                <td><asp:TextBox ID="txte8_action_taken" runat="server" /></td>
                <td><asp:TextBox ID="txte8_estm_amt" runat="server" />
                    <asp:CompareValidator ID="CompareValidator15" runat="server" ControlToValidate="txte8_estm_amt" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter an amount" /></td></tr>
            <tr><td>E9</td>
                <td><asp:DropDownList ID="ddle9_presentstatus" runat="server"><asp:ListItem>Good</asp:ListItem><asp:ListItem>Repair</asp:ListItem><asp:ListItem>Replace</asp:ListItem></asp:DropDownList>
                    <asp:TextBox ID="txte9_presentstatus" runat="server" /></td>
                <td><asp:TextBox ID="txte9_action_taken" runat="server" /></td>
                <td><asp:TextBox ID="txte9_estm_amt" runat="server" />
                    <asp:CompareValidator ID="CompareValidator16" runat="server" ControlToValidate="txte9_estm_amt" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter an amount" /></td></tr>
            <tr><td>D1</td>
                <td><asp:DropDownList ID="ddld1_presentstatus" runat="server"><asp:ListItem>Good</asp:ListItem><asp:ListItem>Repair</asp:ListItem><asp:ListItem>Replace</asp:ListItem></asp:DropDownList>
                    <asp:TextBox ID="txtd1_presentstatus" runat="server" /></td>
                <td><asp:TextBox ID="txtd1_action_taken" runat="server" /></td>
                <td><asp:TextBox ID="txtd1_estm_amt" runat="server" />
                    <asp:CompareValidator ID="CompareValidator17" runat="server" ControlToValidate="txtd1_estm_amt" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter an amount" /></td></tr>
            <tr><td>D2</td>
                <td><asp:DropDownList ID="ddld2_presentstatus" runat="server"><asp:ListItem>Good</asp:ListItem><asp:ListItem>Repair</asp:ListItem><asp:ListItem>Replace</asp:ListItem></asp:DropDownList>
                    <asp:TextBox ID="txtd2_presentstatus" runat="server" /></td>
                <td><asp:TextBox ID="txtd2_action_taken" runat="server" /></td>
                <td><asp:TextBox ID="txtd2_estm_amt" runat="server" />
                    <asp:CompareValidator ID="CompareValidator18" runat="server" ControlToValidate="txtd2_estm_amt" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter an amount" /></td></tr>
            <tr><td>D3</td>
                <td><asp:DropDownList ID="ddld3_presentstatus" runat="server"><asp:ListItem>Good</asp:ListItem><asp:ListItem>Repair</asp:ListItem><asp:ListItem>Replace</asp:ListItem></asp:DropDownList>
                    <asp:TextBox ID="txtd3_presentstatus" runat="server" /></td>
                <td><asp:TextBox ID="txtd3_action_taken" runat="server" /></td>
                <td><asp:TextBox ID="txtd3_estm_amt" runat="server" />
                    <asp:CompareValidator ID="CompareValidator19" runat="server" ControlToValidate="txtd3_estm_amt" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter an amount" /></td></tr>
            <tr><td>D4</td>
                <td><asp:DropDownList ID="ddld4_presentstatus" runat="server"><asp:ListItem>Good</asp:ListItem><asp:ListItem>Repair</asp:ListItem><asp:ListItem>Replace</asp:ListItem></asp:DropDownList>
                    <asp:TextBox ID="txtd4_presentstatus" runat="server" /></td>
                <td><asp:TextBox ID="txtd4_action_taken" runat="server" /></td>
                <td><asp:TextBox ID="txtd4_estm_amt" runat="server" />
                    <asp:CompareValidator ID="CompareValidator20" runat="server" ControlToValidate="txtd4_estm_amt" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter an amount" /></td></tr>
            <tr><td>D5</td>
                <td><asp:DropDownList ID="ddld5_presentstatus" runat="server"><asp:ListItem>Good</asp:ListItem><asp:ListItem>Repair</asp:ListItem><asp:ListItem>Replace</asp:ListItem></asp:DropDownList>
                    <asp:TextBox ID="txtd5_presentstatus" runat="server" /></td>
                <td><asp:TextBox ID="txtd5_action_taken" runat="server" /></td>
                <td><asp:TextBox ID="txtd5_estm_amt" runat="server" />
                    <asp:CompareValidator ID="CompareValidator21" runat="server" ControlToValidate="txtd5_estm_amt" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter an amount" /></td></tr>
            <tr><td>A1</td>
                <td><asp:DropDownList ID="ddla1_presentstatus" runat="server"><asp:ListItem>Good</asp:ListItem><asp:ListItem>Repair</asp:ListItem><asp:ListItem>Replace</asp:ListItem></asp:DropDownList>
                    <asp:TextBox ID="txta1_presentstatus" runat="server" /></td>
                <td><asp:TextBox ID="txta1_action_taken" runat="server" /></td>
                <td><asp:TextBox ID="txta1_estm_amt" runat="server" />
                    <asp:CompareValidator ID="CompareValidator22" runat="server" ControlToValidate="txta1_estm_amt" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter an amount" /></td></tr>
            <tr><td>A2</td>
                <td><asp:DropDownList ID="ddla2_presentstatus" runat="server"><asp:ListItem>Good</asp:ListItem><asp:ListItem>Repair</asp:ListItem><asp:ListItem>Replace</asp:ListItem></asp:DropDownList>
                    <asp:TextBox ID="txta2_presentstatus" runat="server" /></td>
                <td><asp:TextBox ID="txta2_action_taken" runat="server" /></td>
                <td><asp:TextBox ID="txta2_estm_amt" runat="server" />
                    <asp:CompareValidator ID="CompareValidator23" runat="server" ControlToValidate="txta2_estm_amt" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter an amount" /></td></tr>
            <tr><td>A3</td>
                <td><asp:DropDownList ID="ddla3_presentstatus" runat="server"><asp:ListItem>Good</asp:ListItem><asp:ListItem>Repair</asp:ListItem><asp:ListItem>Replace</asp:ListItem></asp:DropDownList>
                    <asp:TextBox ID="txta3_presentstatus" runat="server" /></td>
                <td><asp:TextBox ID="txta3_action_taken" runat="server" /></td>
                <td><asp:TextBox ID="txta3_estm_amt" runat="server" />
                    <asp:CompareValidator ID="CompareValidator24" runat="server" ControlToValidate="txta3_estm_amt" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter an amount" /></td></tr>
            <tr><td>A4</td>
                <td><asp:DropDownList ID="ddla4_presentstatus" runat="server"><asp:ListItem>Good</asp:ListItem><asp:ListItem>Repair</asp:ListItem><asp:ListItem>Replace</asp:ListItem></asp:DropDownList>
                    <asp:TextBox ID="txta4_presentstatus" runat="server" /></td>
                <td><asp:TextBox ID="txta4_action_taken" runat="server" /></td>
                <td><asp:TextBox ID="txta4_estm_amt" runat="server" />
                    <asp:CompareValidator ID="CompareValidator25" runat="server" ControlToValidate="txta4_estm_amt" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter an amount" /></td></tr>
            <tr><td>A5</td>
                <td><asp:DropDownList ID="ddla5_presentstatus" runat="server"><asp:ListItem>Good</asp:ListItem><asp:ListItem>Repair</asp:ListItem><asp:ListItem>Replace</asp:ListItem></asp:DropDownList>
                    <asp:TextBox ID="txta5_presentstatus" runat="server" /></td>
                <td><asp:TextBox ID="txta5_action_taken" runat="server" /></td>
                <td><asp:TextBox ID="txta5_estm_amt" runat="server" />
                    <asp:CompareValidator ID="CompareValidator26" runat="server" ControlToValidate="txta5_estm_amt" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter an amount" /></td></tr>
            <tr><td>A6</td>
                <td><asp:DropDownList ID="ddla6_presentstatus" runat="server"><asp:ListItem>Good</asp:ListItem><asp:ListItem>Repair</asp:ListItem><asp:ListItem>Replace</asp:ListItem></asp:DropDownList>
                    <asp:TextBox ID="txta6_presentstatus" runat="server" /></td>
                <td><asp:TextBox ID="txta6_action_taken" runat="server" /></td>
                <td><asp:TextBox ID="txta6_estm_amt" runat="server" />
                    <asp:CompareValidator ID="CompareValidator27" runat="server" ControlToValidate="txta6_estm_amt" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter an amount" /></td></tr>
            <tr><td>A7</td>
                <td><asp:DropDownList ID="ddla7_presentstatus" runat="server"><asp:ListItem>Good</asp:ListItem><asp:ListItem>Repair</asp:ListItem><asp:ListItem>Replace</asp:ListItem></asp:DropDownList>
                    <asp:TextBox ID="txta7_presentstatus" runat="server" /></td>
                <td><asp:TextBox ID="txta7_action_taken" runat="server" /></td>
                <td><asp:TextBox ID="txta7_estm_amt" runat="server" />
                    <asp:CompareValidator ID="CompareValidator28" runat="server" ControlToValidate="txta7_estm_amt" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter an amount" /></td></tr>
            <tr><td>A8</td>
                <td><asp:DropDownList ID="ddla8_presentstatus" runat="server"><asp:ListItem>Good</asp:ListItem><asp:ListItem>Repair</asp:ListItem><asp:ListItem>Replace</asp:ListItem></asp:DropDownList>
                    <asp:TextBox ID="txta8_presentstatus" runat="server" /></td>
                <td><asp:TextBox ID="txta8_action_taken" runat="server" /></td>
                <td><asp:TextBox ID="txta8_estm_amt" runat="server" />
                    <asp:CompareValidator ID="CompareValidator29" runat="server" ControlToValidate="txta8_estm_amt" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter an amount" /></td></tr>
            <tr><td>A9</td>
                <td><asp:DropDownList ID="ddla9_presentstatus" runat="server"><asp:ListItem>Good</asp:ListItem><asp:ListItem>Repair</asp:ListItem><asp:ListItem>Replace</asp:ListItem></asp:DropDownList>
                    <asp:TextBox ID="txta9_presentstatus" runat="server" /></td>
                <td><asp:TextBox ID="txta9_action_taken" runat="server" /></td>
                <td><asp:TextBox ID="txta9_estm_amt" runat="server" />
                    <asp:CompareValidator ID="CompareValidator30" runat="server" ControlToValidate="txta9_estm_amt" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter an amount" /></td></tr>
            <tr><td>A10</td>
                <td><asp:DropDownList ID="ddla10_presentstatus" runat="server"><asp:ListItem>Good</asp:ListItem><asp:ListItem>Repair</asp:ListItem><asp:ListItem>Replace</asp:ListItem></asp:DropDownList>
                    <asp:TextBox ID="txta10_presentstatus" runat="server" /></td>
                <td><asp:TextBox ID="txta10_action_taken" runat="server" /></td>
                <td><asp:TextBox ID="txta10_estm_amt" runat="server" />
                    <asp:CompareValidator ID="CompareValidator31" runat="server" ControlToValidate="txta10_estm_amt" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter an amount" /></td></tr>
        </table>
        <p>Total estimated cost: <asp:TextBox ID="txtTotEstmCost" runat="server" />
            <asp:CompareValidator ID="CompareValidator44" runat="server" ControlToValidate="txtTotEstmCost" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" /></p>
        <p>Contingency: <asp:TextBox ID="txtContingCost" runat="server" />
            <asp:CompareValidator ID="CompareValidator43" runat="server" ControlToValidate="txtContingCost" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" /></p>
        <p>CGST: <asp:TextBox ID="txtcgstCost" runat="server" />
            <asp:CompareValidator ID="CompareValidator42" runat="server" ControlToValidate="txtcgstCost" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" /></p>
        <p>SGST: <asp:TextBox ID="txtsgstCost" runat="server" />
            <asp:CompareValidator ID="CompareValidator41" runat="server" ControlToValidate="txtsgstCost" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" /></p>
        <p>Labour cess: <asp:TextBox ID="txtlabourCost" runat="server" />
            <asp:CompareValidator ID="CompareValidator40" runat="server" ControlToValidate="txtlabourCost" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" /></p>
        <p>Grand total estimated cost: <asp:TextBox ID="txtGrndTotEstmCost" runat="server" />
            <asp:CompareValidator ID="CompareValidator39" runat="server" ControlToValidate="txtGrndTotEstmCost" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" /></p>
        <p>Document: <asp:FileUpload ID="FileUploadDocument" runat="server" /></p>
        <p><asp:Button ID="btnSave" runat="server" Text="Save" /></p>
    </form>
</body>
</html>
