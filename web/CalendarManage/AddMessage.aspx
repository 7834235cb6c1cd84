<%@ Page Language="C#" AutoEventWireup="true" CodeFile="AddMessage.aspx.cs" Inherits="CalendarManage_See" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>日程</title></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td>主题</td><td><input id="txName" type="text" runat="server" /></td></tr>
<tr><td>日期</td><td><asp:TextBox ID="TextBox2" runat="server" /></td></tr>
<tr><td>内容</td><td><textarea id="txDes" runat="server" rows="6" cols="50"></textarea></td></tr>
<tr><td colspan="2"><input id="bnSave" type="submit" value="保存" runat="server" onserverclick="bnSave_ServerClick" />
<a href="HavingCalendar.aspx">返回</a></td></tr>
</table>
</form>
</body>
</html>
