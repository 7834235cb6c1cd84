<%@ Page Language="C#" AutoEventWireup="true" CodeFile="SendPost.aspx.cs" Inherits="UserWork_SendPost" ValidateRequest="false" %>
<html>
<head><title>写邮件</title></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td>收件人</td><td><input type="hidden" id="UserNames" runat="server" /><input type="text" id="txtOtherMan" runat="server" readonly="readonly" size="50" />
<asp:Button ID="Button1" runat="server" Text="选择" OnClick="Button1_Click" /></td></tr>
<tr><td>主题</td><td><input type="text" id="txTitle" runat="server" size="50" /></td></tr>
<tr><td>类型</td><td><asp:DropDownList ID="DropDownList1" runat="server">
<asp:ListItem>普通</asp:ListItem><asp:ListItem>重要</asp:ListItem><asp:ListItem>紧急</asp:ListItem>
</asp:DropDownList></td></tr>
<tr><td>正文</td><td><asp:TextBox ID="txContent" runat="server" TextMode="MultiLine" Rows="10" Columns="60" /></td></tr>
<tr><td>附件</td><td><asp:FileUpload ID="FileUpload1" runat="server" />
<input type="submit" id="bnUpload" runat="server" value="上传" onserverclick="bnUpload_ServerClick" /><br />
<asp:ListBox ID="lstAtt" runat="server" Rows="3" />
<asp:Button ID="btnAttDel" runat="server" Text="删除附件" OnClick="btnAttDel_Click" /></td></tr>
<tr><td></td><td><input type="submit" id="bnSend" runat="server" value="发送" onserverclick="bnSend_ServerClick" />
<input type="submit" id="bnSave" runat="server" value="存草稿" onserverclick="bnSave_ServerClick" /></td></tr>
</table>
</form>
</body>
</html>
