<%@ Page Language="C#" AutoEventWireup="true" CodeFile="myflow.aspx.cs" Inherits="Flow_myflow" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>我的流程</title></head>
<body>
<form id="form1" runat="server">
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" AllowPaging="true" OnPageIndexChanging="GridView1_PageIndexChanging" OnRowDataBound="GridView1_RowDataBound">
<Columns>
<asp:BoundField DataField="Title" HeaderText="标题" />
<asp:BoundField DataField="PubDate" HeaderText="发起时间" />
<asp:BoundField DataField="IsUrgent" HeaderText="紧急程度" />
<asp:BoundField DataField="isend" HeaderText="状态" />
<asp:TemplateField><ItemTemplate>
<asp:LinkButton ID="LinkButton1" runat="server" Text="查看" CommandName='<%# Eval("FlowID") %>' OnCommand="LinkButton1_Command" />
<asp:LinkButton ID="LinkButton2" runat="server" Text="删除" CommandName='<%# Eval("FlowID") %>' OnCommand="LinkButton2_Command" OnClientClick="return confirm('确定删除吗？');" />
</ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
</form>
</body>
</html>
