<%@ Page Language="C#" AutoEventWireup="true" CodeFile="BBSSecList.aspx.cs" Inherits="Communicate_BBSSecMangr" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>版块管理</title></head>
<body>
<form id="form1" runat="server">
<asp:DropDownList ID="DropDownList1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownList1_SelectedIndexChanged" />
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" OnRowCreated="GridView1_RowCreated"
    OnRowEditing="GridView1_RowEditing" OnRowDeleting="GridView1_RowDeleting">
<Columns>
<asp:BoundField DataField="name" HeaderText="版块" />
<asp:BoundField DataField="depict" HeaderText="描述" />
<asp:CommandField ShowEditButton="true" EditText="编辑" />
<asp:TemplateField HeaderText="版主"><ItemTemplate>
<asp:Label ID="lblSecMst" runat="server" />
<asp:ImageButton ID="imbEditMst" runat="server" ImageUrl="Images/edit.gif" AlternateText="设置版主" />
</ItemTemplate></asp:TemplateField>
<asp:CommandField ShowDeleteButton="true" DeleteText="删除" />
</Columns>
</asp:GridView>
<asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="Images/add.gif" AlternateText="添加版块" OnClick="ImageButton1_Click" />
</form>
</body>
</html>
