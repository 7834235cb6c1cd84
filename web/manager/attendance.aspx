<%@ Page Language="C#" AutoEventWireup="true" CodeFile="attendance.aspx.cs" Inherits="manager_attendance" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>员工考勤</title></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td>从 <asp:TextBox ID="txtStartTime" runat="server" /> 到 <asp:TextBox ID="txtEndTime" runat="server" />
<asp:Button ID="btnSel" runat="server" Text="查询" OnClick="btnSel_Click" />
<asp:Button ID="btnExcel" runat="server" Text="导出Excel" OnClick="btnExcel_Click" /></td></tr>
<tr><td>
<asp:GridView ID="grdAttendence" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" OnPageIndexChanging="grdAttendence_PageIndexChanging">
<Columns>
<asp:BoundField DataField="name" HeaderText="姓名" />
<asp:BoundField DataField="branch" HeaderText="部门" />
<asp:BoundField DataField="checkdate" HeaderText="日期" />
<asp:BoundField DataField="ondutytime" HeaderText="上班" />
<asp:BoundField DataField="ondutystate" HeaderText="状态" />
<asp:BoundField DataField="offdutytime" HeaderText="下班" />
<asp:BoundField DataField="offdutystate" HeaderText="状态" />
</Columns>
</asp:GridView>
</td></tr>
<tr><td><asp:Label ID="Label1" runat="server" Text="未签到：" />
<asp:ListBox ID="lstKqDidnot" runat="server" Rows="6" /></td></tr>
</table>
</form>
</body>
</html>
