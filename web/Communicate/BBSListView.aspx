<%@ Page Language="C#" AutoEventWireup="true" Inherits="Communicate_Images_BBSListView" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head><title>主题列表</title></head>
<body>
<form id="form1" runat="server">
<img id="Img1" runat="server" src="Images/topic.gif" alt="" /> <asp:Label ID="lblTit" runat="server" Text="论坛" /><br />
<asp:Image ID="imgSecTip" runat="server" ImageUrl="Images/topic.gif" /> <asp:Label ID="lblSec" runat="server" />
<asp:Image ID="imgTipCount" runat="server" ImageUrl="Images/topic.gif" /> <asp:Label ID="lblTopCount" runat="server" />
<asp:Label ID="lblTip" runat="server" /><asp:Label ID="lblSecMst" runat="server" />
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" OnRowCreated="GridView1_RowCreated"
    OnRowEditing="GridView1_RowEditing" OnRowDeleting="GridView1_RowDeleting">
<Columns>
<asp:TemplateField><ItemTemplate><asp:Image ID="imgFlag" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="主题"><ItemTemplate><asp:HyperLink ID="lnkTitle" runat="server" NavigateUrl='<%# "TopicView.aspx?topId=" + Eval("id") %>' Text='<%# HttpUtility.HtmlEncode(Eval("title").ToString()) %>' /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="name" HeaderText="作者" />
<asp:TemplateField HeaderText="回复/点击"><ItemTemplate><asp:Label ID="lblRate" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="sendTime" HeaderText="发表时间" />
<asp:BoundField DataField="lastReplyUser" HeaderText="最后回复" />
<asp:BoundField DataField="lastReplyTime" HeaderText="回复时间" />
<asp:CommandField ShowEditButton="true" EditText="编辑" Visible="false" />
<asp:CommandField ShowDeleteButton="true" DeleteText="删除" Visible="false" />
</Columns>
</asp:GridView>
<asp:ImageButton ID="imbAddTop" runat="server" ImageUrl="Images/add.gif" AlternateText="发表主题" OnClick="imbAddTop_Click" />
<asp:ImageButton ID="imbBack" runat="server" ImageUrl="Images/back.gif" AlternateText="返回" OnClick="imbBack_Click" />
</form>
</body>
</html>
