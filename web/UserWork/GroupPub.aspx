<%@ Page Language="C#" AutoEventWireup="true" CodeFile="GroupPub.aspx.cs" Inherits="UserWork_GroupPub" %>
<html>
<head><title>新建分组</title></head>
<body>
<form id="form1" runat="server">
分组名称 <input type="text" id="txName" runat="server" />
<input type="submit" id="bnSave" runat="server" value="保存" onserverclick="bnSave_ServerClick" />
</form>
</body>
</html>
