<%@ Page Language="C#" AutoEventWireup="true" CodeFile="OutgoRegister.aspx.cs" Inherits="UserWork_OutgoRegister" %>
<html>
<head><title>外出登记</title></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td>从</td><td><select id="dlFHour" runat="server"><option>00</option><option>01</option><option>02</option><option>03</option><option>04</option><option>05</option><option>06</option><option>07</option><option>08</option><option>09</option><option>10</option><option>11</option><option>12</option><option>13</option><option>14</option><option>15</option><option>16</option><option>17</option><option>18</option><option>19</option><option>20</option><option>21</option><option>22</option><option>23</option></select>:<select id="dlFMinute" runat="server"><option>00</option><option>05</option><option>10</option><option>15</option><option>20</option><option>25</option><option>30</option><option>35</option><option>40</option><option>45</option><option>50</option><option>55</option></select></td></tr>
<tr><td>到</td><td><select id="dlTHour" runat="server"><option>00</option><option>01</option><option>02</option><option>03</option><option>04</option><option>05</option><option>06</option><option>07</option><option>08</option><option>09</option><option>10</option><option>11</option><option>12</option><option>13</option><option>14</option><option>15</option><option>16</option><option>17</option><option>18</option><option>19</option><option>20</option><option>21</option><option>22</option><option>23</option></select>:<select id="dlTMinute" runat="server"><option>00</option><option>05</option><option>10</option><option>15</option><option>20</option><option>25</option><option>30</option><option>35</option><option>40</option><option>45</option><option>50</option><option>55</option></select></td></tr>
<tr><td>事由</td><td><textarea id="txContent" runat="server"></textarea></td></tr>
<tr><td></td><td><input type="submit" id="bnSave" runat="server" value="登记" onserverclick="bnSave_ServerClick" /></td></tr>
</table>
</form>
</body>
</html>
