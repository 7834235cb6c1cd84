<%@ Page Language="C#" AutoEventWireup="true" CodeFile="sysMenu.aspx.cs" Inherits="sysManage_sysMenu" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>系统管理</title></head>
<body style="background:#eef3fa">
<form id="form1" runat="server">
<asp:TreeView ID="TreeView1" runat="server" ShowLines="true" Target="main">
<Nodes>
<asp:TreeNode Text="系统管理" SelectAction="None">
  <asp:TreeNode Text="修改密码" NavigateUrl="~/sysManage/UpdatePwd.aspx" />
  <asp:TreeNode Text="系统参数" NavigateUrl="~/sysManage/sysTitleChange.aspx" />
  <asp:TreeNode Text="登录日志" NavigateUrl="~/sysManage/LoginLog.aspx" />
  <asp:TreeNode Text="在线人员" NavigateUrl="~/sysManage/checkonline.aspx" />
  <asp:TreeNode Text="数据库升级" NavigateUrl="~/sysManage/dbversion.aspx" />
  <asp:TreeNode Text="操作日志" NavigateUrl="~/sysManage/OperationLog.aspx" />
  <asp:TreeNode Text="版本信息" NavigateUrl="~/sysManage/SysVersion.aspx" />
</asp:TreeNode>
<asp:TreeNode Text="权限管理" SelectAction="None">
  <asp:TreeNode Text="角色管理" NavigateUrl="~/power/role.aspx" />
  <asp:TreeNode Text="用户授权" NavigateUrl="~/power/assign.aspx" />
</asp:TreeNode>
<asp:TreeNode Text="网络办公" SelectAction="None">
  <asp:TreeNode Text="公告" SelectAction="None">
    <asp:TreeNode Text="发布公告" NavigateUrl="~/note/addnote.aspx" />
    <asp:TreeNode Text="公告管理" NavigateUrl="~/notice/noticemanage.aspx" />
  </asp:TreeNode>
  <asp:TreeNode Text="新闻" SelectAction="None">
    <asp:TreeNode Text="发布新闻" NavigateUrl="~/New/News.aspx" />
    <asp:TreeNode Text="新闻管理" NavigateUrl="~/New/NewManage.aspx" />
    <asp:TreeNode Text="新闻查询" NavigateUrl="~/sysManage/NewsInfo.aspx" />
  </asp:TreeNode>
  <asp:TreeNode Text="部门管理" SelectAction="None" />
  <asp:TreeNode Text="员工管理" SelectAction="None">
    <asp:TreeNode Text="员工信息" NavigateUrl="~/Info/RestBranch.aspx" />
    <asp:TreeNode Text="添加员工" NavigateUrl="~/Info/AddRest.aspx" />
    <asp:TreeNode Text="导入员工" NavigateUrl="~/Info/importRest.aspx" />
  </asp:TreeNode>
  <asp:TreeNode Text="查询发布" SelectAction="None">
    <asp:TreeNode Text="工资发布" NavigateUrl="~/query/upsalary.aspx" />
    <asp:TreeNode Text="其他发布" NavigateUrl="~/query/upothers.aspx" />
  </asp:TreeNode>
  <asp:TreeNode Text="考勤管理" NavigateUrl="~/Info/attendence.aspx" />
  <asp:TreeNode Text="流程监控" NavigateUrl="~/Flow/moflow.aspx" />
  <asp:TreeNode Text="意见箱管理" SelectAction="None" />
</asp:TreeNode>
<asp:TreeNode Text="文档管理" SelectAction="None" />
<asp:TreeNode Text="论坛管理" SelectAction="None">
  <asp:TreeNode Text="分类管理" NavigateUrl="~/Communicate/BBSCatList.aspx" />
  <asp:TreeNode Text="版块管理" NavigateUrl="~/Communicate/BBSSecList.aspx" />
</asp:TreeNode>
<asp:TreeNode Text="车辆管理" SelectAction="None">
  <asp:TreeNode Text="车辆信息" NavigateUrl="~/car/manage.aspx" />
  <asp:TreeNode Text="用车审批" NavigateUrl="~/car/grant.aspx" />
</asp:TreeNode>
<asp:TreeNode Text="会议室管理" SelectAction="None">
  <asp:TreeNode Text="会议室信息" NavigateUrl="~/meetingRoom/manage.aspx" />
  <asp:TreeNode Text="会议室审批" NavigateUrl="~/meetingRoom/grant.aspx" />
</asp:TreeNode>
<asp:TreeNode Text="办公用品" SelectAction="None">
  <asp:TreeNode Text="借用发放" NavigateUrl="~/supplies/ofibrotake.aspx" />
  <asp:TreeNode Text="借用物品" NavigateUrl="~/supplies/ofibroList.aspx" />
  <asp:TreeNode Text="领用发放" NavigateUrl="~/supplies/ofiusetake.aspx" />
  <asp:TreeNode Text="领用物品" NavigateUrl="~/supplies/ofiusesta.aspx" />
  <asp:TreeNode Text="领用审批" NavigateUrl="~/supplies/ofiuseagr.aspx" />
  <asp:TreeNode Text="借用审批" NavigateUrl="~/supplies/ofibroagr.aspx" />
</asp:TreeNode>
</Nodes>
</asp:TreeView>
</form>
</body>
</html>
