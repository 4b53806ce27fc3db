/*
 * Renders tool strips with a WhidbeyColorTable, but switches that table to system colors on newer
 * Windows.
 */
using System;
using System.Windows.Forms;

namespace EventSystem.Configuration.Controls
{
    class WhidbeyToolStripRenderer : ToolStripProfessionalRenderer
    {
        #region Public Methods

        /// <summary>
        /// Initializes a new instance of the WhidbeyToolStripRenderer class.
        /// </summary>
        public WhidbeyToolStripRenderer()
            : base( new WhidbeyColorTable() )
        {
            // Major version 6 covers Windows Vista and later, so older systems keep the custom
            // palette.
            if( Environment.OSVersion.Version.Major >= 6 )
            {
                ColorTable.UseSystemColors = true;
            }
        }

        #endregion
    }
}
