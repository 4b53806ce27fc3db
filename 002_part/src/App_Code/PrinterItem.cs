/// <summary>How a printer of the list prints: on the server, through the browser's print client, or into a PDF.</summary>
public enum PrintMethod
{
    BarTender,
    ClientPrinters,
    PDF
}

/// <summary>The browser print client the site uses.</summary>
public enum PrintClientType
{
    None,
    ActiveX,
    Java
}

/// <summary>
/// One value of the printer list: "name\nmethod\nport-or-printer". Method "client" prints through the
/// browser's print client, "pdf" into a PDF, any other (such as "asynch") on the server; a third field
/// "port" prints to the client's port, any other names the server printer.
/// </summary>
public class PrinterItem
{
    public PrinterItem(string value)
    {
        // Browsers post the list's line breaks as "\r\n".
        string[] fields = (value ?? "").Replace("\r", "").Split('\n');
        IsValid = fields.Length >= 2 && fields[0].Length > 0;
        if (!IsValid)
            return;
        PrinterName = fields[0];
        PrintMethod = fields[1] == "client" ? PrintMethod.ClientPrinters : fields[1] == "pdf" ? PrintMethod.PDF : PrintMethod.BarTender;
        string third = fields.Length > 2 ? fields[2] : "";
        PrintToPort = third == "port";
        ServerPrinter = PrintToPort ? "" : third;
    }

    public bool IsValid { get; private set; }
    public PrintMethod PrintMethod { get; private set; }
    public string PrinterName { get; private set; }
    public string ServerPrinter { get; private set; }
    public bool PrintToPort { get; private set; }
}
