<%@ Page Language="C#" AutoEventWireup="true" CodeFile="ofiunrecagr.aspx.cs" Inherits="supplies_ofiunrecagr" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>办公用品报废审批</title></head>
<body></body>
</html>
