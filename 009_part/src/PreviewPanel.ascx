<%@ Control Language="C#" AutoEventWireup="true" Inherits="PreviewPanel" %>
<div id="divPanel" runat="server" class="previewPanel">
    <h3>Preview</h3>
    <asp:Image ID="imgPreview" runat="server" AlternateText="Label preview" CssClass="previewImage" />
</div>
