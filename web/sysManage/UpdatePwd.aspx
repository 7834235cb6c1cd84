<%@ Page Language="C#" AutoEventWireup="true" CodeFile="UpdatePwd.aspx.cs" Inherits="sysManage_UpdatePwd" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>修改密码</title></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td>原密码：</td><td><asp:TextBox ID="txtOldPwd" runat="server" TextMode="Password" /></td></tr>
<tr><td>新密码：</td><td><asp:TextBox ID="txtNewPwd" runat="server" TextMode="Password" /></td></tr>
<tr><td>确认密码：</td><td><asp:TextBox ID="txtAffirm" runat="server" TextMode="Password" />
<asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="txtAffirm" ControlToCompare="txtNewPwd" ErrorMessage="两次输入的密码不一致" /></td></tr>
<tr><td colspan="2"><asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" />
<asp:Button ID="Button2" runat="server" Text="重置" OnClick="Button2_Click" CausesValidation="false" /></td></tr>
</table>
</form>
</body>
</html>
