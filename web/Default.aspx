<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Default.aspx.cs" Inherits="_Default" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Frameset//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-frameset.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head><title>办公自动化系统</title></head>
<frameset rows="70,*" frameborder="0">
  <frame name="top" src="Main/top.aspx" scrolling="no" />
  <frameset cols="190,*">
    <frame name="left" src="Main/left.aspx" />
    <frame name="main" src="Main/main.aspx" />
  </frameset>
</frameset>
</html>
