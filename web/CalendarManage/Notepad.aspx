<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Notepad.aspx.cs" Inherits="CalendarManage_Notepad" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>我的日志</title></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td>从 <asp:TextBox ID="TextBox1" runat="server" /> 到 <asp:TextBox ID="TextBox2" runat="server" />
<input id="bnQuery" type="submit" value="查询" runat="server" onserverclick="bnQuery_ServerClick" /></td></tr>
<tr><td>
<asp:GridView ID="grdDiary" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="15" OnPageIndexChanging="grdDiary_PageIndexChanging">
<Columns>
<asp:BoundField DataField="title" HeaderText="标题" />
<asp:BoundField DataField="WhichDay" HeaderText="日期" DataFormatString="{0:d}" />
<asp:BoundField DataField="AddTime" HeaderText="写于" />
<asp:TemplateField><ItemTemplate>
<asp:LinkButton ID="LinkButton1" runat="server" Text="查看" CommandArgument='<%# Eval("id") %>' OnCommand="LinkButton1_Command" />
<asp:LinkButton ID="LinkButton2" runat="server" Text="删除" CommandArgument='<%# Eval("id") %>' OnCommand="LinkButton2_Command" OnClientClick="return confirm('确认删除吗?')" />
</ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
</td></tr>
</table>
</form>
</body>
</html>
