<%@ Page Language="C#" AutoEventWireup="true" CodeFile="ofidetail.aspx.cs" Inherits="supplies_ofidetail" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>办公用品明细</title></head>
<body></body>
</html>
