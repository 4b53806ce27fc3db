/*
 * Shows results in a dialog whose grid binds the Severity, Id and Text fields of whatever
 * DataSource is assigned, with an optional caption.
 */
using System.Windows.Forms;

using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraEditors.Repository;

using Seagull.Framework.Controls;

namespace BatchMaker
{
  public partial class PrintResultForm : FrameworkForm
  {
    #region	Constructors
    public PrintResultForm()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Chains to the default constructor first, so the layout exists before the title is set.
    /// </summary>
    public PrintResultForm(string title)
      : this()
    {
      this.Text = title;
    }
    #endregion	//	Constructors

    #region	Public Properties
    /// <summary>
    /// Passed straight through to the grid, which shows the new rows as soon as this is set.
    /// </summary>
    public object DataSource
    {
      get { return m_resultsGridControl.DataSource; }
      set { m_resultsGridControl.DataSource = value; }
    }
    #endregion	//	Public Properties
  }
}
