<%@ Page Language="C#" AutoEventWireup="true" CodeFile="HavingCalendar.aspx.cs" Inherits="CalendarManage_HavingCalendar" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>我的日程</title></head>
<body>
<form id="form1" runat="server">
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" DataKeyNames="CalendarID"
 OnRowDeleting="GridView1_RowDeleting2" OnRowEditing="GridView1_RowEditing1" OnRowDataBound="GridView1_RowDataBound2">
<Columns>
<asp:BoundField DataField="Motif" HeaderText="主题" />
<asp:BoundField DataField="Content" HeaderText="内容" />
<asp:BoundField DataField="AddTime" HeaderText="日期" />
<asp:CommandField ShowDeleteButton="true" />
<asp:CommandField ShowEditButton="true" />
</Columns>
</asp:GridView>
<asp:Label ID="Label1" runat="server" />
<asp:Button ID="Button1" runat="server" Text="添加" OnClick="Button1_Click1" />
</form>
</body>
</html>
