// Stand-in for the browser print client's COM interface (namespace BarTenderPrintClientWPS) that the web
// site uses on the server for PDF printing. Its print-to-file licence is always refused: there is no
// licence here, and CreatePrintToFileLicense hands back none. DecryptPrintFile leaves the file as it
// is: the engine stand-in writes its print files unencrypted.
using System.IO;

namespace BarTenderPrintClientWPS
{
    public interface IPrinter
    {
        /// <summary>Asks for a licence to print to a file on the printer; refused: returns false, licence empty.</summary>
        bool CreatePrintToFileLicense(string printerName, out string license);

        /// <summary>Turns a print file of the printer back into plain printer code, in place.</summary>
        void DecryptPrintFile(string printerName, string fileName);
    }

    public interface Printer : IPrinter
    {
    }

    public class PrinterClass : Printer
    {
        public bool CreatePrintToFileLicense(string printerName, out string license)
        {
            license = "";
            return false;
        }

        public void DecryptPrintFile(string printerName, string fileName)
        {
            if (!File.Exists(fileName))
            {
                throw new FileNotFoundException("No print file.", fileName);
            }
        }
    }
}
