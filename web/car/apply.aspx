<%@ Page Language="C#" AutoEventWireup="true" CodeFile="apply.aspx.cs" Inherits="car_apply" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>用车申请</title></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td>名称：</td><td><asp:DropDownList ID="listCar" runat="server" AutoPostBack="true" OnSelectedIndexChanged="listCar_SelectedIndexChanged" /></td></tr>
<tr><td>开始：</td><td><asp:DropDownList ID="listSdate" runat="server" /><asp:DropDownList ID="listStime" runat="server"><asp:ListItem>8:00</asp:ListItem><asp:ListItem>8:30</asp:ListItem><asp:ListItem>9:00</asp:ListItem><asp:ListItem>9:30</asp:ListItem><asp:ListItem>10:00</asp:ListItem><asp:ListItem>10:30</asp:ListItem><asp:ListItem>11:00</asp:ListItem><asp:ListItem>11:30</asp:ListItem><asp:ListItem>12:00</asp:ListItem><asp:ListItem>12:30</asp:ListItem><asp:ListItem>13:00</asp:ListItem><asp:ListItem>13:30</asp:ListItem><asp:ListItem>14:00</asp:ListItem><asp:ListItem>14:30</asp:ListItem><asp:ListItem>15:00</asp:ListItem><asp:ListItem>15:30</asp:ListItem><asp:ListItem>16:00</asp:ListItem><asp:ListItem>16:30</asp:ListItem><asp:ListItem>17:00</asp:ListItem><asp:ListItem>17:30</asp:ListItem><asp:ListItem>18:00</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>结束：</td><td><asp:DropDownList ID="listEdate" runat="server" /><asp:DropDownList ID="listEtime" runat="server"><asp:ListItem>8:00</asp:ListItem><asp:ListItem>8:30</asp:ListItem><asp:ListItem>9:00</asp:ListItem><asp:ListItem>9:30</asp:ListItem><asp:ListItem>10:00</asp:ListItem><asp:ListItem>10:30</asp:ListItem><asp:ListItem>11:00</asp:ListItem><asp:ListItem>11:30</asp:ListItem><asp:ListItem>12:00</asp:ListItem><asp:ListItem>12:30</asp:ListItem><asp:ListItem>13:00</asp:ListItem><asp:ListItem>13:30</asp:ListItem><asp:ListItem>14:00</asp:ListItem><asp:ListItem>14:30</asp:ListItem><asp:ListItem>15:00</asp:ListItem><asp:ListItem>15:30</asp:ListItem><asp:ListItem>16:00</asp:ListItem><asp:ListItem>16:30</asp:ListItem><asp:ListItem>17:00</asp:ListItem><asp:ListItem>17:30</asp:ListItem><asp:ListItem>18:00</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>事由：</td><td><asp:TextBox ID="txtReason" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td colspan="2"><asp:Button ID="btnSubmit" runat="server" Text="提交" OnClick="btnSubmit_Click" /></td></tr>
<tr><td colspan="2"><asp:Image ID="Image1" runat="server" /></td></tr>
</table>
</form>
</body>
</html>
