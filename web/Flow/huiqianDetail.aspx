<%@ Page Language="C#" AutoEventWireup="true" CodeFile="huiqianDetail.aspx.cs" Inherits="Flow_huiqianDetail" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>会签</title></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td>标题：</td><td><a href="flowdetails.aspx?flowid=<%= flowid %>"><%= title %></a></td></tr>
<tr><td>发起人：</td><td><%= name %></td></tr>
<tr><td>内容：</td><td><%= content %></td></tr>
<tr><td>会签标题：</td><td><asp:TextBox ID="txtHqTitle" runat="server" /></td></tr>
<tr><td>会签意见：</td><td><asp:TextBox ID="txtHqContent" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td colspan="2"><asp:Button ID="btnSave" runat="server" Text="会签" OnClick="btnSave_Click" /></td></tr>
</table>
</form>
</body>
</html>
