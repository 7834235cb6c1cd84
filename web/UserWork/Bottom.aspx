<%@ Page Language="C#" AutoEventWireup="true" Inherits="UserWork_Bottom" %>
<html>
<head><title>收件箱</title></head>
<body>
<form id="form1" runat="server">
从 <input type="text" id="txtSdate" runat="server" /> 到 <input type="text" id="txtEdate" runat="server" />
<asp:Button ID="btnQuery" runat="server" Text="查询" OnClick="btnQuery_Click" />
<asp:GridView ID="grdMail" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="15" OnPageIndexChanging="grdMail_PageIndexChanging">
<Columns>
<asp:BoundField DataField="name" HeaderText="发件人" />
<asp:TemplateField HeaderText="主题"><ItemTemplate><asp:LinkButton ID="LinkButton1" runat="server" Text='<%# Eval("title") %>' CommandArgument='<%# Eval("sid") %>' OnCommand="LinkButton1_Command" /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="type" HeaderText="类型" />
<asp:BoundField DataField="pubdate" HeaderText="时间" />
<asp:BoundField DataField="status" HeaderText="状态" />
<asp:TemplateField><ItemTemplate><asp:LinkButton ID="LinkButton2" runat="server" Text="删除" CommandArgument='<%# Eval("sid") %>' OnCommand="LinkButton2_Command" OnClientClick="return confirm('确认要删除吗?')" /></ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
</form>
</body>
</html>
