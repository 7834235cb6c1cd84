<%@ Page Language="C#" AutoEventWireup="true" CodeFile="InfoPub.aspx.cs" Inherits="UserWork_InfoPub" %>
<html>
<head><title>联系人</title></head>
<body>
<form id="form1" runat="server">
<asp:Label ID="Label1" runat="server" Text="新增联系人" />
<table>
<tr><td>分组</td><td><asp:DropDownList ID="Consort" runat="server" /></td></tr>
<tr><td>性别</td><td><asp:DropDownList ID="Sex" runat="server"><asp:ListItem>男</asp:ListItem><asp:ListItem>女</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>婚否</td><td><asp:DropDownList ID="Marry" runat="server"><asp:ListItem>未婚</asp:ListItem><asp:ListItem>已婚</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>姓名</td><td><asp:TextBox ID="Name" runat="server" /></td></tr>
<tr><td>生日</td><td><asp:TextBox ID="Birthday" runat="server" /></td></tr>
<tr><td>国家</td><td><asp:TextBox ID="Country" runat="server" /></td></tr>
<tr><td>省份</td><td><asp:TextBox ID="Province" runat="server" /></td></tr>
<tr><td>城市</td><td><asp:TextBox ID="City" runat="server" /></td></tr>
<tr><td>单位</td><td><asp:TextBox ID="OrgName" runat="server" /></td></tr>
<tr><td>单位地址</td><td><asp:TextBox ID="OrgAddress" runat="server" /></td></tr>
<tr><td>单位邮编</td><td><asp:TextBox ID="OrgPost" runat="server" /></td></tr>
<tr><td>单位电话</td><td><asp:TextBox ID="OrgTel" runat="server" /></td></tr>
<tr><td>传真</td><td><asp:TextBox ID="OrgFax" runat="server" /></td></tr>
<tr><td>部门</td><td><asp:TextBox ID="Department" runat="server" /></td></tr>
<tr><td>职务</td><td><asp:TextBox ID="Duty" runat="server" /></td></tr>
<tr><td>主页</td><td><asp:TextBox ID="Url" runat="server" /></td></tr>
<tr><td>Email</td><td><asp:TextBox ID="Email" runat="server" /></td></tr>
<tr><td>家庭地址</td><td><asp:TextBox ID="HomeAddress" runat="server" /></td></tr>
<tr><td>家庭邮编</td><td><asp:TextBox ID="HomePost" runat="server" /></td></tr>
<tr><td>家庭电话</td><td><asp:TextBox ID="HomeTel" runat="server" /></td></tr>
<tr><td>手机</td><td><asp:TextBox ID="Mobile" runat="server" /></td></tr>
<tr><td>QQ</td><td><asp:TextBox ID="QQ" runat="server" /></td></tr>
<tr><td>MSN</td><td><asp:TextBox ID="Msn" runat="server" /></td></tr>
<tr><td>简介</td><td><asp:TextBox ID="Intro" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td></td><td><input type="submit" id="Submit1" runat="server" value="添加" onserverclick="Submit1_ServerClick" />
<asp:Button ID="Button1" runat="server" Text="修改" Visible="false" OnClick="Button1_Click" />
<asp:Button ID="Button2" runat="server" Text="返回" OnClick="Button2_Click" /></td></tr>
</table>
</form>
</body>
</html>
