<%@ Control Language="C#" AutoEventWireup="true" Inherits="PrintingPanel" %>
<%@ Register TagPrefix="wps" TagName="PrintOptionsPanel" Src="~/PrintOptionsPanel.ascx" %>
<%@ Register TagPrefix="dx" Namespace="DevExpress.Web.ASPxEditors" Assembly="DevExpressStandIn" %>
<div id="divPrintOptions" runat="server" class="wizardPanel" style="display:none">
    <h3><asp:Label ID="Label1" runat="server" Text="Printer" /></h3>
    <asp:HiddenField ID="hfPrinterCode" runat="server" />
    <asp:HiddenField ID="hfPrintLicense" runat="server" />
    <asp:HiddenField ID="hfRuntimeDownloadFailed" runat="server" />
    <asp:HiddenField ID="hfLastPrinter" runat="server" />
    <asp:HiddenField ID="hfLastPrintQueue" runat="server" />
    <asp:HiddenField ID="hfPrintButtonPressed" runat="server" />
    <asp:HiddenField ID="hfPrintPreviewButtonPressed" runat="server" />
    <asp:HiddenField ID="hfPrintRequest" runat="server" />
    <asp:HiddenField ID="hfPDFRedirectURL" runat="server" />
    <asp:HiddenField ID="hfUnknown" runat="server" />
    <asp:HiddenField ID="hfPrintConfirmation" runat="server" />
    <asp:HiddenField ID="hfWindowSize" runat="server" />
    <div class="dataRow">
        <asp:Label ID="printerLabel" runat="server" Text="Printer:" AssociatedControlID="lstPrinter" />
        <asp:DropDownList ID="lstPrinter" runat="server" OnPreRender="PrinterListControl_PreRender" />
    </div>
    <wps:PrintOptionsPanel ID="_printOptionsPanel" runat="server" />
    <h3 id="divQuantitySubheading" runat="server"><asp:Label ID="Label2" runat="server" Text="Quantity" /></h3>
    <table class="quantity">
        <tr id="divNumCopies" runat="server">
            <td><asp:Label ID="lblIdenticalCopiesPrompt" runat="server" /></td>
            <td><dx:ASPxSpinEdit ID="numCopiesSpinner" runat="server" /></td>
        </tr>
        <tr id="divNumSerializedCopies" runat="server">
            <td><asp:Label ID="Label10" runat="server" Text="Serialized labels:" /></td>
            <td><dx:ASPxSpinEdit ID="numSerializedCopiesSpinner" runat="server" /></td>
        </tr>
    </table>
</div>
