using System.Drawing;
using System.Windows.Forms;

namespace EventSystem.Configuration.Controls
{
    /// <summary>
    /// The colours of the target list's tool strip: the light blue-grey of the Visual Studio 2005
    /// ("Whidbey") tool bars. Where UseSystemColors is set, the system colours apply instead.
    /// </summary>
    class WhidbeyColorTable : ProfessionalColorTable
    {
        public override Color ToolStripGradientBegin
        {
            get { return UseSystemColors ? base.ToolStripGradientBegin : Color.FromArgb(250, 249, 245); }
        }

        public override Color ToolStripGradientMiddle
        {
            get { return UseSystemColors ? base.ToolStripGradientMiddle : Color.FromArgb(236, 233, 224); }
        }

        public override Color ToolStripGradientEnd
        {
            get { return UseSystemColors ? base.ToolStripGradientEnd : Color.FromArgb(193, 190, 179); }
        }

        public override Color ToolStripBorder
        {
            get { return UseSystemColors ? base.ToolStripBorder : Color.FromArgb(163, 163, 124); }
        }
    }
}
