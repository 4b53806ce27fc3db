using System;

namespace Seagull.Security.Configuration
{
   /// <summary>
   /// Raised by a page of the console after it has changed the document it edits.
   /// </summary>
   public delegate void ModifiedEventHandler(object sender, EventArgs e);
}
