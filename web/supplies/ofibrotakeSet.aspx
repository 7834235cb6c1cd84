<%@ Page Language="C#" AutoEventWireup="true" CodeFile="ofibrotakeSet.aspx.cs" Inherits="supplies_ofibrotakeSet" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>办公设备借用发放</title></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td>申请部门</td><td><asp:Label ID="lblAppBranch" runat="server" /></td></tr>
<tr><td>申请人</td><td><asp:Label ID="lblAppName" runat="server" /></td></tr>
<tr><td>设备</td><td><asp:Label ID="lblOfibroName" runat="server" /></td></tr>
<tr><td>型号</td><td><asp:Label ID="lblOfibroModel" runat="server" /></td></tr>
<tr><td>借用原因</td><td><asp:Label ID="lblAppReason" runat="server" /></td></tr>
<tr><td>申请时间</td><td><asp:Label ID="lblAppTime" runat="server" /></td></tr>
<tr><td>开始时间</td><td><asp:Label ID="lblAppStartTime" runat="server" /></td></tr>
<tr><td>结束时间</td><td><asp:Label ID="lblAppEndTime" runat="server" /></td></tr>
<tr><td>审批状态</td><td><asp:Label ID="lblAgrState" runat="server" /></td></tr>
<tr><td>审批人</td><td><asp:Label ID="lblAgrName" runat="server" /></td></tr>
<tr><td>审批时间</td><td><asp:Label ID="lblAgrTime" runat="server" /></td></tr>
<tr><td>发放状态</td><td><asp:Label ID="lblTakeState" runat="server" /></td></tr>
<tr><td>发放人</td><td><asp:Label ID="lblTakeName" runat="server" /></td></tr>
<tr><td>归还时间</td><td><asp:Label ID="lblReturnDate" runat="server" /></td></tr>
</table>
<asp:Panel ID="returnZone" runat="server" Visible="False">实际归还时间 <asp:TextBox ID="txtActualEndTime" runat="server" /></asp:Panel>
<asp:Button ID="btnTake" runat="server" Text="发放" OnClick="btnTake_Click" />
<asp:Button ID="btnStop" runat="server" Text="不予发放" OnClick="btnStop_Click" />
<asp:Button ID="btnHold" runat="server" Text="无设备" OnClick="btnHold_Click" />
<asp:Button ID="btnReturn" runat="server" Text="归还" Visible="False" OnClick="btnReturn_Click" />
<asp:Button ID="btnBack" runat="server" Text="返回" OnClick="btnBack_Click" />
</form>
</body>
</html>
