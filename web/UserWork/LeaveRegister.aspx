<%@ Page Language="C#" AutoEventWireup="true" CodeFile="LeaveRegister.aspx.cs" Inherits="UserWork_LeaveRegister" %>
<html>
<head><title>请假登记</title></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td>开始时间</td><td><input type="text" id="txtStarttime" runat="server" /></td></tr>
<tr><td>结束时间</td><td><input type="text" id="txtEndtime" runat="server" /></td></tr>
<tr><td>事由</td><td><asp:TextBox ID="TextBox5" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td></td><td><input type="submit" id="bnSave" runat="server" value="登记" onserverclick="bnSave_ServerClick" /></td></tr>
</table>
</form>
</body>
</html>
