<%@ Page Language="C#" AutoEventWireup="true" CodeFile="ofibroCheck.aspx.cs" Inherits="supplies_ofibroCheck" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>我的借用</title></head>
<body>
<form id="form1" runat="server">
<asp:GridView ID="grdOfibro" runat="server" AutoGenerateColumns="False" AllowPaging="True"
 OnPageIndexChanging="grdOfibro_PageIndexChanging" OnRowDataBound="grdOfibro_RowDataBound">
<Columns>
<asp:TemplateField HeaderText="名称"><ItemTemplate><asp:Label ID="lblName" runat="server" Text='<%# Eval("ofiName") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="开始时间"><ItemTemplate><asp:Label ID="lblStarttime" runat="server" Text='<%# Eval("appStartTime") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="结束时间"><ItemTemplate><asp:Label ID="lblEndtime" runat="server" Text='<%# Eval("appEndTime") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="原因"><ItemTemplate><asp:Label ID="lblReason" runat="server" Text='<%# Eval("appReason") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="状态"><ItemTemplate><asp:Label ID="lblStatus" runat="server" Text='<%# Eval("agrState") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><ItemTemplate>
<asp:LinkButton ID="LinkButton1" runat="server" Text="删除" OnCommand="LinkButton1_Command" CommandArgument='<%# Eval("broid") %>' CommandName='<%# Eval("agrState") %>' />
</ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
</form>
</body>
</html>
