<%@ Page Language="C#" AutoEventWireup="true" CodeFile="manage.aspx.cs" Inherits="car_manage" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>车辆管理</title></head>
<body>
<form id="form1" runat="server">
<asp:GridView ID="grdCar" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundField DataField="id" HeaderText="编号" />
<asp:BoundField DataField="carname" HeaderText="车辆名称" />
<asp:BoundField DataField="carcard" HeaderText="车牌号" />
<asp:BoundField DataField="cartype" HeaderText="车型" />
<asp:TemplateField><ItemTemplate><asp:LinkButton ID="LinkButton1" runat="server" Text="删除" OnCommand="LinkButton1_Command1" CommandArgument='<%# Eval("id") %>' /></ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
<table>
<tr><td>车辆名称：</td><td><asp:TextBox ID="txtCarName" runat="server" /></td></tr>
<tr><td>车牌号：</td><td><asp:TextBox ID="txtCarCard" runat="server" /></td></tr>
<tr><td>车型：</td><td><asp:TextBox ID="txtCarType" runat="server" /></td></tr>
<tr><td colspan="2"><asp:Button ID="btnSubmit" runat="server" Text="增加" OnClick="btnSubmit_Click" /></td></tr>
</table>
</form>
</body>
</html>
