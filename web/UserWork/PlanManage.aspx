<%@ Page Language="C#" AutoEventWireup="true" CodeFile="PlanManage.aspx.cs" Inherits="UserWork_PlanManage" %>
<html>
<head><title>我的计划</title></head>
<body>
<form id="form1" runat="server">
从 <asp:TextBox ID="TextBox1" runat="server" /> 到 <asp:TextBox ID="TextBox2" runat="server" />
<input type="submit" id="bnQuery" runat="server" value="查询" onserverclick="bnQuery_ServerClick" />
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" DataKeyNames="PlanId"
 OnSelectedIndexChanging="GridView1_SelectedIndexChanging" OnRowEditing="GridView1_RowEditing" OnRowDeleting="GridView1_RowDeleting" OnRowDataBound="GridView1_RowDataBound">
<Columns>
<asp:BoundField DataField="topic" HeaderText="主题" />
<asp:BoundField DataField="AddTime" HeaderText="时间" />
<asp:BoundField DataField="progress" HeaderText="进度" />
<asp:CommandField ShowSelectButton="true" SelectText="查看" ShowEditButton="true" EditText="修改" />
<asp:CommandField ShowDeleteButton="true" />
</Columns>
</asp:GridView>
</form>
</body>
</html>
