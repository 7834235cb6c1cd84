<%@ Page Language="C#" AutoEventWireup="true" CodeFile="ofibroPic.aspx.cs" Inherits="supplies_ofibroPic" %>
