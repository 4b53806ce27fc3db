// The print client as Java applet, where the browser has it installed.
function PrintClient() { var c = getElement('PrintClient'); return c && typeof c.Print != 'undefined' ? c : null; }
