<%@ Page Language="C#" AutoEventWireup="true" CodeFile="NewUserInfo.aspx.cs" Inherits="UserWork_NewUserInfo" %>
<html>
<head><title>个人信息</title></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td>部门</td><td><asp:DropDownList ID="Branch" runat="server" /></td></tr>
<tr><td>性别</td><td><asp:DropDownList ID="sex" runat="server"><asp:ListItem>男</asp:ListItem><asp:ListItem>女</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>婚否</td><td><asp:DropDownList ID="Marry" runat="server"><asp:ListItem>未婚</asp:ListItem><asp:ListItem>已婚</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>证件类型</td><td><asp:DropDownList ID="cardtype" runat="server"><asp:ListItem>身份证</asp:ListItem><asp:ListItem>护照</asp:ListItem><asp:ListItem>军官证</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>姓名</td><td><asp:TextBox ID="name" runat="server" /></td></tr>
<tr><td>生日</td><td><asp:TextBox ID="Birthday" runat="server" /></td></tr>
<tr><td>身高</td><td><asp:TextBox ID="Stature" runat="server" /></td></tr>
<tr><td>体重</td><td><asp:TextBox ID="Avoirdupois" runat="server" /></td></tr>
<tr><td>证件号码</td><td><asp:TextBox ID="cardid" runat="server" /></td></tr>
<tr><td>特长</td><td><asp:TextBox ID="Speciality" runat="server" /></td></tr>
<tr><td>办公电话</td><td><asp:TextBox ID="workPhone" runat="server" /></td></tr>
<tr><td>手机</td><td><asp:TextBox ID="movePhone" runat="server" /></td></tr>
<tr><td>家庭电话</td><td><asp:TextBox ID="HomePhone" runat="server" /></td></tr>
<tr><td>小灵通</td><td><asp:TextBox ID="xiaolingtong" runat="server" /></td></tr>
<tr><td>家庭地址</td><td><asp:TextBox ID="Homeaddress" runat="server" /></td></tr>
<tr><td>邮编</td><td><asp:TextBox ID="Post" runat="server" /></td></tr>
<tr><td>主页</td><td><asp:TextBox ID="url" runat="server" /></td></tr>
<tr><td>Email</td><td><asp:TextBox ID="Email" runat="server" /></td></tr>
<tr><td>QQ</td><td><asp:TextBox ID="qq" runat="server" /></td></tr>
<tr><td>MSN</td><td><asp:TextBox ID="msn" runat="server" /></td></tr>
<tr><td></td><td><asp:Button ID="Button3" runat="server" Text="保存" OnClick="Button3_Click" /></td></tr>
</table>
</form>
</body>
</html>
