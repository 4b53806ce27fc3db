using System.Windows.Forms;

namespace Seagull.Framework.Controls
{
    /// <summary>
    /// Base class of the suite's dialogs and windows.
    /// </summary>
    public class FrameworkForm : Form
    {
    }
}
