<%@ Page Language="C#" AutoEventWireup="true" CodeFile="manage.aspx.cs" Inherits="meetingRoom_manage" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>会议室管理</title></head>
<body>
<form id="form1" runat="server">
<asp:GridView ID="grdMeetingroom" runat="server" AutoGenerateColumns="false" AllowPaging="true" OnPageIndexChanging="grdMeetingroom_PageIndexChanging">
<Columns>
<asp:BoundField DataField="id" HeaderText="编号" />
<asp:BoundField DataField="meetingroomname" HeaderText="会议室名称" />
<asp:BoundField DataField="meetingroomNo" HeaderText="房间号" />
<asp:BoundField DataField="meetingroomtype" HeaderText="类型" />
<asp:TemplateField><ItemTemplate><asp:LinkButton ID="LinkButton1" runat="server" Text="删除" OnCommand="LinkButton1_Command" CommandArgument='<%# Eval("id") %>' /></ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
<table>
<tr><td>会议室名称：</td><td><asp:TextBox ID="txtMeetingroomname" runat="server" /></td></tr>
<tr><td>房间号：</td><td><asp:TextBox ID="txtMeetingroomNo" runat="server" /></td></tr>
<tr><td>类型：</td><td><asp:TextBox ID="txtMeetingroomtype" runat="server" /></td></tr>
<tr><td colspan="2"><asp:Button ID="btnSubmit" runat="server" Text="增加" OnClick="btnSubmit_Click" /></td></tr>
</table>
</form>
</body>
</html>
