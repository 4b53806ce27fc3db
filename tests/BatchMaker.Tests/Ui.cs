using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using static Members;

namespace BatchMaker.Tests
{
    /// <summary>Reaches the program's private parts, and makes label formats of the engine stand-in.</summary>
    static class Ui
    {
        /// <summary>A new folder that is also the engine stand-in's (its printer Shipping is there).</summary>
        public static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "bm-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Environment.SetEnvironmentVariable("BARTENDER_STANDIN", dir);
            File.WriteAllText(Path.Combine(dir, "printers.txt"), "Shipping;Label Driver;USB001\n");
            return dir;
        }

        /// <summary>A label format of the engine stand-in that prints on the printer.</summary>
        public static string NewFormat(string dir, string name, string printer = "Shipping")
        {
            string file = Path.Combine(dir, name);
            File.WriteAllText(file, "LABEL FORMAT\nPrinter=" + printer + "\n");
            return file;
        }

        /// <summary>The main window, shown, as Main makes it.</summary>
        public static MainForm Open()
        {
            MainForm form = new MainForm();
            form.Show();
            Application.DoEvents();
            return form;
        }

        public static ListView List(MainForm form)
        {
            return Get<ListView>(form, "_list");
        }

        public static void Select(MainForm form, params int[] rows)
        {
            foreach (ListViewItem item in List(form).Items)
                item.Selected = Array.IndexOf(rows, item.Index) >= 0;
            Application.DoEvents();
        }

        public static string[] Names(MainForm form)
        {
            return form.Batch.LabelFormats.ConvertAll(f => f.ToString()).ToArray();
        }
    }
}
