<%@ Control Language="C#" AutoEventWireup="true" Inherits="DataEntryPanel" %>
<%@ Register TagPrefix="wps" TagName="PrintingPanel" Src="~/PrintingPanel.ascx" %>
<%@ Register TagPrefix="wps" TagName="PreviewPanel" Src="~/PreviewPanel.ascx" %>
<%@ Register TagPrefix="wps" TagName="PromptPanel" Src="~/PromptPanel.ascx" %>
<%@ Register TagPrefix="wps" TagName="QueryPromptsPanel" Src="~/QueryPromptsPanel.ascx" %>
<%@ Register TagPrefix="wps" TagName="NamedDataSourcesPanel" Src="~/NamedDataSourcesPanel.ascx" %>
<%@ Register TagPrefix="wps" TagName="StartingPositionPanel" Src="~/StartingPositionPanel.ascx" %>
<div id="divPrintWizard" runat="server" class="wizard">
    <h2><asp:Label ID="wizardTitle" runat="server" /></h2>
    <noscript><asp:Label ID="lblNoScriptError" runat="server" CssClass="error" Text="This page needs JavaScript." /></noscript>
    <div id="messagesPanel" runat="server" class="messages">
        <asp:Label ID="lblPrintSelInfo" runat="server" CssClass="info" />
        <asp:Label ID="lblMobileSeparator" runat="server" />
        <asp:Label ID="lblPrintSelError" runat="server" CssClass="error" />
    </div>
    <asp:HiddenField ID="hfPrintSelInfoForClientSide" runat="server" />
    <asp:HiddenField ID="hfPrintSelErrorForClientSide" runat="server" />
    <asp:HiddenField ID="hfCurrentPanelPosition" runat="server" />
    <asp:HiddenField ID="hfOnLastPanelPage" runat="server" />
    <div id="printArea" runat="server" class="printArea">
        <div id="printColumn" runat="server" class="printColumn">
            <wps:PrintingPanel ID="printingPanel" runat="server" />
            <wps:NamedDataSourcesPanel ID="namedDataSourcesPanel" runat="server" />
            <wps:StartingPositionPanel ID="startingPositionPanel" runat="server" />
            <wps:QueryPromptsPanel ID="queryPromptsPanel" runat="server" />
            <wps:PromptPanel ID="promptPanel" runat="server" />
        </div>
        <div id="previewColumn" runat="server" class="previewColumn">
            <wps:PreviewPanel ID="previewPanel" runat="server" />
        </div>
    </div>
    <div class="wizardButtons">
        <asp:Button ID="btnPrevious" runat="server" Text="Previous" OnClientClick="ShowPanel(CurrentPanel()-1);return false;" />
        <asp:Button ID="btnPrint" runat="server" Text="Print" OnClick="BtnPrint_Click" OnClientClick="return OnPrintClick();" />
        <asp:Button ID="btnPrintPreview" runat="server" Text="Print Preview" OnClick="BtnPrintPreview_Click" OnClientClick="return OnPrintPreviewClick();" />
        <asp:Button ID="btnReturn" runat="server" Text="Return" OnClick="btnReturn_Click" />
    </div>
    <asp:PlaceHolder ID="runtimePlaceHolder" runat="server" />
</div>
