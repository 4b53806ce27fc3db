/*
 * A named list type that holds the print wizard's page items.
 */
using System.Collections.Generic;

namespace PrintStation.UI.PrintWizard
{
   public class PrintWizardPageCollection : List<PrintWizardPageItem>
   {
      public PrintWizardPageCollection() : base()
      { 
      }
   }
}
