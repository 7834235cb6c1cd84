<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Check.aspx.cs" Inherits="UserWork_Check" %>
<html>
<head><title>上下班登记</title></head>
<body>
<form id="form1" runat="server">
<asp:Button ID="btnCheckAttendance" runat="server" Text="上班登记" OnClick="btnCheckAttendance_Click" />
<asp:Button ID="Button3" runat="server" Text="下班登记" OnClick="Button3_Click" />
<asp:Button ID="btnExcel" runat="server" Text="导出Excel" OnClick="btnExcel_Click" />
<div id="MySpan" runat="server">上班说明 <asp:TextBox ID="TextBox1" runat="server" />
<asp:Button ID="Button1" runat="server" Text="确定" OnClick="Button1_Click" /> <asp:Button ID="Button2" runat="server" Text="取消" OnClick="Button2_Click" /></div>
<div id="MySpan1" runat="server">下班说明 <asp:TextBox ID="TextBox2" runat="server" />
<asp:Button ID="Button4" runat="server" Text="确定" OnClick="Button4_Click" /> <asp:Button ID="Button5" runat="server" Text="取消" OnClick="Button5_Click" /></div>
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="15" OnPageIndexChanging="GridView1_PageIndexChanging">
<Columns>
<asp:BoundField DataField="checkdate" HeaderText="日期" />
<asp:BoundField DataField="type" HeaderText="类型" />
<asp:BoundField DataField="ondutytime" HeaderText="上班/开始" />
<asp:BoundField DataField="ondutystate" HeaderText="上班状态" />
<asp:BoundField DataField="ondutywhys" HeaderText="上班说明" />
<asp:BoundField DataField="offdutytime" HeaderText="下班/结束" />
<asp:BoundField DataField="offdutystate" HeaderText="下班状态" />
<asp:BoundField DataField="offwhys" HeaderText="下班说明" />
<asp:BoundField DataField="otherwhys" HeaderText="事由" />
</Columns>
</asp:GridView>
</form>
</body>
</html>
