<%@ Page Language="C#" AutoEventWireup="true" CodeFile="ofiuse.aspx.cs" Inherits="supplies_ofiuse" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>办公用品领用申请</title></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td>用品类别</td><td><asp:DropDownList ID="lstOfiUseCate" runat="server" /></td></tr>
<tr><td>申请时间</td><td><input id="txtApplyTime" type="text" runat="server" /></td></tr>
<tr><td>用品要求</td><td><asp:TextBox ID="txtOfiUseNeed" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td>申请原因</td><td><asp:TextBox ID="txtApplyReason" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td colspan="2"><asp:Button ID="btnSubmit" runat="server" Text="提交" OnClick="btnSubmit_Click" /></td></tr>
</table>
</form>
</body>
</html>
