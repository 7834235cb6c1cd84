<%@ Page Language="C#" AutoEventWireup="true" CodeFile="FlowMnu.aspx.cs" Inherits="Flow_FlowMnu" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>工作流程</title></head>
<body style="background:#eef3fa">
<form id="form1" runat="server">
<asp:TreeView ID="TreeView1" runat="server" ShowLines="true" Target="main">
<Nodes>
<asp:TreeNode Text="工作流程" SelectAction="None">
  <asp:TreeNode Text="新建流程" NavigateUrl="~/Flow/newflow.aspx" />
  <asp:TreeNode Text="我的流程" NavigateUrl="~/Flow/myflow.aspx" />
  <asp:TreeNode Text="待办流程" NavigateUrl="~/Flow/authoring.aspx" />
  <asp:TreeNode Text="已办流程" NavigateUrl="~/Flow/authored.aspx" />
  <asp:TreeNode Text="待会签" NavigateUrl="~/Flow/FlowHqList.aspx" />
  <asp:TreeNode Text="已会签" NavigateUrl="~/Flow/HqedList.aspx" />
  <asp:TreeNode Text="流程监控" NavigateUrl="~/Flow/moflow.aspx" />
</asp:TreeNode>
</Nodes>
</asp:TreeView>
</form>
</body>
</html>
