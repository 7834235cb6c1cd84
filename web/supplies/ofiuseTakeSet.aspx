<%@ Page Language="C#" AutoEventWireup="true" CodeFile="ofiuseTakeSet.aspx.cs" Inherits="supplies_ofiuseTakeSet" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>办公用品领用发放</title></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td>申请部门</td><td><asp:Label ID="lblAppBranch" runat="server" /></td></tr>
<tr><td>申请人</td><td><asp:Label ID="lblAppName" runat="server" /></td></tr>
<tr><td>用品类别</td><td><asp:Label ID="lblAppOifType" runat="server" /></td></tr>
<tr><td>用品要求</td><td><asp:Label ID="lblAppNeed" runat="server" /></td></tr>
<tr><td>申请原因</td><td><asp:Label ID="lblAppReason" runat="server" /></td></tr>
<tr><td>申请时间</td><td><asp:Label ID="lblAppTime" runat="server" /></td></tr>
<tr><td>提交时间</td><td><asp:Label ID="lblAppNow" runat="server" /></td></tr>
<tr><td>审批状态</td><td><asp:Label ID="lblAgrState" runat="server" /></td></tr>
<tr><td>审批人</td><td><asp:Label ID="lblAgrName" runat="server" /></td></tr>
<tr><td>审批时间</td><td><asp:Label ID="lblAgrTime" runat="server" /></td></tr>
<tr><td>发放状态</td><td><asp:Label ID="lblTakeState" runat="server" /></td></tr>
<tr><td>归还时间</td><td><asp:Label ID="lblReturnDate" runat="server" /></td></tr>
<tr><td>归还说明</td><td><asp:Label ID="lblReturnReason" runat="server" /></td></tr>
<tr><td>发放物品</td><td><asp:DropDownList ID="lstOfi" runat="server" /></td></tr>
</table>
<asp:Panel ID="fafang" runat="server">发放人 <asp:Label ID="lblTakeName" runat="server" /> 发放物品 <asp:Label ID="lblTakeOfiName" runat="server" /></asp:Panel>
<asp:Panel ID="returnZone" runat="server" Visible="False">归还时间 <asp:TextBox ID="txtReturnTime" runat="server" />
归还说明 <asp:TextBox ID="txtReturnReason" runat="server" /></asp:Panel>
<asp:Button ID="btnTake" runat="server" Text="发放" OnClick="btnTake_Click" />
<asp:Button ID="btnStop" runat="server" Text="不予发放" OnClick="btnStop_Click" />
<asp:Button ID="btnHold" runat="server" Text="暂缓发放" OnClick="btnHold_Click" />
<asp:Button ID="btnReturn" runat="server" Text="归还" Visible="False" OnClick="btnReturn_Click" />
<asp:Button ID="btnBack" runat="server" Text="返回" OnClick="btnBack_Click" />
</form>
</body>
</html>
