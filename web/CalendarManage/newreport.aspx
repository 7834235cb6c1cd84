<%@ Page Language="C#" AutoEventWireup="true" CodeFile="newreport.aspx.cs" Inherits="CalendarManage_newreport" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>写总结</title></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td>标题</td><td><asp:TextBox ID="txtName" runat="server" /></td></tr>
<tr><td>类型</td><td><asp:DropDownList ID="lstYear" runat="server"><asp:ListItem>2025</asp:ListItem><asp:ListItem Selected="true">2026</asp:ListItem><asp:ListItem>2027</asp:ListItem></asp:DropDownList>
<asp:DropDownList ID="lstType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="lstType_SelectedIndexChanged">
<asp:ListItem Value="w">周报</asp:ListItem><asp:ListItem Value="m">月报</asp:ListItem><asp:ListItem Value="s">季报</asp:ListItem>
<asp:ListItem Value="h">半年报</asp:ListItem><asp:ListItem Value="y">年报</asp:ListItem>
</asp:DropDownList>
<asp:DropDownList ID="lstCircle" runat="server" /></td></tr>
<tr><td>总结</td><td><asp:TextBox ID="txtRecall" runat="server" TextMode="MultiLine" Rows="6" Columns="60" /></td></tr>
<tr><td>计划</td><td><asp:TextBox ID="txtPlan" runat="server" TextMode="MultiLine" Rows="6" Columns="60" /></td></tr>
<tr><td>备注</td><td><asp:TextBox ID="txtNote" runat="server" TextMode="MultiLine" Rows="3" Columns="60" /></td></tr>
<tr><td colspan="2"><asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" /></td></tr>
</table>
</form>
</body>
</html>
