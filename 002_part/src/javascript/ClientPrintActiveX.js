// The print client as ActiveX control (object), where the browser has it installed.
function PrintClient() { var c = getElement('PrintClient'); return c && typeof c.Print != 'undefined' ? c : null; }
