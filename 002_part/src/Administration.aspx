<%@ Page Language="C#" AutoEventWireup="true" Inherits="BTAdmin" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title></title>
    <link rel="stylesheet" type="text/css" href="css/site.css" />
    <script type="text/javascript" src="javascript/Common.js"></script>
</head>
<body>
<form id="form1" runat="server">
    <div id="header"><a href="BTFormatSelect.aspx">Web Print</a></div>
    <div id="content">
        <h2>Site Administration</h2>
        <p><asp:Label ID="lblDemoMode" runat="server" Text="The site runs in demo mode." CssClass="demo" /></p>
        <p>The site's settings are in its web.config; its label formats in the format folder named there.</p>
        <p><a href="BTFormatSelect.aspx">Label formats</a> | <a href="AdminLogoff.aspx">Log off</a></p>
    </div>
    <div id="footer"><asp:Label ID="lblVersion" runat="server" /></div>
</form>
</body>
</html>
