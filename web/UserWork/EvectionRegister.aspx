<%@ Page Language="C#" AutoEventWireup="true" Inherits="UserWork_EvectionRegister" %>
<html>
<head><title>出差登记</title></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td>地点</td><td><input type="text" id="txArea" runat="server" /></td></tr>
<tr><td>开始时间</td><td><input type="text" id="txtStarttime" runat="server" /></td></tr>
<tr><td>结束时间</td><td><input type="text" id="txtEndtime" runat="server" /></td></tr>
<tr><td>事由</td><td><textarea id="txContent" runat="server"></textarea></td></tr>
<tr><td></td><td><input type="submit" id="bnSave" runat="server" value="登记" onserverclick="bnSave_ServerClick" /></td></tr>
</table>
</form>
</body>
</html>
