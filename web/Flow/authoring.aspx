<%@ Page Language="C#" AutoEventWireup="true" CodeFile="authoring.aspx.cs" Inherits="Flow_authoring" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>待办流程</title></head>
<body>
<form id="form1" runat="server">
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:HyperLinkField DataTextField="FlowTitle" DataNavigateUrlFields="FlowID" DataNavigateUrlFormatString="flowauthor.aspx?flowid={0}" HeaderText="标题" />
<asp:TemplateField HeaderText="状态"><ItemTemplate><%# Eval("status").ToString().Trim() == "2" ? "被驳回" : "待审批" %></ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
</form>
</body>
</html>
