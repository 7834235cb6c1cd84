<%@ Page Language="C#" AutoEventWireup="true" CodeFile="pic.aspx.cs" Inherits="car_pic" %>
