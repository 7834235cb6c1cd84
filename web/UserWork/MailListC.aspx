<%@ Page Language="C#" AutoEventWireup="true" CodeFile="MailListC.aspx.cs" Inherits="UserWork_MailListC" %>
<html>
<head><title>草稿箱</title></head>
<body>
<form id="form1" runat="server">
从 <input type="text" id="txFDate" runat="server" /> 到 <input type="text" id="txTDate" runat="server" />
<input type="submit" id="bnQuery" runat="server" value="查询" onserverclick="bnQuery_ServerClick" />
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" DataKeyNames="DraftId" AllowPaging="true" PageSize="15"
 OnRowEditing="GridView1_RowEditing" OnRowDeleting="GridView1_RowDeleting" OnRowDataBound="GridView1_RowDataBound" OnPageIndexChanging="GridView1_PageIndexChanging">
<Columns>
<asp:BoundField DataField="title" HeaderText="主题" />
<asp:BoundField DataField="meetname" HeaderText="收件人" />
<asp:BoundField DataField="adddate" HeaderText="时间" />
<asp:CommandField ShowEditButton="true" EditText="打开" />
<asp:CommandField ShowDeleteButton="true" />
</Columns>
</asp:GridView>
</form>
</body>
</html>
