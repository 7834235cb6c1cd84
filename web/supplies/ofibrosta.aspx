<%@ Page Language="C#" AutoEventWireup="true" CodeFile="ofibrosta.aspx.cs" Inherits="supplies_ofibrosta" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>办公设备借用统计</title></head>
<body></body>
</html>
