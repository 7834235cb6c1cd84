<%@ Page Language="C#" AutoEventWireup="true" Inherits="ASP.kq_kqcard" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head><title>考勤卡</title></head>
<body>
<form id="form1" runat="server">
</form>
</body>
</html>
