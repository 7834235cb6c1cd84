<%@ Page Language="C#" AutoEventWireup="true" CodeFile="grant.aspx.cs" Inherits="car_grant" EnableEventValidation="false" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>用车审批</title></head>
<body>
<form id="form1" runat="server">
<asp:DropDownList ID="listStatus" runat="server" AutoPostBack="true" OnSelectedIndexChanged="listStatus_SelectedIndexChanged">
<asp:ListItem Value="0','1','2">全部</asp:ListItem>
<asp:ListItem Value="0">未审批</asp:ListItem>
<asp:ListItem Value="1">已批准</asp:ListItem>
<asp:ListItem Value="2">已驳回</asp:ListItem>
</asp:DropDownList>
<asp:Button ID="btnExcel" runat="server" Text="导出Excel" OnClick="btnExcel_Click" />
<asp:GridView ID="grdCar" runat="server" AutoGenerateColumns="false" AllowPaging="true" OnPageIndexChanging="grdCar_PageIndexChanging" OnRowDataBound="grdCar_RowDataBound">
<Columns>
<asp:BoundField DataField="branch" HeaderText="部门" />
<asp:BoundField DataField="name" HeaderText="申请人" />
<asp:BoundField DataField="carname" HeaderText="车辆" />
<asp:BoundField DataField="starttime" HeaderText="开始时间" />
<asp:BoundField DataField="endtime" HeaderText="结束时间" />
<asp:BoundField DataField="reason" HeaderText="事由" />
<asp:BoundField DataField="status" HeaderText="状态" />
<asp:TemplateField><ItemTemplate>
<asp:LinkButton ID="LinkButton2" runat="server" Text="批准" OnCommand="LinkButton2_Command" CommandArgument='<%# Eval("id") %>' />
<asp:LinkButton ID="LinkButton3" runat="server" Text="拒绝" OnCommand="LinkButton3_Command" CommandArgument='<%# Eval("id") %>' />
<asp:LinkButton ID="LinkButton1" runat="server" Text="删除" OnCommand="LinkButton1_Command" CommandArgument='<%# Eval("id") %>' />
</ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
</form>
</body>
</html>
