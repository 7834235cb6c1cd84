<%@ Page Language="C#" AutoEventWireup="true" CodeFile="checkonline.aspx.cs" Inherits="sysManage_checkonline" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>在线人员</title></head>
<body>
<form id="form1" runat="server">
<asp:Label ID="Label1" runat="server" /><br />
<asp:ListBox ID="lstOnline" runat="server" Rows="15" /><br />
<asp:Button ID="btnFresh" runat="server" Text="刷新" OnClick="btnFresh_Click" />
</form>
</body>
</html>
