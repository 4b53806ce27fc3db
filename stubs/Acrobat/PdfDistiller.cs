// Stand-in for Acrobat Distiller's COM interop (namespace ACRODISTXLib). Not Acrobat: FileToPDF hands the
// conversion of a PostScript file to ghostscript's ps2pdf (Debian package ghostscript), found on the PATH.
using System;
using System.Diagnostics;
using System.IO;

namespace ACRODISTXLib
{
    public interface IPdfDistiller
    {
        /// <summary>Converts a PostScript file into a PDF file; 1 on success, 0 on failure.</summary>
        short FileToPDF(string inputPostScript, string outputPDF, string jobOptions);
    }

    public class PdfDistillerClass : IPdfDistiller
    {
        /// <summary>Whether the converter (ps2pdf) is on this machine.</summary>
        public static bool IsInstalled
        {
            get
            {
                foreach (string folder in (Environment.GetEnvironmentVariable("PATH") ?? "").Split(Path.PathSeparator))
                {
                    if (folder.Length > 0 && File.Exists(Path.Combine(folder, "ps2pdf")))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public short FileToPDF(string inputPostScript, string outputPDF, string jobOptions)
        {
            ProcessStartInfo start = new ProcessStartInfo("ps2pdf", "\"" + inputPostScript + "\" \"" + outputPDF + "\"");
            start.UseShellExecute = false;
            start.RedirectStandardError = true;
            using (Process process = Process.Start(start))
            {
                process.StandardError.ReadToEnd();
                process.WaitForExit();
                return (short)(process.ExitCode == 0 && File.Exists(outputPDF) ? 1 : 0);
            }
        }
    }
}
