<%@ Page Language="C#" AutoEventWireup="true" CodeFile="moflowdetails.aspx.cs" Inherits="Flow_moflowdetails" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>流程监控</title></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td>标题：</td><td><%= title %></td></tr>
<tr><td>类型：</td><td><%= TypeDesc %></td></tr>
<tr><td>发起人：</td><td><%= name %></td></tr>
<tr><td>发起时间：</td><td><%= time %></td></tr>
<tr><td>紧急程度：</td><td><%= isUrgent %></td></tr>
<tr><td>时限：</td><td><%= timeLimit %></td></tr>
<tr><td>内容：</td><td><%= content %></td></tr>
<tr><td>附件：</td><td><%= att %></td></tr>
<tr><td>审批历史：</td><td><%= authorInfo %></td></tr>
<tr><td>重新指派：</td><td><asp:DropDownList ID="lstBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="lstBranch_SelectedIndexChanged" />
<asp:DropDownList ID="lstEmployee" runat="server" />
<asp:Button ID="btnReset" runat="server" Text="指派" OnClick="btnReset_Click" /></td></tr>
</table>
</form>
</body>
</html>
