<%@ Page Language="C#" AutoEventWireup="true" Inherits="Info_attendence" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server"><title>考勤管理</title></head>
<body>
<form id="form1" runat="server">
<asp:CheckBox ID="chkBranch" runat="server" Text="部门" /><asp:DropDownList ID="lstBranch" runat="server" />
<asp:CheckBox ID="chkMonth" runat="server" Text="月份" /><asp:DropDownList ID="lstMonth" runat="server" />
<asp:Button ID="Button1" runat="server" Text="查询" OnClick="Button1_Click" />
<asp:GridView ID="grdAttend" runat="server" AutoGenerateColumns="false" AllowPaging="true" OnPageIndexChanging="grdAttendence_PageIndexChanging">
<Columns>
<asp:BoundField DataField="name" HeaderText="姓名" />
<asp:BoundField DataField="branch" HeaderText="部门" />
<asp:BoundField DataField="checkdate" HeaderText="日期" />
<asp:BoundField DataField="type" HeaderText="类型" />
<asp:BoundField DataField="ondutytime" HeaderText="上班时间" />
<asp:BoundField DataField="ondutystate" HeaderText="上班状态" />
<asp:BoundField DataField="offdutytime" HeaderText="下班时间" />
<asp:BoundField DataField="offdutystate" HeaderText="下班状态" />
</Columns>
</asp:GridView>
<asp:Button ID="btnExcel" runat="server" Text="导出Excel" OnClick="btnExcel_Click" />
</form>
</body>
</html>
