<%@ Page Language="C#" AutoEventWireup="true" CodeFile="ofibro.aspx.cs" Inherits="supplies_ofibro" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>办公设备借用申请</title></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td>设备</td><td><asp:DropDownList ID="lstOfi" runat="server" AutoPostBack="True" /></td></tr>
<tr><td>开始时间</td><td><asp:TextBox ID="txtStartTime" runat="server" /></td></tr>
<tr><td>结束时间</td><td><asp:TextBox ID="txtEndTime" runat="server" /></td></tr>
<tr><td>借用原因</td><td><asp:TextBox ID="txtReason" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td colspan="2"><asp:Button ID="btnSubmit" runat="server" Text="提交" OnClick="btnSubmit_Click" /></td></tr>
<tr><td colspan="2"><asp:Image ID="imgOfibro" runat="server" /></td></tr>
</table>
</form>
</body>
</html>
