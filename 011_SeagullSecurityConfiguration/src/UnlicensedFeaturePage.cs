using System.Windows.Forms;

namespace Seagull.Security.Configuration
{
   //
   // Child pages of the security admin dialog
   //
   internal partial class UnlicensedFeaturePage : UserControl
   {
      //
      // Construction
      //
      public UnlicensedFeaturePage()
      {
         InitializeComponent();
      }

      //
      // Public methods
      //
      public string Message
      {
         // Write-only. It replaces the centred label's text.
         set { labelMessage.Text = value; }
      }
   }
}
