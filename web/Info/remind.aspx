<%@ Page Language="C#" %>
<html>
<head><title>提示</title></head>
<body>
<p style="text-align:center;margin-top:60px;color:red">对不起，您没有使用该功能的权限！</p>
</body>
</html>
