<%@ Page Language="C#" AutoEventWireup="true" CodeFile="OperationLog.aspx.cs" Inherits="sysManage_OperationLog" EnableEventValidation="false" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>操作日志</title></head>
<body>
<form id="form1" runat="server">
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" DataKeyNames="WorkLogId" AllowPaging="true" PageSize="20">
<Columns>
<asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkDo" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="number" HeaderText="序号" />
<asp:BoundField DataField="UserName" HeaderText="用户名" />
<asp:BoundField DataField="WorkTime" HeaderText="操作时间" />
<asp:BoundField DataField="WorkInfo" HeaderText="操作内容" />
</Columns>
</asp:GridView>
<webdiyer:AspNetPager ID="AspNetPager1" runat="server" PageSize="20" OnPageChanged="AspNetPager1_PageChanged" />
<asp:CheckBox ID="chkAll" runat="server" Text="全选" AutoPostBack="true" OnCheckedChanged="chkAll_CheckedChanged" />
<asp:Button ID="btnDel" runat="server" Text="删除" OnClick="btnDel_Click" />
<asp:Button ID="btnExcel" runat="server" Text="导出Excel" OnClick="btnExcel_Click" />
</form>
</body>
</html>
