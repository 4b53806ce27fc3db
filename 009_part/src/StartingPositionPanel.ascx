<%@ Control Language="C#" AutoEventWireup="true" Inherits="StartingPositionPanel" %>
<div id="divPanel" runat="server" class="wizardPanel" style="display:none">
    <h3>Starting Position</h3>
    <div class="dataRow"><label>Position of the first label on the sheet</label>
    <asp:DropDownList ID="lstStartingPosition" runat="server" /></div>
</div>
