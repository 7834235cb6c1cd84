<%@ Page Language="C#" AutoEventWireup="true" CodeFile="InfoView.aspx.cs" Inherits="UserWork_InfoView" %>
<html>
<head><title>联系人</title></head>
<body>
<asp:Repeater ID="Repeater1" runat="server"><ItemTemplate>
<table>
<tr><td>姓名</td><td><%# Eval("name") %></td><td>性别</td><td><%# Eval("sex") %></td></tr>
<tr><td>婚否</td><td><%# Eval("marry") %></td><td>生日</td><td><%# Eval("Birthday") %></td></tr>
<tr><td>分组</td><td><%# Eval("Consort") %></td><td>国家</td><td><%# Eval("Country") %></td></tr>
<tr><td>省份</td><td><%# Eval("Province") %></td><td>城市</td><td><%# Eval("City") %></td></tr>
<tr><td>单位</td><td><%# Eval("OrgName") %></td><td>单位地址</td><td><%# Eval("OrgAddress") %></td></tr>
<tr><td>单位邮编</td><td><%# Eval("OrgPost") %></td><td>单位电话</td><td><%# Eval("OrgTel") %></td></tr>
<tr><td>传真</td><td><%# Eval("OrgFax") %></td><td>部门</td><td><%# Eval("Department") %></td></tr>
<tr><td>职务</td><td><%# Eval("Duty") %></td><td>主页</td><td><%# Eval("Url") %></td></tr>
<tr><td>Email</td><td><%# Eval("Email") %></td><td>家庭地址</td><td><%# Eval("HomeAddress") %></td></tr>
<tr><td>家庭邮编</td><td><%# Eval("HomePost") %></td><td>家庭电话</td><td><%# Eval("HomeTel") %></td></tr>
<tr><td>手机</td><td><%# Eval("Mobile") %></td><td>QQ</td><td><%# Eval("QQ") %></td></tr>
<tr><td>MSN</td><td><%# Eval("Msn") %></td><td>简介</td><td><%# Eval("Intro") %></td></tr>
</table>
</ItemTemplate></asp:Repeater>
</body>
</html>
