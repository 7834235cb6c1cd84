<%@ Page Language="C#" AutoEventWireup="true" Inherits="Communicate_left" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head><title>论坛</title></head>
<body>
<form id="form1" runat="server">
<asp:TreeView ID="TreeView2" runat="server" ShowLines="true" Target="main">
<Nodes>
<asp:TreeNode Text="论坛" SelectAction="None">
  <asp:TreeNode Text="论坛首页" NavigateUrl="~/Communicate/BBSIndex.aspx" />
  <asp:TreeNode Text="类别管理" NavigateUrl="~/Communicate/BBSCatList.aspx" />
  <asp:TreeNode Text="版块管理" NavigateUrl="~/Communicate/BBSSecList.aspx" />
</asp:TreeNode>
</Nodes>
</asp:TreeView>
</form>
</body>
</html>
