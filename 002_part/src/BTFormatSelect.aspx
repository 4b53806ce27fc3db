<%@ Page Language="C#" AutoEventWireup="true" Inherits="BTFormatSelect" EnableEventValidation="false" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title></title>
    <meta name="viewport" content="width=device-width, initial-scale=1" />
    <link rel="stylesheet" type="text/css" href="css/site.css" />
    <script type="text/javascript" src="javascript/Common.js"></script>
</head>
<body>
<form id="form1" runat="server">
    <div id="header"><a href="BTFormatSelect.aspx">Web Print</a></div>
    <div id="content">
        <h2>Select a label format</h2>
        <ul class="formatList">
        <% Config config = (Config)Application["Config"];
           foreach (WPSDocument doc in Common.GetWPSDocumentList(config, Session, Request, Server.MapPath(config.ThumbnailFolder), Server.MapPath("~"))) { %>
            <li><a href="Default.aspx?Name=<%= Common.EscapeURIString(doc.DisplayName) %>"><img src="<%= doc.ThumbnailUrl %>" alt="" style="max-width:<%= config.Width %>px;max-height:<%= config.Height %>px" /><span><%= Server.HtmlEncode(doc.DisplayName) %></span></a></li>
        <% } %>
        </ul>
    </div>
    <div id="footer"><asp:Label ID="lblVersion" runat="server" /><div id="divAdmin" runat="server" class="adminLink"><a href="Administration.aspx">Site Administration</a></div></div>
</form>
</body>
</html>
