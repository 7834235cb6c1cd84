<%@ Page Language="C#" AutoEventWireup="true" CodeFile="carpic.aspx.cs" Inherits="car_pic" %>
