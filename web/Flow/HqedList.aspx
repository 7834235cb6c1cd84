<%@ Page Language="C#" AutoEventWireup="true" CodeFile="HqedList.aspx.cs" Inherits="Flow_HqedList" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>已会签</title></head>
<body>
<form id="form1" runat="server">
<asp:GridView ID="grdHqedList" runat="server" AutoGenerateColumns="false" AllowPaging="true" OnPageIndexChanging="GridView1_PageIndexChanging">
<Columns>
<asp:TemplateField HeaderText="标题"><ItemTemplate>
<asp:LinkButton ID="LinkButton1" runat="server" Text='<%# Eval("Title") %>' CommandName='<%# Eval("FlowID") %>' OnCommand="LinkButton1_Command" />
</ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="name" HeaderText="发起人" />
<asp:BoundField DataField="PubDate" HeaderText="发起时间" />
</Columns>
</asp:GridView>
</form>
</body>
</html>
