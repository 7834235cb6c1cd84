<%@ Page Language="C#" AutoEventWireup="true" CodeFile="NewNotepad.aspx.cs" Inherits="CalendarManage_NewNotepad" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>写日志</title></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td>标题</td><td><input id="txTitle" type="text" runat="server" /></td></tr>
<tr><td>日期</td><td><input id="txtTime" type="text" runat="server" /></td></tr>
<tr><td>内容</td><td><asp:TextBox ID="txContent" runat="server" TextMode="MultiLine" Rows="10" Columns="60" /></td></tr>
<tr><td>附件</td><td><asp:FileUpload ID="FileUpload1" runat="server" />
<input id="bnUpload" type="submit" value="上传" runat="server" onserverclick="bnUpload_ServerClick" /><br />
<asp:ListBox ID="lstAtt" runat="server" Rows="4" />
<asp:Button ID="btnDel" runat="server" Text="删除附件" OnClick="btnDel_Click" /></td></tr>
<tr><td colspan="2"><asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" /></td></tr>
</table>
</form>
</body>
</html>
