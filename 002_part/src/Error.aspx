<%@ Page Language="C#" AutoEventWireup="true" Inherits="Error" EnableEventValidation="false" %>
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
        <h2>Error</h2>
        <p class="error"><asp:Label ID="lblErrorText" runat="server" /></p>
        <p><asp:HyperLink ID="hlReturn" runat="server" NavigateUrl="~/BTFormatSelect.aspx" Text="Return to the label formats" /></p>
        <p><asp:Label ID="lblDemoMode" runat="server" Text="Demo mode" CssClass="demo" /></p>
    </div>
    <div id="footer"><asp:Label ID="lblVersion" runat="server" /><div id="divAdmin" runat="server" class="adminLink"><a href="Administration.aspx">Site Administration</a></div></div>
</form>
</body>
</html>
