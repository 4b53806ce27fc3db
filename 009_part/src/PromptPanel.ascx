<%@ Control Language="C#" AutoEventWireup="true" Inherits="PromptPanel" %>
<div id="divPanel" runat="server" class="wizardPanel" style="display:none">
    <h3>Data Entry</h3>
    <asp:PlaceHolder ID="itemsHolder" runat="server" />
</div>
