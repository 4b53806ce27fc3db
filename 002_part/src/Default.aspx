<%@ Page Language="C#" AutoEventWireup="true" Inherits="_Default" EnableEventValidation="false" %>
<%@ Register TagPrefix="wps" TagName="DataEntryPanel" Src="~/DataEntryPanel.ascx" %>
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
    <div id="content"><wps:DataEntryPanel ID="dataEntryPanel" runat="server" ErrorURL="~/Error.aspx" /></div>
    <div id="footer"><asp:Label ID="lblVersion" runat="server" /><div id="divAdmin" runat="server" class="adminLink"><a href="Administration.aspx">Site Administration</a></div></div>
</form>
</body>
</html>
