// Stand-in for the Codejock ReportControl interop assembly (XtremeReportControl): the event
// interfaces, enums and the types that part 012's wrappers only name in signatures. The working
// model of the control is in ReportControl.cs and ReportModel.cs.
namespace XtremeReportControl
{
    /// <summary>Event sink of the report control: the notifications the stand-in raises.</summary>
    public interface _DReportControlEvents
    {
        void ItemCheck(ReportRow row, ReportRecordItem item);
        void MouseDown(short button, short shift, int x, int y);
        void MouseUp(short button, short shift, int x, int y);
    }

    public interface _DFieldChooserEvents
    {
        void SelectionChanged();
    }

    /// <summary>The field chooser's dispatch interface; nothing implements it here (no OCX).</summary>
    public interface _DFieldChooser
    {
        int hWnd { get; set; }
        bool Enabled { get; set; }
        short BorderStyle { get; set; }
        short Appearance { get; set; }
        bool SortAscending { get; set; }
        ReportColumn SelectedItem { get; }
        void AboutBox();
    }

    public enum XTPReportBorderStyle { xtpReportBorderOffice2003, xtpReportBorderSingleLine }
    public enum XTPReportColumnStyle { xtpColumnExplorer }
    public enum XTPColumnAlignment { xtpAlignmentLeft, xtpAlignmentCenter, xtpAlignmentIconCenter, xtpColumnIconCenter }
    public enum XTPImageState { xtpImageNormal }
    public enum XTPReportGridStyle { xtpGridNoLines, xtpGridSolid }
    public enum XTPReportHitTestInfoCode { xtpHitTestUnknown, xtpHitTestHeader, xtpHitTestReportArea }
    public enum XTPReportColumnOrderChangedReason { }

    // Named only in the signatures of events the stand-in never raises.
    public class DataObject { }
    public class ReportToolTipInfo { }
    public class ReportRecordItemConstraint { }
    public class ReportItemControl { }
    public class ReportRecordItemMetrics { }
    public class ReportInplaceButton { }
    /// <summary>Property exchange of the OCX's persisted state; the stand-in persists nothing.</summary>
    public class PropExchange { }
}
