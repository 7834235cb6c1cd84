<%@ Page Language="C#" AutoEventWireup="true" CodeFile="oficater.aspx.cs" Inherits="supplies_oficater" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>办公用品类别</title></head>
<body></body>
</html>
