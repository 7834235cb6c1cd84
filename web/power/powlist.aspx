<%@ Page Language="C#" AutoEventWireup="true" CodeFile="powlist.aspx.cs" Inherits="power_powlist" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>角色权限</title></head>
<body>
<form id="form1" runat="server">
<asp:Label ID="lblRoleName" runat="server" />
<table>
<tr><td><asp:CheckBox ID="chkNoticeAdd" runat="server" Text="发布公告" /></td><td><asp:CheckBox ID="chkNoticeDel" runat="server" Text="删除公告" /></td><td><asp:CheckBox ID="chkNewsAdd" runat="server" Text="发布新闻" /></td></tr>
<tr><td><asp:CheckBox ID="chkNewsDel" runat="server" Text="删除新闻" /></td><td><asp:CheckBox ID="chkDeptmanage" runat="server" Text="部门管理" /></td><td><asp:CheckBox ID="chkEmployee" runat="server" Text="员工管理" /></td></tr>
<tr><td><asp:CheckBox ID="chkQuery" runat="server" Text="查询管理" /></td><td><asp:CheckBox ID="chkAttendence" runat="server" Text="考勤管理" /></td><td><asp:CheckBox ID="chkSuggest" runat="server" Text="意见箱" /></td></tr>
<tr><td><asp:CheckBox ID="chkCar" runat="server" Text="车辆管理" /></td><td><asp:CheckBox ID="chkMeetingroom" runat="server" Text="会议室管理" /></td><td><asp:CheckBox ID="chkManager" runat="server" Text="经理管理" /></td></tr>
<tr><td><asp:CheckBox ID="chkLogin" runat="server" Text="登录日志" /></td><td><asp:CheckBox ID="chkSalary" runat="server" Text="工资管理" /></td><td><asp:CheckBox ID="chkFile" runat="server" Text="文件管理" /></td></tr>
<tr><td><asp:CheckBox ID="chkPower" runat="server" Text="权限管理" /></td><td><asp:CheckBox ID="chkBBS" runat="server" Text="论坛管理" /></td><td><asp:CheckBox ID="chkOnline" runat="server" Text="在线用户" /></td></tr>
<tr><td><asp:CheckBox ID="chkMoflow" runat="server" Text="流程管理" /></td><td><asp:CheckBox ID="chkBroAgr" runat="server" Text="借用审批" /></td><td><asp:CheckBox ID="chkUseAgr" runat="server" Text="领用审批" /></td></tr>
<tr><td><asp:CheckBox ID="chkUnrecAgr" runat="server" Text="非常规审批" /></td><td><asp:CheckBox ID="chkBroTake" runat="server" Text="借用发放" /></td><td><asp:CheckBox ID="chkUseTake" runat="server" Text="领用发放" /></td></tr>
<tr><td><asp:CheckBox ID="chkUnrecTake" runat="server" Text="非常规发放" /></td><td><asp:CheckBox ID="chkNoteReply" runat="server" Text="留言回复" /></td><td><asp:CheckBox ID="chkNoteCheck" runat="server" Text="留言审核" /></td></tr>
</table>
<asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
<asp:Button ID="btnBack" runat="server" Text="返回" OnClick="btnBack_Click" />
</form>
</body>
</html>
