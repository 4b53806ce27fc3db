// The site's page script: layout, the data-entry wizard's panels, messages and the print preview pages.
function getElement(id) { return document.getElementById(id); }

// Sizes the content area to the window less the header and footer; remembers the window's size for the
// print preview when asked.
function UpdateWindowSize(offset, id, rememberSize) {
    var content = getElement(id);
    if (content) content.style.minHeight = Math.max(200, window.innerHeight - offset) + 'px';
    if (rememberSize && typeof hfWindowSizeId != 'undefined' && getElement(hfWindowSizeId))
        getElement(hfWindowSizeId).value = Math.round(window.innerWidth * 0.8) + 'x' + Math.round(window.innerHeight * 0.8);
}

function CurrentPanel() { return parseInt(getElement(hfCurrentPanelPositionId).value, 10) || 0; }

// Shows panel n of the wizard (VisiblePanels) alone; Print is the last panel's button, Next the others'.
function ShowPanel(n) {
    if (typeof VisiblePanels == 'undefined' || VisiblePanels.length == 0) return;
    n = Math.max(0, Math.min(n, VisiblePanels.length - 1));
    for (var i = 0; i < VisiblePanels.length; i++) {
        var panel = getElement(VisiblePanels[i]);
        if (panel) panel.style.display = (i == n) ? 'block' : 'none';
    }
    var last = n == VisiblePanels.length - 1;
    getElement(hfCurrentPanelPositionId).value = n;
    getElement(hfOnLastPanelPageId).value = last ? 'true' : 'false';
    getElement(btnPreviousId).style.visibility = n > 0 ? 'visible' : 'hidden';
    getElement(btnPrintId).value = last ? PrintButton : Next;
}

function SetPressed(print, preview) {
    getElement(hfPrintButtonPressedId).value = print ? 'true' : 'false';
    getElement(hfPrintPreviewButtonPressedId).value = preview ? 'true' : 'false';
}

function OnPrintClick() {
    if (getElement(hfOnLastPanelPageId).value != 'true') { ShowPanel(CurrentPanel() + 1); return false; }
    SetPressed(true, false);
    return true;
}

function OnPrintPreviewClick() {
    UpdateWindowSize(118, 'content', true);
    SetPressed(false, true);
    return true;
}

function ShowMessage(text, isError) {
    var panel = document.querySelector('.messages');
    var label = panel && panel.querySelector(isError ? '.error' : '.info');
    if (!label) return;
    label.innerHTML = text;
    panel.style.display = 'block';
}

// A value shorter than its minimum: the message, and the panel of its box with the box in focus.
function OnCheckMinimums(message, controlName) {
    ShowMessage(message, true);
    var box = getElement(controlName);
    if (!box) return;
    for (var i = 0; typeof VisiblePanels != 'undefined' && i < VisiblePanels.length; i++)
        if (getElement(VisiblePanels[i]).contains(box)) ShowPanel(i);
    box.focus();
}

// The print preview popup: page n of PreviewFilenames.
function CurrentPage() { return parseInt(getElement('hfCurrentPageNumber').value, 10) || 1; }

function SetNavigation(button, image, enabled) {
    var b = getElement(button);
    b.disabled = !enabled;
    b.style.backgroundImage = "url('images/" + image + (enabled ? '' : '_disabled') + ".png')";
}

function NavigateTo(n) {
    if (isNaN(n)) n = CurrentPage();
    n = Math.max(1, Math.min(n, totalPages));
    getElement(imagePreviewId).src = PreviewFilenames[n - 1];
    getElement(txtPageNumberId).value = n;
    getElement('hfCurrentPageNumber').value = n;
    SetNavigation(btnFirstPageId, 'arrowfirst', n > 1);
    SetNavigation(btnPreviousPageId, 'arrowprev', n > 1);
    SetNavigation(btnNextPageId, 'arrownext', n < totalPages);
    SetNavigation(btnLastPageId, 'arrowlast', n < totalPages);
}

function UpdateImageSize() {
    var image = getElement(imagePreviewId);
    image.style.maxWidth = (window.innerWidth - 20) + 'px';
    image.style.maxHeight = (window.innerHeight - 60) + 'px';
}
