<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CHART.aspx.cs" Inherits="sybevan.CHART" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Tendered quantity by ULB</title>
</head>
<body>
    <form id="form1" runat="server">
        <h3>Legacy waste: tendered quantity (MT) by ULB</h3>
        <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:DataConnString %>" ProviderName="MySql.Data.MySqlClient"
            SelectCommand="select ulb_name, sum(estm_qnty_tobe_processed) as tendered from scaleup_plan_legacywst_master group by ulb_name order by ulb_name" />
        <asp:Chart ID="Chart1" runat="server" DataSourceID="SqlDataSource1">
            <Series>
                <asp:Series Name="Tendered" XValueMember="ulb_name" YValueMembers="tendered" />
            </Series>
            <ChartAreas>
                <asp:ChartArea Name="ChartArea1" />
            </ChartAreas>
        </asp:Chart>
    </form>
</body>
</html>
