<%@ Page Language="C#" AutoEventWireup="true" Inherits="Info_AllInfo" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head><title>员工详细信息</title></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td>姓名</td><td><%: name %></td><td>性别</td><td><%: sex %></td></tr>
<tr><td>所属部门</td><td><%: Branch %></td><td>政治面貌</td><td><%: mm %></td></tr>
<tr><td>婚姻状况</td><td><%: marriage %></td><td>生日</td><td><%: birthday %></td></tr>
<tr><td>身高</td><td><%: height %></td><td>体重</td><td><%: weight %></td></tr>
<tr><td>证件类型</td><td><%: card %></td><td>证件号</td><td><%: cardnum %></td></tr>
<tr><td>办公电话</td><td><%: workPhone %></td><td>移动电话</td><td><%: movePhone %></td></tr>
<tr><td>家庭电话</td><td><%: homephone %></td><td>考勤卡号</td><td><%: xiaolingtong %></td></tr>
<tr><td>家庭地址</td><td><%: address %></td><td>邮编</td><td><%: post %></td></tr>
<tr><td>主页</td><td><%: url %></td><td>电子邮箱</td><td><%: Email %></td></tr>
<tr><td>QQ</td><td><%: qq %></td><td>MSN</td><td><%: msn %></td></tr>
</table>
<asp:Button ID="btnClearPwd" runat="server" Text="密码初始化" OnClick="btnClearPwd_Click" />
</form>
</body>
</html>
