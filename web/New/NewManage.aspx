<%@ Page Language="C#" AutoEventWireup="true" Inherits="sysManage_NewManage" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head><title>新闻管理</title></head>
<body>
<form id="form1" runat="server">
<asp:CheckBox ID="chkAll" runat="server" Text="全选" AutoPostBack="true" OnCheckedChanged="chkAll_CheckedChanged" />
<asp:Button ID="btnDel" runat="server" Text="删除" OnClick="btnDel_Click" />
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" DataKeyNames="NewsID">
<Columns>
<asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkDo" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="number" HeaderText="序号" />
<asp:BoundField DataField="Title" HeaderText="标题" />
<asp:TemplateField HeaderText="类型"><ItemTemplate><%# getType(Eval("TypeId").ToString()) %></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="发布人"><ItemTemplate><%# getUser(Eval("userid").ToString()) %></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="Pubdate" HeaderText="发布时间" />
<asp:BoundField DataField="AllowRemark" HeaderText="可评论" />
<asp:TemplateField><ItemTemplate>
<asp:LinkButton ID="btnNewsEdit" runat="server" Text="编辑" CommandArgument='<%# Eval("NewsID") %>' OnCommand="btnNewsEdit_Command" />
</ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
<webdiyer:AspNetPager ID="AspNetPager1" runat="server" PageSize="10" OnPageChanged="AspNetPager1_PageChanged" />
</form>
</body>
</html>
