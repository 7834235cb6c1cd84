<%@ Page Language="C#" AutoEventWireup="true" CodeFile="ofibrotake.aspx.cs" Inherits="supplies_ofibrotake" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>办公设备借用发放</title></head>
<body>
<form id="form1" runat="server">
<asp:GridView ID="grdOfiBroTake" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundField DataField="name" HeaderText="申请人" />
<asp:BoundField DataField="branch" HeaderText="部门" />
<asp:BoundField DataField="ofiName" HeaderText="设备" />
<asp:BoundField DataField="appStartTime" HeaderText="开始时间" />
<asp:BoundField DataField="appEndTime" HeaderText="结束时间" />
<asp:HyperLinkField Text="处理" DataNavigateUrlFields="broid" DataNavigateUrlFormatString="ofibrotakeSet.aspx?broid={0}" />
</Columns>
</asp:GridView>
</form>
</body>
</html>
