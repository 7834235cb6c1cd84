<%@ Page Language="C#" AutoEventWireup="true" CodeFile="allapply.aspx.cs" Inherits="meetingRoom_allapply" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>我的会议室申请</title></head>
<body>
<form id="form1" runat="server">
<asp:GridView ID="grdMeetingroom" runat="server" AutoGenerateColumns="false" AllowPaging="true" OnRowDataBound="grdMeetingroom_RowDataBound" OnPageIndexChanging="grdMeetingroom_PageIndexChanging">
<Columns>
<asp:BoundField DataField="meetingroomname" HeaderText="会议室" />
<asp:BoundField DataField="starttime" HeaderText="开始时间" />
<asp:BoundField DataField="endtime" HeaderText="结束时间" />
<asp:BoundField DataField="reason" HeaderText="事由" />
<asp:TemplateField HeaderText="状态"><ItemTemplate><asp:Label ID="Label1" runat="server" Text='<%# Eval("status") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><ItemTemplate><asp:LinkButton ID="LinkButton1" runat="server" Text="删除" OnCommand="LinkButton1_Command" CommandArgument='<%# Eval("id") %>' /></ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
</form>
</body>
</html>
