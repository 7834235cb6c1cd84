<%@ Page Language="C#" AutoEventWireup="true" CodeFile="allplan.aspx.cs" Inherits="manager_allplan" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>员工计划</title></head>
<body>
<form id="form1" runat="server">
<asp:DropDownList ID="DropDownList1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownList1_SelectedIndexChanged" />
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundField DataField="name" HeaderText="姓名" />
<asp:BoundField DataField="topic" HeaderText="主题" />
<asp:BoundField DataField="AddTime" HeaderText="时间" />
<asp:BoundField DataField="progress" HeaderText="进度" />
<asp:TemplateField><ItemTemplate>
<asp:LinkButton ID="LinkButton1" runat="server" Text="查看" CommandName='<%# Eval("planid") %>' OnCommand="LinkButton1_Command" />
</ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
</form>
</body>
</html>
