using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using AxXtremeReportControl;
using XtremeReportControl;
using static Members;

namespace Seagull.Security.Configuration.Tests
{
    /// <summary>Reaches the console's private parts, and points its settings at a folder of the test's own.</summary>
    static class Ui
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        /// <summary>A new folder for the local settings file; returns the file's path.</summary>
        public static string NewLocalFile(string xml = null)
        {
            string dir = Path.Combine(Path.GetTempPath(), "sc-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, "SecuritySettings.xml");
            if (StorageManager.LocalFile != file)
                typeof(StorageManager).GetField("_localFile", Any).SetValue(null, file);
            if (xml != null)
                File.WriteAllText(file, xml);
            return file;
        }

        /// <summary>Left or right click in the middle of the cell of the row in the column.</summary>
        public static void ClickCell(PermissonReportControl control, ReportRow row, int column, MouseButtons button = MouseButtons.Left)
        {
            AxReportControl report = Get<AxReportControl>(control, "reportControl");
            Rectangle cell = (Rectangle)Call(report, "CellBounds", row, report.Columns[column]);
            int x = button == MouseButtons.Left ? cell.X + cell.Width / 2 : cell.X + 2;
            Call(report, "OnMouseDown", new MouseEventArgs(button, 1, x, cell.Y + cell.Height / 2, 0));
        }

        /// <summary>The row of the permission, or the group row with the caption.</summary>
        public static ReportRow Row(PermissonReportControl control, object tag)
        {
            foreach (ReportRow row in Get<AxReportControl>(control, "reportControl").Rows)
                if (row.GroupRow ? row.GroupCaption.Equals(tag) : row.Record.Tag.Equals(tag))
                    return row;
            return null;
        }
    }
}
