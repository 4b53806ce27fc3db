<%@ Control Language="C#" AutoEventWireup="true" Inherits="NamedDataSourcesPanel" %>
<div id="divPanel" runat="server" class="wizardPanel" style="display:none">
    <h3>Named Data Sources</h3>
    <asp:PlaceHolder ID="itemsHolder" runat="server" />
</div>
