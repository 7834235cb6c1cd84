<%@ Page Language="C#" AutoEventWireup="true" CodeFile="checktimeset.aspx.cs" Inherits="manager_checktimeset" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>考勤时间</title></head>
<body>
<form id="form1" runat="server">
<asp:GridView ID="grdCheck" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="15" OnPageIndexChanging="grdCheck_PageIndexChanging">
<Columns>
<asp:BoundField DataField="chktimename" HeaderText="名称" />
<asp:BoundField DataField="shangtime" HeaderText="上班时间" DataFormatString="{0:HH:mm}" />
<asp:BoundField DataField="xiatime" HeaderText="下班时间" DataFormatString="{0:HH:mm}" />
<asp:TemplateField><ItemTemplate>
<asp:LinkButton ID="lkbtn" runat="server" Text="删除" CommandName='<%# Eval("chktimeid") %>' OnCommand="lkbtn_Command" OnClientClick="return confirm('确认删除吗?')" />
</ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
<table>
<tr><td>名称</td><td><asp:TextBox ID="txtName" runat="server" /></td></tr>
<tr><td>上班</td><td><asp:DropDownList ID="lstHourOn" runat="server"><asp:ListItem>00</asp:ListItem><asp:ListItem>01</asp:ListItem><asp:ListItem>02</asp:ListItem><asp:ListItem>03</asp:ListItem><asp:ListItem>04</asp:ListItem><asp:ListItem>05</asp:ListItem><asp:ListItem>06</asp:ListItem><asp:ListItem>07</asp:ListItem><asp:ListItem>08</asp:ListItem><asp:ListItem>09</asp:ListItem><asp:ListItem>10</asp:ListItem><asp:ListItem>11</asp:ListItem><asp:ListItem>12</asp:ListItem><asp:ListItem>13</asp:ListItem><asp:ListItem>14</asp:ListItem><asp:ListItem>15</asp:ListItem><asp:ListItem>16</asp:ListItem><asp:ListItem>17</asp:ListItem><asp:ListItem>18</asp:ListItem><asp:ListItem>19</asp:ListItem><asp:ListItem>20</asp:ListItem><asp:ListItem>21</asp:ListItem><asp:ListItem>22</asp:ListItem><asp:ListItem>23</asp:ListItem></asp:DropDownList>
<asp:DropDownList ID="lstMinOn" runat="server"><asp:ListItem>00</asp:ListItem><asp:ListItem>10</asp:ListItem><asp:ListItem>20</asp:ListItem><asp:ListItem>30</asp:ListItem><asp:ListItem>40</asp:ListItem><asp:ListItem>50</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>下班</td><td><asp:DropDownList ID="lstHourOff" runat="server"><asp:ListItem>00</asp:ListItem><asp:ListItem>01</asp:ListItem><asp:ListItem>02</asp:ListItem><asp:ListItem>03</asp:ListItem><asp:ListItem>04</asp:ListItem><asp:ListItem>05</asp:ListItem><asp:ListItem>06</asp:ListItem><asp:ListItem>07</asp:ListItem><asp:ListItem>08</asp:ListItem><asp:ListItem>09</asp:ListItem><asp:ListItem>10</asp:ListItem><asp:ListItem>11</asp:ListItem><asp:ListItem>12</asp:ListItem><asp:ListItem>13</asp:ListItem><asp:ListItem>14</asp:ListItem><asp:ListItem>15</asp:ListItem><asp:ListItem>16</asp:ListItem><asp:ListItem>17</asp:ListItem><asp:ListItem>18</asp:ListItem><asp:ListItem>19</asp:ListItem><asp:ListItem>20</asp:ListItem><asp:ListItem>21</asp:ListItem><asp:ListItem>22</asp:ListItem><asp:ListItem>23</asp:ListItem></asp:DropDownList>
<asp:DropDownList ID="lstMinOff" runat="server"><asp:ListItem>00</asp:ListItem><asp:ListItem>10</asp:ListItem><asp:ListItem>20</asp:ListItem><asp:ListItem>30</asp:ListItem><asp:ListItem>40</asp:ListItem><asp:ListItem>50</asp:ListItem></asp:DropDownList></td></tr>
<tr><td colspan="2"><asp:Button ID="Button1" runat="server" Text="增加" OnClick="Button1_Click" /></td></tr>
</table>
</form>
</body>
</html>
