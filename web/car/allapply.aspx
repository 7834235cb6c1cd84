<%@ Page Language="C#" AutoEventWireup="true" CodeFile="allapply.aspx.cs" Inherits="car_allapply" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>我的用车申请</title></head>
<body>
<form id="form1" runat="server">
<asp:GridView ID="grdCar" runat="server" AutoGenerateColumns="false" AllowPaging="true" OnRowDataBound="grdCar_RowDataBound" OnPageIndexChanging="grdCar_PageIndexChanging">
<Columns>
<asp:TemplateField HeaderText="车辆"><ItemTemplate><asp:Label ID="lblName" runat="server" Text='<%# Eval("carname") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="开始时间"><ItemTemplate><asp:Label ID="lblStarttime" runat="server" Text='<%# Eval("starttime") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="结束时间"><ItemTemplate><asp:Label ID="lblEndtime" runat="server" Text='<%# Eval("endtime") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="事由"><ItemTemplate><asp:Label ID="lblReason" runat="server" Text='<%# Eval("reason") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="状态"><ItemTemplate><asp:Label ID="lblStatus" runat="server" Text='<%# Eval("status") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><ItemTemplate><asp:LinkButton ID="LinkButton1" runat="server" Text="删除" OnCommand="LinkButton1_Command" CommandArgument='<%# Eval("id") %>' CommandName='<%# Eval("status") %>' /></ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
</form>
</body>
</html>
