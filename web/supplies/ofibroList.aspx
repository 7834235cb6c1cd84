<%@ Page Language="C#" AutoEventWireup="true" CodeFile="ofibroList.aspx.cs" Inherits="supplies_ofibroList" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>办公设备管理</title></head>
<body>
<form id="form1" runat="server">
<asp:DropDownList ID="lstofi" runat="server" AutoPostBack="True" OnSelectedIndexChanged="lstofi_SelectedIndexChanged">
<asp:ListItem Value="1" Text="启用" /><asp:ListItem Value="0" Text="停用" /></asp:DropDownList>
<asp:Button ID="btnAddShow" runat="server" Text="增加设备" OnClick="btnAddShow_Click" />
<asp:GridView ID="grdOfiName" runat="server" AutoGenerateColumns="False" AllowPaging="True"
 OnPageIndexChanging="grdOfiName_PageIndexChanging" OnRowDataBound="grdOfiName_RowDataBound">
<Columns>
<asp:BoundField DataField="ofiName" HeaderText="名称" />
<asp:BoundField DataField="ofiSerial" HeaderText="编号" />
<asp:BoundField DataField="ofiModel" HeaderText="型号" />
<asp:BoundField DataField="ofiPara" HeaderText="参数" />
<asp:BoundField DataField="ofiNote" HeaderText="备注" />
<asp:TemplateField><ItemTemplate>
<asp:LinkButton ID="btnStop" runat="server" OnCommand="btnStop_Command" CommandArgument='<%# Eval("ofiid") %>' CommandName='<%# Eval("ofiName") %>' />
</ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
<asp:Panel ID="Panel1" runat="server" Visible="False">
<table>
<tr><td>名称</td><td><asp:TextBox ID="txtOfiName" runat="server" /></td></tr>
<tr><td>编号</td><td><asp:TextBox ID="txtOfiSerial" runat="server" /></td></tr>
<tr><td>型号</td><td><asp:TextBox ID="txtOfiModel" runat="server" /></td></tr>
<tr><td>参数</td><td><asp:TextBox ID="txtOfiPara" runat="server" /></td></tr>
<tr><td>备注</td><td><asp:TextBox ID="txtOfiNote" runat="server" /></td></tr>
<tr><td colspan="2"><asp:Button ID="btnAddOfi" runat="server" Text="增加" OnClick="btnAddOfi_Click" />
<asp:Button ID="btnAddBack" runat="server" Text="取消" OnClick="btnAddBack_Click" /></td></tr>
</table>
</asp:Panel>
<asp:Panel ID="Panel2" runat="server" Visible="False">
<table>
<tr><td>名称</td><td><asp:TextBox ID="txtStopOfiName" runat="server" ReadOnly="True" /></td></tr>
<tr><td><asp:Label ID="Label1" runat="server" /></td><td><asp:TextBox ID="txtStopTime" runat="server" /></td></tr>
<tr><td><asp:Label ID="Label2" runat="server" /></td><td><asp:TextBox ID="txtStopReason" runat="server" /></td></tr>
<tr><td colspan="2"><asp:HiddenField ID="HiddenOfiid" runat="server" />
<asp:Button ID="btnofiStop" runat="server" Text="确定" OnClick="btnofiStop_Click" />
<asp:Button ID="btnStopBack" runat="server" Text="取消" OnClick="btnStopBack_Click" /></td></tr>
</table>
</asp:Panel>
</form>
</body>
</html>
