/*
 * Base for print wizard pages: it holds the wizard reference, and its navigation methods forward
 * to the wizard when that reference is set and do nothing while it is null. PageEntered is an
 * empty hook for pages to override.
 */
using System.Windows.Controls;

namespace PrintStation.UI.PrintWizard
{
    /// <summary>
    /// Base class for the pages shown by the print wizard.
    /// </summary>
    public class PrintWizardPageItem : Page
    {
        #region Construction
        public PrintWizardPageItem()
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Null until assigned from outside the page.
        /// </summary>
        public IPrintWizard IPrintWizard
        {
            get;
            set;
        }
        #endregion

        #region Public Members
        /// <summary>
        /// Empty here; PrintLabelFormatPage overrides it to raise its Initialize event.
        /// </summary>
        public virtual void PageEntered()
        {
        }

        public void NextPage()
        {
            if (this.IPrintWizard != null)
            {
                this.IPrintWizard.NextPage();
            }
        }

        public void PreviousPage()
        {
            if (this.IPrintWizard != null)
            {
                this.IPrintWizard.PreviousPage();
            }
        }

        public void Finish()
        {
            if (this.IPrintWizard != null)
            {
                this.IPrintWizard.Finish();
            }
        }

        public void Cancel()
        {
            if (this.IPrintWizard != null)
            {
                this.IPrintWizard.Cancel();
            }
        }

        public void Preview()
        {
            if (this.IPrintWizard != null)
            {
                this.IPrintWizard.Preview();
            }
        }
        #endregion
    }
}
