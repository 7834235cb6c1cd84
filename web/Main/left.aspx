<%@ Page Language="C#" AutoEventWireup="true" CodeFile="left.aspx.cs" Inherits="Left" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>个人办公</title></head>
<body style="background:#eef3fa">
<form id="form1" runat="server">
<asp:TreeView ID="TreeView1" runat="server" ShowLines="true" Target="main">
<Nodes>
<asp:TreeNode Text="个人办公" Expanded="true">
  <asp:TreeNode Text="邮件" Expanded="false">
    <asp:TreeNode Text="写邮件" NavigateUrl="~/UserWork/SendPost.aspx" />
    <asp:TreeNode Text="收件箱" NavigateUrl="~/UserWork/Bottom.aspx" />
    <asp:TreeNode Text="发件箱" NavigateUrl="~/UserWork/MailListF.aspx" />
    <asp:TreeNode Text="草稿箱" NavigateUrl="~/UserWork/MailListC.aspx" />
  </asp:TreeNode>
  <asp:TreeNode Text="通讯录" Expanded="false">
    <asp:TreeNode Text="我的联系人" NavigateUrl="~/UserWork/Vindicate.aspx" />
    <asp:TreeNode Text="新增联系人" NavigateUrl="~/UserWork/InfoPub.aspx" />
    <asp:TreeNode Text="联系人分组" NavigateUrl="~/UserWork/MyGrouping.aspx" />
    <asp:TreeNode Text="内部通讯录" NavigateUrl="~/UserWork/Address.aspx" />
  </asp:TreeNode>
  <asp:TreeNode Text="工作日志" Expanded="false">
    <asp:TreeNode Text="我的日志" NavigateUrl="~/CalendarManage/Notepad.aspx" />
    <asp:TreeNode Text="写日志" NavigateUrl="~/CalendarManage/NewNotepad.aspx" />
    <asp:TreeNode Text="我的日程" NavigateUrl="~/CalendarManage/HavingCalendar.aspx" />
    <asp:TreeNode Text="我的联系人" NavigateUrl="~/CalendarManage/MyMessage.aspx" />
  </asp:TreeNode>
  <asp:TreeNode Text="工作总结" Expanded="false">
    <asp:TreeNode Text="我的总结" NavigateUrl="~/CalendarManage/workreport.aspx" />
    <asp:TreeNode Text="写总结" NavigateUrl="~/CalendarManage/newreport.aspx" />
  </asp:TreeNode>
  <asp:TreeNode Text="个人计划" Expanded="false">
    <asp:TreeNode Text="我的计划" NavigateUrl="~/UserWork/PlanManage.aspx" />
    <asp:TreeNode Text="制定计划" NavigateUrl="~/UserWork/MyPlan.aspx" />
  </asp:TreeNode>
  <asp:TreeNode Text="考勤" Expanded="false">
    <asp:TreeNode Text="上下班登记" NavigateUrl="~/UserWork/Check.aspx" />
    <asp:TreeNode Text="请假登记" NavigateUrl="~/UserWork/LeaveRegister.aspx" />
    <asp:TreeNode Text="出差登记" NavigateUrl="~/UserWork/EvectionRegister.aspx" />
    <asp:TreeNode Text="外出登记" NavigateUrl="~/UserWork/OutgoRegister.aspx" />
    <asp:TreeNode Text="考勤卡" NavigateUrl="~/kq/kqcard.aspx" />
  </asp:TreeNode>
  <asp:TreeNode Text="经理管理" Expanded="false">
    <asp:TreeNode Text="员工日志" NavigateUrl="~/manager/alldiary.aspx" />
    <asp:TreeNode Text="员工计划" NavigateUrl="~/manager/allplan.aspx" />
    <asp:TreeNode Text="员工总结" NavigateUrl="~/manager/reportRead.aspx" />
    <asp:TreeNode Text="员工考勤" NavigateUrl="~/manager/attendance.aspx" />
    <asp:TreeNode Text="员工信息" NavigateUrl="~/manager/employee.aspx" />
    <asp:TreeNode Text="考勤设置" NavigateUrl="~/manager/checkset.aspx" />
    <asp:TreeNode Text="考勤时间" NavigateUrl="~/manager/checktimeset.aspx" />
  </asp:TreeNode>
  <asp:TreeNode Text="个人设置" Expanded="false">
    <asp:TreeNode Text="个人信息" NavigateUrl="~/UserWork/NewUserInfo.aspx" />
    <asp:TreeNode Text="修改密码" NavigateUrl="~/UserWork/NewPassword.aspx" />
  </asp:TreeNode>
</asp:TreeNode>
<asp:TreeNode Text="公共信息" Expanded="false">
  <asp:TreeNode Text="首页" NavigateUrl="~/Main/main.aspx" />
  <asp:TreeNode Text="公告通知" NavigateUrl="~/notice/allnotice.aspx" />
  <asp:TreeNode Text="新闻" NavigateUrl="~/UserWork/News.aspx" />
</asp:TreeNode>
<asp:TreeNode Text="车辆" Expanded="false">
  <asp:TreeNode Text="用车申请" NavigateUrl="~/car/apply.aspx" />
  <asp:TreeNode Text="我的申请" NavigateUrl="~/car/allapply.aspx" />
</asp:TreeNode>
<asp:TreeNode Text="会议室" Expanded="false">
  <asp:TreeNode Text="会议室申请" NavigateUrl="~/meetingRoom/apply.aspx" />
  <asp:TreeNode Text="我的申请" NavigateUrl="~/meetingRoom/allapply.aspx" />
</asp:TreeNode>
<asp:TreeNode Text="办公用品" Expanded="false">
  <asp:TreeNode Text="领用申请" NavigateUrl="~/supplies/ofiuse.aspx" />
  <asp:TreeNode Text="借用申请" NavigateUrl="~/supplies/ofibro.aspx" />
  <asp:TreeNode Text="我的借用" NavigateUrl="~/supplies/ofibroCheck.aspx" />
</asp:TreeNode>
<asp:TreeNode Text="查询" Expanded="false">
  <asp:TreeNode Text="工资查询" NavigateUrl="~/query/salary.aspx" />
  <asp:TreeNode Text="其他查询" NavigateUrl="~/query/others.aspx" />
</asp:TreeNode>
<asp:TreeNode Text="意见箱" NavigateUrl="~/project.aspx" />
</Nodes>
</asp:TreeView>
</form>
</body>
</html>
