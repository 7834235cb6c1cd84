<%@ Page Language="C#" AutoEventWireup="true" CodeFile="ofibroagr.aspx.cs" Inherits="supplies_ofibroagr" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>办公设备借用审批</title></head>
<body>
<form id="form1" runat="server">
<asp:GridView ID="grdOfiBroAgr" runat="server" AutoGenerateColumns="False" AllowPaging="True"
 OnPageIndexChanging="grdOfiBroAgr_PageIndexChanging">
<Columns>
<asp:BoundField DataField="name" HeaderText="申请人" />
<asp:BoundField DataField="Branch" HeaderText="部门" />
<asp:BoundField DataField="ofiName" HeaderText="设备" />
<asp:BoundField DataField="appStartTime" HeaderText="开始时间" />
<asp:BoundField DataField="appEndTime" HeaderText="结束时间" />
<asp:BoundField DataField="appReason" HeaderText="借用原因" />
<asp:BoundField DataField="agrState" HeaderText="审批状态" />
<asp:TemplateField><ItemTemplate>
<asp:LinkButton ID="LinkBtnDo" runat="server" Text="同意" OnCommand="LinkBtnDo_Command" CommandArgument='<%# Eval("broid") %>' />
<asp:LinkButton ID="LinkBtnDoNot" runat="server" Text="驳回" OnCommand="LinkBtnDoNot_Command" CommandArgument='<%# Eval("broid") %>' />
</ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
</form>
</body>
</html>
