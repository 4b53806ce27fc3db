<%@ Page Language="C#" AutoEventWireup="true" Inherits="AdminLogoff" %>
<!DOCTYPE html>
<html><head><title>Log off</title><link rel="stylesheet" type="text/css" href="css/site.css" /></head>
<body><div id="content"><p>Logged off from the site administration.</p><p><a href="BTFormatSelect.aspx">Label formats</a></p></div></body>
</html>
