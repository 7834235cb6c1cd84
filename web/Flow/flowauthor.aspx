<%@ Page Language="C#" AutoEventWireup="true" CodeFile="flowauthor.aspx.cs" Inherits="Flow_flowauthor" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>流程审批</title></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td>标题：</td><td><%= title %></td></tr>
<tr><td>类型：</td><td><%= typedesc %></td></tr>
<tr><td>发起人：</td><td><%= name %></td></tr>
<tr><td>发起时间：</td><td><%= time %></td></tr>
<tr><td>紧急程度：</td><td><%= isUrgent %></td></tr>
<tr><td>时限：</td><td><%= timeLimit %></td></tr>
<tr><td>内容：</td><td><%= content %></td></tr>
<tr><td>附件：</td><td><%= att %></td></tr>
<tr><td>审批历史：</td><td><%= authorInfo %></td></tr>
<tr><td>会签：</td><td><%= hqState %></td></tr>
<tr><td>审批标题：</td><td><asp:TextBox ID="txtAuthor" runat="server" /></td></tr>
<tr><td>审批意见：</td><td><asp:TextBox ID="txtNote" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td>下一步：</td><td><asp:DropDownList ID="lstBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="lstBranch_SelectedIndexChanged" />
<asp:DropDownList ID="lstEmployee" runat="server" />
<asp:CheckBox ID="chkIsEnd" runat="server" Text="结束流程" AutoPostBack="true" OnCheckedChanged="chkIsEnd_CheckedChanged" /></td></tr>
<tr><td colspan="2"><asp:Button ID="btnAddHq" runat="server" Text="添加会签" OnClick="btnAddHq_Click" />
<asp:Panel ID="Panel1" runat="server" Visible="false">
<asp:RadioButton ID="RadioQzHq" runat="server" GroupName="hqType" Text="强制会签" />
<asp:RadioButton ID="RadioZyHq" runat="server" GroupName="hqType" Text="自由会签" Checked="true" /><br />
<asp:DropDownList ID="lstBranchHq" runat="server" AutoPostBack="true" OnSelectedIndexChanged="lstBranchHq_SelectedIndexChanged" />
<asp:DropDownList ID="lstEmployeeHq" runat="server" />
<asp:Button ID="btnHqAdd" runat="server" Text="添加" OnClick="btnHqAdd_Click" />
<asp:Button ID="btnHqClear" runat="server" Text="清空" OnClick="btnHqClear_Click" /><br />
<asp:ListBox ID="lstHq" runat="server" />
</asp:Panel></td></tr>
<tr><td colspan="2"><asp:Button ID="btnGo" runat="server" Text="向下流转" OnClick="btnGo_Click" />
<asp:Button ID="btnBack" runat="server" Text="驳回" OnClick="btnBack_Click" /></td></tr>
</table>
</form>
</body>
</html>
