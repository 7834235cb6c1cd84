<%@ Page Language="C#" AutoEventWireup="true" CodeFile="ofiunrecsta.aspx.cs" Inherits="supplies_ofiunrecsta" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>办公用品报废统计</title></head>
<body></body>
</html>
