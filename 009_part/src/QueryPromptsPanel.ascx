<%@ Control Language="C#" AutoEventWireup="true" Inherits="QueryPromptsPanel" %>
<div id="divPanel" runat="server" class="wizardPanel" style="display:none">
    <h3>Query Prompts</h3>
    <asp:PlaceHolder ID="itemsHolder" runat="server" />
</div>
