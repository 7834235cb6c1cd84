<%@ Page Language="C#" AutoEventWireup="true" CodeFile="noticemanage.aspx.cs" Inherits="notice_noticemanage" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>通知管理</title></head>
<body>
<form id="form1" runat="server">
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="15"
    OnPageIndexChanging="GridView1_PageIndexChanging">
<Columns>
<asp:TemplateField HeaderText="标题"><ItemTemplate>
<asp:LinkButton ID="LinkButton1" runat="server" CommandName='<%# Eval("id") %>' OnCommand="LinkButton1_Command" Text='<%# Eval("title") %>' />
</ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="username" HeaderText="发布人" />
<asp:BoundField DataField="addtime" HeaderText="发布时间" />
<asp:TemplateField HeaderText="操作"><ItemTemplate>
<asp:Button ID="btnRead" runat="server" Text="阅读情况" CommandName='<%# Eval("id") %>' OnCommand="btnRead_Command" />
<asp:LinkButton ID="LinkButton2" runat="server" Text="删除" CommandName='<%# Eval("id") %>' OnCommand="LinkButton2_Command" />
</ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
</form>
</body>
</html>
