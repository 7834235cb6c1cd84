<%@ Page Language="C#" AutoEventWireup="true" CodeFile="project.aspx.cs" Inherits="project" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head><title>意见箱</title></head>
<body>
<form method="post" action="project.aspx?operate=suggest">
<table>
<tr><td>姓名：</td><td><input type="text" name="Text_Sender" /></td></tr>
<tr><td>意见：</td><td><textarea name="Text_Content" rows="6" cols="40"></textarea></td></tr>
<tr><td colspan="2"><input type="submit" value="提交" /></td></tr>
</table>
</form>
</body>
</html>
