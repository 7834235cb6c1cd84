<%@ Page Language="C#" AutoEventWireup="true" CodeFile="moflow.aspx.cs" Inherits="Flow_moflow" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>流程监控</title></head>
<body>
<form id="form1" runat="server">
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:HyperLinkField DataTextField="Title" DataNavigateUrlFields="FlowID" DataNavigateUrlFormatString="moflowdetails.aspx?flowid={0}" HeaderText="标题" />
<asp:BoundField DataField="name" HeaderText="发起人" />
<asp:BoundField DataField="PubDate" HeaderText="发起时间" />
</Columns>
</asp:GridView>
</form>
</body>
</html>
