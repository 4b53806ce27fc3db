using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

[assembly: InternalsVisibleTo("BatchMaker.Tests")]

namespace BatchMaker
{
    static class Program
    {
        /// <summary>
        /// BatchMaker [file] opens the batch file; BatchMaker /P file prints it and ends (the shell's
        /// open and print commands that BatchMakerInstaller registers).
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // The saved language applies before any window is made.
            System.Globalization.CultureInfo culture = GeneralPreferences.CurrentCulture;

            MainForm form = new MainForm();
            bool print = args.Length == 2 && args[0].Equals("/P", StringComparison.OrdinalIgnoreCase);
            if (args.Length == 1 || print)
            {
                form.Shown += delegate
                {
                    form.LoadFile(args[args.Length - 1]);
                    if (print)
                    {
                        form.Print();
                        form.Close();
                    }
                };
            }
            Application.Run(form);
        }
    }
}
