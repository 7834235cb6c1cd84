<%@ Page Language="C#" AutoEventWireup="true" CodeFile="ofiuseagr.aspx.cs" Inherits="supplies_ofiuseagr" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>办公用品领用审批</title></head>
<body>
<form id="form1" runat="server">
<asp:GridView ID="grdOfiUseAgr" runat="server" AutoGenerateColumns="False" AllowPaging="True"
 OnPageIndexChanging="grdOfiUseAgr_PageIndexChanging" OnRowDataBound="grdOfiUseAgr_RowDataBound">
<Columns>
<asp:BoundField DataField="name" HeaderText="申请人" />
<asp:BoundField DataField="applyBranch" HeaderText="部门" />
<asp:BoundField DataField="cateName" HeaderText="类别" />
<asp:BoundField DataField="applyNeed" HeaderText="用品要求" />
<asp:BoundField DataField="applyReason" HeaderText="申请原因" />
<asp:BoundField DataField="applyTime" HeaderText="申请时间" />
<asp:BoundField DataField="applyNow" HeaderText="提交时间" />
<asp:BoundField DataField="agrState" HeaderText="审批状态" />
<asp:TemplateField><ItemTemplate>
<asp:LinkButton ID="LinkButton1" runat="server" Text="同意" OnCommand="LinkButton1_Command" CommandArgument='<%# Eval("useid") %>' />
<asp:LinkButton ID="LinkButton2" runat="server" Text="驳回" OnCommand="LinkButton2_Command" CommandArgument='<%# Eval("useid") %>' />
</ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
</form>
</body>
</html>
