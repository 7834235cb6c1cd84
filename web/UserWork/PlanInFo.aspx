<%@ Page Language="C#" AutoEventWireup="true" CodeFile="PlanInFo.aspx.cs" Inherits="UserWork_PlanInFo" %>
<html>
<head><title>计划</title></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td>主题</td><td><%= topic %></td></tr>
<tr><td>时间</td><td><%= AddTime %></td></tr>
<tr><td>内容</td><td><%= Contents %></td></tr>
<tr><td>进度</td><td><asp:DropDownList ID="DropDownList1" runat="server">
<asp:ListItem Value="0">0%</asp:ListItem><asp:ListItem Value="25">25%</asp:ListItem><asp:ListItem Value="50">50%</asp:ListItem>
<asp:ListItem Value="75">75%</asp:ListItem><asp:ListItem Value="100">100%</asp:ListItem>
</asp:DropDownList></td></tr>
<tr><td>进展说明</td><td><asp:TextBox ID="TextBox1" runat="server" TextMode="MultiLine" Rows="5" Columns="50" /></td></tr>
<tr><td></td><td><asp:Button ID="btnSubmit" runat="server" Text="提交" OnClick="btnSubmit_Click" /></td></tr>
</table>
</form>
</body>
</html>
