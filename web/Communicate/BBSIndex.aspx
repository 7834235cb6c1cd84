<%@ Page Language="C#" AutoEventWireup="true" CodeFile="BBSIndex.aspx.cs" Inherits="Communicate_bbs" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>论坛首页</title></head>
<body>
<form id="form1" runat="server">
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" ShowHeader="false" OnRowCreated="GridView1_RowCreated">
<Columns><asp:TemplateField><ItemTemplate>
<b><%# Eval("name") %></b>
<asp:GridView ID="GridView2" runat="server" AutoGenerateColumns="false" OnRowCreated="GridView2_RowCreated">
<Columns>
<asp:TemplateField HeaderText="版块"><ItemTemplate>
<asp:LinkButton ID="lblSec" runat="server" Text='<%# Eval("sename") %>' /><br /><%# Eval("depict") %>
</ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="topicCount" HeaderText="主题" />
<asp:BoundField DataField="clickCount" HeaderText="点击" />
<asp:TemplateField HeaderText="版主"><ItemTemplate><asp:Label ID="lblSecMst" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="最新主题"><ItemTemplate>
<asp:Label ID="lblTitle" runat="server" /> <asp:Label ID="lblAuthor" runat="server" /> <asp:Label ID="lblDate" runat="server" />
</ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
</ItemTemplate></asp:TemplateField></Columns>
</asp:GridView>
</form>
</body>
</html>
