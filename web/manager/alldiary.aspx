<%@ Page Language="C#" AutoEventWireup="true" CodeFile="alldiary.aspx.cs" Inherits="manager_alldiary" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>员工日志</title></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td>从 <asp:TextBox ID="TextBox1" runat="server" /> 到 <asp:TextBox ID="TextBox2" runat="server" />
<asp:Button ID="btnSel" runat="server" Text="查询" OnClick="btnSel_Click" /></td></tr>
<tr><td>
<asp:GridView ID="grdDiary" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="15" OnPageIndexChanging="grdDiary_PageIndexChanging">
<Columns>
<asp:BoundField DataField="name" HeaderText="姓名" />
<asp:BoundField DataField="title" HeaderText="标题" />
<asp:BoundField DataField="whichday" HeaderText="日期" DataFormatString="{0:d}" />
<asp:BoundField DataField="Addtime" HeaderText="写于" />
<asp:TemplateField><ItemTemplate>
<asp:LinkButton ID="LinkButton1" runat="server" Text="批复" CommandArgument='<%# Eval("id") %>' OnCommand="LinkButton1_Command" />
</ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
</td></tr>
<tr><td><asp:Label ID="Label1" runat="server" Text="未写日志：" Visible="false" />
<asp:ListBox ID="lstDairyDidnot" runat="server" Rows="6" Visible="false" /></td></tr>
</table>
</form>
</body>
</html>
