<%@ Page Language="C#" AutoEventWireup="true" CodeFile="ofiusetake.aspx.cs" Inherits="supplies_ofiusetake" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>办公用品领用发放</title></head>
<body>
<form id="form1" runat="server">
<asp:GridView ID="grdOfiUseTake" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundField DataField="name" HeaderText="申请人" />
<asp:BoundField DataField="applyBranch" HeaderText="部门" />
<asp:BoundField DataField="cateName" HeaderText="类别" />
<asp:BoundField DataField="applyNeed" HeaderText="用品要求" />
<asp:BoundField DataField="applyTime" HeaderText="申请时间" />
<asp:HyperLinkField Text="处理" DataNavigateUrlFields="useid" DataNavigateUrlFormatString="ofiuseTakeSet.aspx?useid={0}" />
</Columns>
</asp:GridView>
</form>
</body>
</html>
