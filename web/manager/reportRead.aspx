<%@ Page Language="C#" AutoEventWireup="true" CodeFile="reportRead.aspx.cs" Inherits="manager_reportRead" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>员工总结</title></head>
<body>
<form id="form1" runat="server">
<asp:DropDownList ID="lstType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="lstType_SelectedIndexChanged">
<asp:ListItem Value="w">周报</asp:ListItem><asp:ListItem Value="m">月报</asp:ListItem><asp:ListItem Value="s">季报</asp:ListItem>
<asp:ListItem Value="h">半年报</asp:ListItem><asp:ListItem Value="y">年报</asp:ListItem>
</asp:DropDownList>
<asp:GridView ID="grdReport" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="15" OnPageIndexChanging="grdReport_PageIndexChanging">
<Columns>
<asp:BoundField DataField="name" HeaderText="姓名" />
<asp:BoundField DataField="branch" HeaderText="部门" />
<asp:BoundField DataField="reportName" HeaderText="标题" />
<asp:BoundField DataField="reportYear" HeaderText="年度" />
<asp:BoundField DataField="reportCircle" HeaderText="周期" />
<asp:TemplateField><ItemTemplate>
<asp:LinkButton ID="btnShow" runat="server" Text="查看" CommandArgument='<%# Eval("id") %>' OnCommand="btnShow_Command" />
</ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
</form>
</body>
</html>
