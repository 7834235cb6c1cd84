<%@ Page Language="C#" AutoEventWireup="true" CodeFile="ofiunrectake.aspx.cs" Inherits="supplies_ofiunrectake" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>办公用品报废处理</title></head>
<body></body>
</html>
