<%@ Page Language="C#" AutoEventWireup="true" CodeFile="BBSCatList.aspx.cs" Inherits="Communicate_BBSCatMangr" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>类别管理</title></head>
<body>
<form id="form1" runat="server">
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" OnRowCreated="GridView1_RowCreated"
    OnRowEditing="GridView1_RowEditing" OnRowDeleting="GridView1_RowDeleting">
<Columns>
<asp:BoundField DataField="name" HeaderText="类别" />
<asp:BoundField DataField="depict" HeaderText="描述" />
<asp:CommandField ShowEditButton="true" EditText="编辑" />
<asp:CommandField ShowDeleteButton="true" DeleteText="删除" />
</Columns>
</asp:GridView>
<asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="Images/add.gif" AlternateText="添加类别" OnClick="ImageButton1_Click" />
</form>
</body>
</html>
