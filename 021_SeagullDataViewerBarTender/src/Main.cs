using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraPrinting;

using Seagull.BtSystem.DevExpressUtil;


namespace Seagull.DataViewer.BarTender {
	internal partial class Main : BasePluginMainControl {

		private bool GetFocusedPrintJob(SGridView theView, int focusedRowHandle) {
			// Cleared first so that a false return never leaves the previous row's job in place.
			m_currentPrintJob = null;
			int printJobID = DxGridUtility.GetIntCellValue(theView, focusedRowHandle, "PrintJobID");
			// int.MinValue is taken to mean the row has no print job.
			if (printJobID == int.MinValue) return false;

			m_currentPrintJob = new DxPrintJobInfo(printJobID);
			m_currentPrintJob.LabelRows = DxGridUtility.GetIntCellValue(theView, focusedRowHandle, "LabelRows");
			m_currentPrintJob.LabelColumns = DxGridUtility.GetIntCellValue(theView, focusedRowHandle, "LabelColumns");
			return true;
		}



		protected override void Dispose( bool disposing ) {
			// Components are released only on an explicit Dispose, not from the finalizer.
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
	}
}
