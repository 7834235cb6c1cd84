<%@ Page Language="C#" AutoEventWireup="true" Inherits="sysManage_NewsInfo" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head><title>新闻信息</title></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td>类型</td><td><asp:DropDownList ID="drpNewType" runat="server" /></td>
<td>标题</td><td><asp:TextBox ID="txtTitle" runat="server" /></td></tr>
<tr><td>从</td><td><asp:TextBox ID="TextBox1" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TextBox1" ErrorMessage="请输入开始日期" /></td>
<td>到</td><td><asp:TextBox ID="TextBox2" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="TextBox2" ErrorMessage="请输入结束日期" /></td></tr>
<tr><td colspan="4"><asp:Button ID="btnSel" runat="server" Text="查询" OnClick="btnSel_Click" />
<asp:Button ID="btnAdd" runat="server" Text="添加新闻" CausesValidation="false" OnClick="btnAdd_Click" />
共<asp:Label ID="lblCount" runat="server" />条</td></tr>
</table>
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundField DataField="NewsID" HeaderText="编号" />
<asp:HyperLinkField DataTextField="Title" DataNavigateUrlFields="NewsID" DataNavigateUrlFormatString="../New/RemarkInfo.aspx?id={0}" HeaderText="标题" />
<asp:TemplateField HeaderText="类型"><ItemTemplate><%# getType(Eval("TypeId").ToString()) %></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="Pubdate" HeaderText="发布时间" />
</Columns>
</asp:GridView>
<webdiyer:AspNetPager ID="AspNetPager1" runat="server" PageSize="10" OnPageChanged="AspNetPager1_PageChanged" />
</form>
</body>
</html>
