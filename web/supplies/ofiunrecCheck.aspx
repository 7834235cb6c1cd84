<%@ Page Language="C#" AutoEventWireup="true" CodeFile="ofiunrecCheck.aspx.cs" Inherits="supplies_ofiunrecCheck" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>我的报废申请</title></head>
<body></body>
</html>
