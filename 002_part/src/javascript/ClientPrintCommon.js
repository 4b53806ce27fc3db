// The printing panel's script: the printer list, print confirmation and the PDF of a PDF print.
function OnPageLoad() {
    SetPressed(false, false);
    var list = getElement(lstPrinterId);
    var last = typeof hfLastPrinterId != 'undefined' ? getElement(hfLastPrinterId).value.replace(/\r/g, '') : '';
    for (var i = 0; list && last && i < list.options.length; i++) {
        var value = list.options[i].value.replace(/\r/g, '');
        if (value == last || value.split('\n')[0] == last.split('\n')[0]) { list.selectedIndex = i; break; }
    }
    if (list) OnPrinterChange(list.value, false, false);
    if (typeof hfPDFRedirectURLId != 'undefined' && getElement(hfPDFRedirectURLId).value)
        window.open(getElement(hfPDFRedirectURLId).value, '_blank');
    var messages = document.querySelector('.messages');
    if (messages && messages.textContent.trim() == '') messages.style.display = 'none';
}

// Shows the port or queue options of a client printer; none for a server or PDF printer.
function OnPrinterChange(value, activeX, onLoad) {
    var fields = (value || '').replace(/\r/g, '').split('\n');
    var client = fields[1] == 'client';
    if (typeof divOptionsId == 'undefined' || !getElement(divOptionsId)) return;
    getElement(divOptionsId).style.display = client ? 'block' : 'none';
    getElement(rowPortId).style.display = client && fields[2] == 'port' ? '' : 'none';
    getElement(rowQueueId).style.display = client && fields[2] != 'port' ? '' : 'none';
}

// After a server print: asks printers.aspx whether the print of that queue was done, and says so.
function OnNotifyServerPrint(queue) {
    if (getElement(hfPrintConfirmationId) && getElement(hfPrintConfirmationId).value != 'True') return;
    var request = new XMLHttpRequest();
    request.open('POST', 'printers.aspx', true);
    request.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
    request.onload = function () { if (request.responseText == 'True') ShowMessage(PrintSpooled, false); };
    request.send('canPrint=' + encodeURIComponent(queue));
}

// Client printing through the print client (ClientPrintActiveX.js or ClientPrintJava.js defines PrintClient()).
// Without the print client, client printing says so.
function OnGetClientPrinters(withOtherPrinters) {
    if (!PrintClient()) { getElement(hfRuntimeDownloadFailedId).value = 'true'; ShowMessage(Error_WebClient, true); }
}

function OnPageGetClientPorts() { }

function OnShowHideTcpPanel(list) { }

function OnDoClientPrint(printerOrPort, kind, printerName, queue) {
    var client = PrintClient();
    if (!client) { ShowMessage(Error_WebClient, true); return; }
    client.Print(getElement(hfPrinterCodeId).value, printerOrPort, kind, printerName, queue);
}
