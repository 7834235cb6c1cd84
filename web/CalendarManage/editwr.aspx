<%@ Page Language="C#" AutoEventWireup="true" CodeFile="editwr.aspx.cs" Inherits="CalendarManage_editwr" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>修改总结</title></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td>姓名</td><td><%= name %> <%= branch %></td></tr>
<tr><td>类型</td><td><%= reportYear %> <%= reportType %> <%= reportCircle %></td></tr>
<tr><td>标题</td><td><asp:TextBox ID="txtName" runat="server" /></td></tr>
<tr><td>总结</td><td><asp:TextBox ID="txtRecall" runat="server" TextMode="MultiLine" Rows="6" Columns="60" /></td></tr>
<tr><td>计划</td><td><asp:TextBox ID="txtPlan" runat="server" TextMode="MultiLine" Rows="6" Columns="60" /></td></tr>
<tr><td>备注</td><td><asp:TextBox ID="txtNote" runat="server" TextMode="MultiLine" Rows="3" Columns="60" /></td></tr>
<tr><td colspan="2"><asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" /></td></tr>
</table>
</form>
</body>
</html>
