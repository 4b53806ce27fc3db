/*
 * Wizard step used for both no-rights pages; it always reports the UnprivilegedUser step ID and
 * accepts entry unless the base step refuses or the call is a refresh.
 */
using System.Windows.Forms;

using Seagull.BtSystem.Client;
using Seagull.BtSystem.UI;
using Seagull.BtSystem.UI.Properties;

namespace Seagull.BtSystem.Wizard.LogDb
{
 internal class UnprivilegedUserStep : BaseWizardStep
 {
  public UnprivilegedUserStep(IWizardPage page)
   : base(EWizardSteps.UnprivilegedUser, page)
  {
  }

  public override bool OnEnter(ENavigation direction, bool bRefresh)
  {
   if (!base.OnEnter(direction, bRefresh))
   {
    return false;
   }
   if (bRefresh)
   {
    return false;
   }
   return true;
  }
  
 }

}
