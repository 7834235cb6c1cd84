<%@ Page Language="C#" AutoEventWireup="true" CodeFile="AddRest.aspx.cs" Inherits="Info_AddRest" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>员工信息</title></head>
<body>
<form id="form1" runat="server">
<asp:Label ID="Label2" runat="server" />
<asp:Panel ID="MyPanel" runat="server">用户名 <asp:TextBox ID="username" runat="server" /></asp:Panel>
<table>
<tr><td>姓名</td><td><asp:TextBox ID="name" runat="server" /></td></tr>
<tr><td>性别</td><td><asp:DropDownList ID="sex" runat="server"><asp:ListItem Value="男">男</asp:ListItem><asp:ListItem Value="女">女</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>婚姻状况</td><td><asp:DropDownList ID="Marry" runat="server"><asp:ListItem Value="未婚">未婚</asp:ListItem><asp:ListItem Value="已婚">已婚</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>所属部门</td><td><asp:DropDownList ID="Branch" runat="server" /></td></tr>
<tr><td>生日</td><td><asp:TextBox ID="Birthday" runat="server" /></td></tr>
<tr><td>身高</td><td><asp:TextBox ID="Stature" runat="server" /></td></tr>
<tr><td>体重</td><td><asp:TextBox ID="Avoirdupois" runat="server" /></td></tr>
<tr><td>证件类型</td><td><asp:DropDownList ID="cardtype" runat="server"><asp:ListItem Value="身份证">身份证</asp:ListItem><asp:ListItem Value="护照">护照</asp:ListItem><asp:ListItem Value="军官证">军官证</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>证件号</td><td><asp:TextBox ID="cardid" runat="server" /></td></tr>
<tr><td>政治面貌</td><td><asp:TextBox ID="Speciality" runat="server" /></td></tr>
<tr><td>办公电话</td><td><asp:TextBox ID="workPhone" runat="server" /></td></tr>
<tr><td>移动电话</td><td><asp:TextBox ID="movePhone" runat="server" /></td></tr>
<tr><td>家庭电话</td><td><asp:TextBox ID="HomePhone" runat="server" /></td></tr>
<tr><td>考勤卡号</td><td><asp:TextBox ID="xiaolingtong" runat="server" /></td></tr>
<tr><td>家庭地址</td><td><asp:TextBox ID="Homeaddress" runat="server" /></td></tr>
<tr><td>邮编</td><td><asp:TextBox ID="Post" runat="server" /></td></tr>
<tr><td>主页</td><td><asp:TextBox ID="url" runat="server" /></td></tr>
<tr><td>电子邮箱</td><td><asp:TextBox ID="Email" runat="server" /></td></tr>
<tr><td>QQ</td><td><asp:TextBox ID="qq" runat="server" /></td></tr>
<tr><td>MSN</td><td><asp:TextBox ID="msn" runat="server" /></td></tr>
<tr><td>允许本人修改</td><td><asp:DropDownList ID="lstIfEdit" runat="server"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:DropDownList></td></tr>
</table>
<asp:Panel ID="MyPanel2" runat="server">照片 <asp:FileUpload ID="FileUpload1" runat="server" /><asp:Button ID="button2" runat="server" Text="上传" OnClick="button2_Click" /><asp:Label ID="Label1" runat="server" /></asp:Panel>
<asp:Button ID="Button1" runat="server" Text="添加" OnClick="Button1_Click" />
<asp:Button ID="Button3" runat="server" Text="修改" OnClick="Button3_Click" />
<asp:Button ID="Button4" runat="server" Text="取消" OnClick="Button4_Click" />
</form>
</body>
</html>
