<%@ Page Language="C#" AutoEventWireup="true" CodeFile="checkset.aspx.cs" Inherits="manager_checkset" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>考勤设置</title></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td><asp:DropDownList ID="lstChecktime" runat="server" AutoPostBack="true" OnSelectedIndexChanged="lstChecktime_SelectedIndexChanged" /></td></tr>
<tr><td><asp:ListBox ID="lstPeople" runat="server" SelectionMode="Multiple" Rows="15" /></td></tr>
<tr><td><asp:Button ID="btnRevise" runat="server" Text="保存" OnClick="btnRevise_Click" />
<asp:Button ID="btnNoSet" runat="server" Text="未设置的人员" OnClick="btnNoSet_Click" /></td></tr>
</table>
</form>
</body>
</html>
