<%@ Page Language="C#" AutoEventWireup="true" CodeFile="newflow.aspx.cs" Inherits="Flow_newflow" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>新建流程</title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<table>
<tr><td>类型：</td><td><asp:DropDownList ID="lstType" runat="server" /></td></tr>
<tr><td>标题：</td><td><asp:TextBox ID="txtTitle" runat="server" /></td></tr>
<tr><td>紧急程度：</td><td><asp:DropDownList ID="lstUrgent" runat="server"><asp:ListItem Value="0">一般</asp:ListItem><asp:ListItem Value="1">紧急</asp:ListItem><asp:ListItem Value="2">需速办</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>起始时间：</td><td><asp:TextBox ID="txtStartTime" runat="server" /></td></tr>
<tr><td>终止时间：</td><td><asp:TextBox ID="txtEndTime" runat="server" /></td></tr>
<tr><td>内容：</td><td><asp:TextBox ID="txtContent" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td>附件：</td><td><asp:FileUpload ID="FileUpload1" runat="server" /></td></tr>
<tr><td>审批人：</td><td><asp:DropDownList ID="lstBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="lstBranch_SelectedIndexChanged" />
<asp:DropDownList ID="lstEmployee" runat="server" /></td></tr>
<tr><td colspan="2"><asp:Button ID="btnSubmit" runat="server" Text="提交" OnClick="btnSubmit_Click" /></td></tr>
</table>
</form>
</body>
</html>
