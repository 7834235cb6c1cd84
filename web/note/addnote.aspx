<%@ Page Language="C#" AutoEventWireup="true" CodeFile="addnote.aspx.cs" Inherits="note_addnote" ValidateRequest="false" %>
<%@ Register Assembly="DotNetTextBox" Namespace="DotNetTextBox" TagPrefix="DNTB" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>发布通知</title></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td>标题</td><td><asp:TextBox ID="txtTitle" runat="server" Width="400px" /></td></tr>
<tr><td>内容</td><td><DNTB:WebEditor ID="WebEditor1" runat="server" /></td></tr>
<tr><td>附件</td><td><asp:FileUpload ID="FileUpload1" runat="server" />
<asp:Button ID="btnUpLoad" runat="server" Text="上传" OnClick="btnUpLoad_Click" /></td></tr>
<tr><td></td><td><asp:ListBox ID="lstAtt" runat="server" Width="300px" />
<asp:Button ID="btnDel" runat="server" Text="删除附件" OnClick="btnDel_Click" /></td></tr>
<tr><td></td><td><asp:Button ID="btnSubmit" runat="server" Text="发布" OnClick="btnSubmit_Click" /></td></tr>
</table>
</form>
</body>
</html>
