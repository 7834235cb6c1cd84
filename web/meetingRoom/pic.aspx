<%@ Page Language="C#" AutoEventWireup="true" CodeFile="pic.aspx.cs" Inherits="meetingRoom_pic" %>
