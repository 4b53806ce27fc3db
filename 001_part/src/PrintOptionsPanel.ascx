<%@ Control Language="C#" AutoEventWireup="true" Inherits="PrintOptionsPanel" %>
<div id="divOptions" runat="server" class="printOptions" style="display:none">
    <table>
        <tr id="rowQueue" runat="server"><td>Printer queue:</td><td><asp:DropDownList ID="_printerQueueList" runat="server" /></td></tr>
        <tr id="rowPort" runat="server"><td>Port:</td><td><asp:DropDownList ID="_printerPortList" runat="server" /></td></tr>
    </table>
</div>
