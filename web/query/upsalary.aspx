<%@ Page Language="C#" AutoEventWireup="true" CodeFile="upsalary.aspx.cs" Inherits="query_upsalary" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>上传工资表</title></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td>年月：</td><td><asp:DropDownList ID="listYear" runat="server"><asp:ListItem>2024年</asp:ListItem><asp:ListItem>2025年</asp:ListItem><asp:ListItem>2026年</asp:ListItem><asp:ListItem>2027年</asp:ListItem></asp:DropDownList>
<asp:DropDownList ID="listMonth" runat="server"><asp:ListItem>1月</asp:ListItem><asp:ListItem>2月</asp:ListItem><asp:ListItem>3月</asp:ListItem><asp:ListItem>4月</asp:ListItem><asp:ListItem>5月</asp:ListItem><asp:ListItem>6月</asp:ListItem><asp:ListItem>7月</asp:ListItem><asp:ListItem>8月</asp:ListItem><asp:ListItem>9月</asp:ListItem><asp:ListItem>10月</asp:ListItem><asp:ListItem>11月</asp:ListItem><asp:ListItem>12月</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>文件：</td><td><asp:FileUpload ID="FileUpload" runat="server" /><asp:Button ID="btnUp" runat="server" Text="上传" OnClick="btnUp_Click" /></td></tr>
<tr><td>已上传：</td><td><asp:DropDownList ID="listFilename" runat="server" /><asp:Button ID="btnDel" runat="server" Text="删除" OnClick="btnDel_Click" /></td></tr>
</table>
</form>
</body>
</html>
