<%@ Page Language="C#" AutoEventWireup="true" Inherits="PrintPreviewPopup" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Print Preview</title>
    <link rel="stylesheet" type="text/css" href="css/site.css" />
    <script type="text/javascript" src="javascript/Common.js"></script>
</head>
<body class="popup">
<form id="form1" runat="server">
    <div id="content">
        <div class="previewHeader"><asp:Label ID="printPreviewHeaderText" runat="server" /></div>
        <div class="previewNavigation">
            <asp:Button ID="btnFirstPage" runat="server" CssClass="navButton" ToolTip="First page" OnClientClick="NavigateTo(1);return false;" />
            <asp:Button ID="btnPreviousPage" runat="server" CssClass="navButton" ToolTip="Previous page" OnClientClick="NavigateTo(CurrentPage()-1);return false;" />
            <asp:TextBox ID="txtPageNumber" runat="server" Columns="3" onkeydown="if(event.keyCode==13){NavigateTo(parseInt(this.value,10));return false;}" onchange="NavigateTo(parseInt(this.value,10));" />
            <asp:Label ID="lblTotalPages" runat="server" />
            <asp:Button ID="btnNextPage" runat="server" CssClass="navButton" ToolTip="Next page" OnClientClick="NavigateTo(CurrentPage()+1);return false;" />
            <asp:Button ID="btnLastPage" runat="server" CssClass="navButton" ToolTip="Last page" OnClientClick="NavigateTo(totalPages);return false;" />
        </div>
        <div id="previewArea"><asp:Image ID="imagePreview" runat="server" AlternateText="Print preview page" CssClass="previewPage" /></div>
    </div>
</form>
</body>
</html>
