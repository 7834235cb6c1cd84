<%@ Page Language="C#" AutoEventWireup="true" Inherits="UserWork_Vindicate" %>
<html>
<head id="Head1" runat="server"><title>我的联系人</title></head>
<body>
<form id="form1" runat="server">
分组 <asp:DropDownList ID="DropDownList1" runat="server" /> 姓名 <input type="text" id="txName" runat="server" />
<asp:Button ID="Button1" runat="server" Text="查询" OnClick="Button1_Click" /> <asp:Label ID="Label1" runat="server" />
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" DataKeyNames="sid"
 OnRowDataBound="GridView1_RowDataBound" OnRowDeleting="GridView1_RowDeleting" OnRowEditing="GridView1_RowEditing" OnSelectedIndexChanging="GridView1_SelectedIndexChanging">
<Columns>
<asp:BoundField DataField="name" HeaderText="姓名" />
<asp:BoundField DataField="sex" HeaderText="性别" />
<asp:BoundField DataField="Consort" HeaderText="分组" />
<asp:BoundField DataField="Mobile" HeaderText="手机" />
<asp:BoundField DataField="Email" HeaderText="Email" />
<asp:CommandField ShowSelectButton="true" SelectText="查看" />
<asp:CommandField ShowEditButton="true" EditText="修改" />
<asp:CommandField ShowDeleteButton="true" />
</Columns>
</asp:GridView>
</form>
</body>
</html>
