<%@ Page Language="C#" AutoEventWireup="true" CodeFile="role.aspx.cs" Inherits="power_role" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>角色管理</title></head>
<body>
<form id="form1" runat="server">
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundField DataField="id" HeaderText="编号" />
<asp:BoundField DataField="role" HeaderText="角色" />
<asp:BoundField DataField="noticeadd" HeaderText="发公告" />
<asp:BoundField DataField="noticedel" HeaderText="删公告" />
<asp:BoundField DataField="newsadd" HeaderText="发新闻" />
<asp:BoundField DataField="newsdel" HeaderText="删新闻" />
<asp:BoundField DataField="employee" HeaderText="员工" />
<asp:BoundField DataField="deptManage" HeaderText="部门" />
<asp:BoundField DataField="suggest" HeaderText="意见" />
<asp:BoundField DataField="query" HeaderText="查询" />
<asp:BoundField DataField="attendence" HeaderText="考勤" />
<asp:BoundField DataField="car" HeaderText="车辆" />
<asp:BoundField DataField="meetingroom" HeaderText="会议室" />
<asp:BoundField DataField="manager" HeaderText="经理" />
<asp:BoundField DataField="login" HeaderText="登录" />
<asp:BoundField DataField="salary" HeaderText="工资" />
<asp:BoundField DataField="filemanage" HeaderText="文件" />
<asp:BoundField DataField="power" HeaderText="权限" />
<asp:BoundField DataField="bbs" HeaderText="论坛" />
<asp:BoundField DataField="online" HeaderText="在线" />
<asp:BoundField DataField="moflow" HeaderText="流程" />
<asp:TemplateField><ItemTemplate>
<asp:LinkButton ID="LinkButton1" runat="server" Text="权限" OnCommand="LinkButton1_Command" CommandName='<%# Eval("role") %>' CommandArgument='<%# Eval("id") %>' />
<asp:LinkButton ID="btnScope" runat="server" Text="范围" OnCommand="btnScope_Command" CommandName='<%# Eval("role") %>' CommandArgument='<%# Eval("id") %>' />
<asp:LinkButton ID="LinkButton3" runat="server" Text="改名" OnCommand="LinkButton3_Command" CommandName='<%# Eval("role") %>' CommandArgument='<%# Eval("id") %>' />
<asp:LinkButton ID="LinkButton2" runat="server" Text="删除" OnCommand="LinkButton2_Command" CommandName='<%# Eval("role") %>' CommandArgument='<%# Eval("id") %>' />
</ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
角色名称：<asp:TextBox ID="txtPowerName" runat="server" />
<asp:Button ID="btnAdd" runat="server" Text="增加" OnClick="btnAdd_Click" />
</form>
</body>
</html>
