/*
 * Turns the report control's notifications into .NET events through three parts per notification:
 * an argument class with one public field per parameter, a public event on the AxReportControl
 * partial class, and an internal RaiseOn method that invokes that event. The code raising a
 * notification builds one argument object and passes it to the matching RaiseOn method, which
 * hands that same instance to every subscribed handler in subscription order. Handlers can
 * overwrite the public fields, and the raiser sees the last value written once the call returns.
 * Several notifications come in pairs whose V-suffixed class types some parameters as object
 * instead of bool, int, string or short. Four notifications carry no data and use plain
 * EventHandler with EventArgs.
 */
using System;
using XtremeReportControl;

namespace AxXtremeReportControl
{
	#region Event Classes

	/// <summary>
	/// The arguments of one notification, as AxReportControlEventMulticaster receives them. Public
	/// fields carry the parameter names; the ones the multicaster copies back (doDefault, effect,
	/// cancel, newValue, height, keyCode, strText, cancelOperation) are read after the handlers ran.
	/// </summary>
	public class _DReportControlEvents_EditCanceledEvent
	{
		/// <summary>
		/// Every field is public and writable, so a handler can replace row, column or item.
		/// Because all handlers receive this one instance, a later handler sees whatever an earlier
		/// one stored.
		/// </summary>
		public ReportRow row; public ReportColumn column; public ReportRecordItem item;
		/// <summary>
		/// The constructor only stores its arguments: nothing is checked, so a null row, column or
		/// item stays null and every handler must cope with it.
		/// </summary>
		public _DReportControlEvents_EditCanceledEvent(ReportRow row, ReportColumn column, ReportRecordItem item) { this.row = row; this.column = column; this.item = item; }
	}

	/// <summary>
	/// The link position arrives as a plain int with no range check here, so a handler that indexes
	/// a collection with hyperlinkIndex must test the bounds itself.
	/// </summary>
	public class _DReportControlEvents_HyperlinkClickEvent
	{
		public ReportRow row; public ReportRecordItem item; public int hyperlinkIndex;
		public _DReportControlEvents_HyperlinkClickEvent(ReportRow row, ReportRecordItem item, int hyperlinkIndex) { this.row = row; this.item = item; this.hyperlinkIndex = hyperlinkIndex; }
	}

	/// <summary>
	/// The drawing area comes as four separate ints rather than a rectangle, so its width is right
	/// - left (left 10 and right 110 give 100) and its height is bottom - top. doDefault is typed
	/// bool here.
	/// </summary>
	public class _DReportControlEvents_DrawPreviewItemEvent
	{
		public ReportRow row; public ReportRecordItem item; public int hDC; public int left; public int top; public int right; public int bottom; public bool doDefault;
		public _DReportControlEvents_DrawPreviewItemEvent(ReportRow row, ReportRecordItem item, int hDC, int left, int top, int right, int bottom, bool doDefault) { this.row = row; this.item = item; this.hDC = hDC; this.left = left; this.top = top; this.right = right; this.bottom = bottom; this.doDefault = doDefault; }
	}

	/// <summary>
	/// Same fields as _DReportControlEvents_DrawPreviewItemEvent, except that doDefault is object.
	/// A handler assigning true stores a boxed bool, whereas a boxed int 1 would make any later
	/// (bool) cast throw InvalidCastException.
	/// </summary>
	public class _DReportControlEvents_DrawPreviewItemVEvent
	{
		public ReportRow row; public ReportRecordItem item; public int hDC; public int left; public int top; public int right; public int bottom; public object doDefault;
		public _DReportControlEvents_DrawPreviewItemVEvent(ReportRow row, ReportRecordItem item, int hDC, int left, int top, int right, int bottom, object doDefault) { this.row = row; this.item = item; this.hDC = hDC; this.left = left; this.top = top; this.right = right; this.bottom = bottom; this.doDefault = doDefault; }
	}

	/// <summary>
	/// Holds the cell's row, column and item plus a ReportRecordItemConstraint. There is no cancel
	/// or result field, so a handler can only read these references or replace them.
	/// </summary>
	public class _DReportControlEvents_ConstraintSelectingEvent
	{
		public ReportRow row; public ReportColumn column; public ReportRecordItem item; public ReportRecordItemConstraint constraint;
		public _DReportControlEvents_ConstraintSelectingEvent(ReportRow row, ReportColumn column, ReportRecordItem item, ReportRecordItemConstraint constraint) { this.row = row; this.column = column; this.item = item; this.constraint = constraint; }
	}

	/// <summary>
	/// effect is an int that handlers share. If the first handler sets it to 1 and a second sets it
	/// to 0, the raiser reads 0, because the last write wins and nothing combines the values. state
	/// is a short, while x and y are ints.
	/// </summary>
	public class _DReportControlEvents_OLEDragOverEvent
	{
		public DataObject data; public int effect; public short button; public short shift; public int x; public int y; public short state;
		public _DReportControlEvents_OLEDragOverEvent(DataObject data, int effect, short button, short shift, int x, int y, short state) { this.data = data; this.effect = effect; this.button = button; this.shift = shift; this.x = x; this.y = y; this.state = state; }
	}

	/// <summary>
	/// Same layout as the drag-over arguments without state. effect is again the only plain value a
	/// handler would overwrite.
	/// </summary>
	public class _DReportControlEvents_OLEDragDropEvent
	{
		public DataObject data; public int effect; public short button; public short shift; public int x; public int y;
		public _DReportControlEvents_OLEDragDropEvent(DataObject data, int effect, short button, short shift, int x, int y) { this.data = data; this.effect = effect; this.button = button; this.shift = shift; this.x = x; this.y = y; }
	}

	/// <summary>
	/// The single field is public, so a handler may assign a different ReportToolTipInfo, and any
	/// later handler then receives that replacement instead of the original.
	/// </summary>
	public class _DReportControlEvents_GetToolTipInfoEvent
	{
		public ReportToolTipInfo toolTipInfo;
		public _DReportControlEvents_GetToolTipInfoEvent(ReportToolTipInfo toolTipInfo) { this.toolTipInfo = toolTipInfo; }
	}

	/// <summary>
	/// Holds the target record, the dropped records and an above flag.
	/// </summary>
	public class _DReportControlEvents_RecordsDroppedEvent
	{
		public ReportRecord targetRecord; public ReportRecords records; public bool above;
		public _DReportControlEvents_RecordsDroppedEvent(ReportRecord targetRecord, ReportRecords records, bool above) { this.targetRecord = targetRecord; this.records = records; this.above = above; }
	}

	/// <summary>
	/// Field for field the same layout as _DReportControlEvents_RecordsDroppedEvent, yet the two
	/// classes are unrelated, so an instance of one cannot be passed where the other is expected.
	/// </summary>
	public class _DReportControlEvents_DropRecordsExEvent
	{
		public ReportRecord targetRecord; public ReportRecords records; public bool above;
		public _DReportControlEvents_DropRecordsExEvent(ReportRecord targetRecord, ReportRecords records, bool above) { this.targetRecord = targetRecord; this.records = records; this.above = above; }
	}

	/// <summary>
	/// cancel starts as the value the constructor received. With two handlers, if the first sets it
	/// to true and the second leaves it alone, it stays true. If the second then sets it to false,
	/// the raiser sees false, since nothing ORs the handlers' answers together.
	/// </summary>
	public class _DReportControlEvents_FocusChangingEvent
	{
		public ReportRow newRow; public ReportColumn newColumn; public ReportRecordItem newItem; public bool cancel;
		public _DReportControlEvents_FocusChangingEvent(ReportRow newRow, ReportColumn newColumn, ReportRecordItem newItem, bool cancel) { this.newRow = newRow; this.newColumn = newColumn; this.newItem = newItem; this.cancel = cancel; }
	}

	/// <summary>
	/// The object-typed twin of _DReportControlEvents_FocusChangingEvent: cancel may hold a boxed
	/// bool, null, or any other object a handler assigns, so code reading it cannot assume its type
	/// without checking.
	/// </summary>
	public class _DReportControlEvents_FocusChangingVEvent
	{
		public ReportRow newRow; public ReportColumn newColumn; public ReportRecordItem newItem; public object cancel;
		public _DReportControlEvents_FocusChangingVEvent(ReportRow newRow, ReportColumn newColumn, ReportRecordItem newItem, object cancel) { this.newRow = newRow; this.newColumn = newColumn; this.newItem = newItem; this.cancel = cancel; }
	}

	/// <summary>
	/// Holds the dragged records and dropEffect as an int, with no cancel field, so handlers can
	/// only read or replace the values.
	/// </summary>
	public class _DReportControlEvents_DragDropCompletedEvent
	{
		public ReportRecords records; public int dropEffect;
		public _DReportControlEvents_DragDropCompletedEvent(ReportRecords records, int dropEffect) { this.records = records; this.dropEffect = dropEffect; }
	}

	/// <summary>
	/// Carries the same three references as EditCanceled and ValueChanged but no cancel field. Only
	/// _DReportControlEvents_RequestEditEvent has one among the editing notifications that take
	/// row, column and item alone.
	/// </summary>
	public class _DReportControlEvents_BeginEditEvent
	{
		public ReportRow row; public ReportColumn column; public ReportRecordItem item;
		public _DReportControlEvents_BeginEditEvent(ReportRow row, ReportColumn column, ReportRecordItem item) { this.row = row; this.column = column; this.item = item; }
	}

	/// <summary>
	/// newValue is a string that handlers may rewrite. If a handler replaces " abc " with "abc",
	/// the raiser reads "abc" after the call, and setting cancel to true travels back the same way.
	/// </summary>
	public class _DReportControlEvents_InplaceEditChangingEvent
	{
		public ReportRow row; public ReportColumn column; public ReportRecordItem item; public string newValue; public bool cancel;
		public _DReportControlEvents_InplaceEditChangingEvent(ReportRow row, ReportColumn column, ReportRecordItem item, string newValue, bool cancel) { this.row = row; this.column = column; this.item = item; this.newValue = newValue; this.cancel = cancel; }
	}

	/// <summary>
	/// In this twin both newValue and cancel are object, so a handler can store a string, a boxed
	/// value or null in newValue, and a reader must check the type before using it.
	/// </summary>
	public class _DReportControlEvents_InplaceEditChangingVEvent
	{
		public ReportRow row; public ReportColumn column; public ReportRecordItem item; public object newValue; public object cancel;
		public _DReportControlEvents_InplaceEditChangingVEvent(ReportRow row, ReportColumn column, ReportRecordItem item, object newValue, object cancel) { this.row = row; this.column = column; this.item = item; this.newValue = newValue; this.cancel = cancel; }
	}

	/// <summary>
	/// width is passed in, and height is the value a handler writes. For example, a handler wanting
	/// two 20-pixel lines sets height to 2 * 20 = 40, and the raiser reads 40 from this same
	/// object.
	/// </summary>
	public class _DReportControlEvents_MeasurePreviewItemEvent
	{
		public ReportRow row; public int hDC; public int width; public int height;
		public _DReportControlEvents_MeasurePreviewItemEvent(ReportRow row, int hDC, int width, int height) { this.row = row; this.hDC = hDC; this.width = width; this.height = height; }
	}

	/// <summary>
	/// height is object here, so the 40 from the example above would arrive boxed and must be
	/// unboxed as an int by whoever reads it.
	/// </summary>
	public class _DReportControlEvents_MeasurePreviewItemVEvent
	{
		public ReportRow row; public int hDC; public int width; public object height;
		public _DReportControlEvents_MeasurePreviewItemVEvent(ReportRow row, int hDC, int width, object height) { this.row = row; this.hDC = hDC; this.width = width; this.height = height; }
	}

	/// <summary>
	/// Unlike the OLE drag classes, x, y and state are all ints here.
	/// </summary>
	public class _DReportControlEvents_DragOverRecordsEvent
	{
		public ReportRecord targetRecord; public ReportRecords records; public bool above; public int x; public int y; public int state;
		public _DReportControlEvents_DragOverRecordsEvent(ReportRecord targetRecord, ReportRecords records, bool above, int x, int y, int state) { this.targetRecord = targetRecord; this.records = records; this.above = above; this.x = x; this.y = y; this.state = state; }
	}

	/// <summary>
	/// Both widths arrive together, so a handler computing the change subtracts them: a column
	/// widened from 80 to 120 gives newWidth - prevWidth = 40.
	/// </summary>
	public class _DReportControlEvents_ColumnWidthChangedEvent
	{
		public ReportColumn column; public int prevWidth; public int newWidth;
		public _DReportControlEvents_ColumnWidthChangedEvent(ReportColumn column, int prevWidth, int newWidth) { this.column = column; this.prevWidth = prevWidth; this.newWidth = newWidth; }
	}

	/// <summary>
	/// reason is an XTPReportColumnOrderChangedReason enum value, stored as given.
	/// </summary>
	public class _DReportControlEvents_GroupOrderChangedExEvent
	{
		public ReportColumn column; public XTPReportColumnOrderChangedReason reason;
		public _DReportControlEvents_GroupOrderChangedExEvent(ReportColumn column, XTPReportColumnOrderChangedReason reason) { this.column = column; this.reason = reason; }
	}

	/// <summary>
	/// button is the ReportItemControl inside the item, kept alongside its row and item.
	/// </summary>
	public class _DReportControlEvents_ItemButtonClickEvent
	{
		public ReportRow row; public ReportRecordItem item; public ReportItemControl button;
		public _DReportControlEvents_ItemButtonClickEvent(ReportRow row, ReportRecordItem item, ReportItemControl button) { this.row = row; this.item = item; this.button = button; }
	}

	/// <summary>
	/// Carries only the column reference.
	/// </summary>
	public class _DReportControlEvents_ColumnClickEvent
	{
		public ReportColumn column;
		public _DReportControlEvents_ColumnClickEvent(ReportColumn column) { this.column = column; }
	}

	/// <summary>
	/// Same row-and-item layout as the double-click class below, but a distinct type.
	/// </summary>
	public class _DReportControlEvents_RowRClickEvent
	{
		public ReportRow row; public ReportRecordItem item;
		public _DReportControlEvents_RowRClickEvent(ReportRow row, ReportRecordItem item) { this.row = row; this.item = item; }
	}

	/// <summary>
	/// Holds only the row and item references, with nothing a handler is expected to write back.
	/// </summary>
	public class _DReportControlEvents_RowDblClickEvent
	{
		public ReportRow row; public ReportRecordItem item;
		public _DReportControlEvents_RowDblClickEvent(ReportRow row, ReportRecordItem item) { this.row = row; this.item = item; }
	}

	/// <summary>
	/// keyCode and shift are shorts, and there is no cancel field. Only the PreviewKeyDown pair
	/// lets a handler veto a key.
	/// </summary>
	public class _DReportControlEvents_KeyDownEvent
	{
		public short keyCode; public short shift;
		public _DReportControlEvents_KeyDownEvent(short keyCode, short shift) { this.keyCode = keyCode; this.shift = shift; }
	}

	/// <summary>
	/// Field for field the same as _DReportControlEvents_KeyDownEvent, but a separate class.
	/// </summary>
	public class _DReportControlEvents_KeyUpEvent
	{
		public short keyCode; public short shift;
		public _DReportControlEvents_KeyUpEvent(short keyCode, short shift) { this.keyCode = keyCode; this.shift = shift; }
	}

	/// <summary>
	/// Holds only the row and item, with no field for a new checked value.
	/// </summary>
	public class _DReportControlEvents_ItemCheckEvent
	{
		public ReportRow row; public ReportRecordItem item;
		public _DReportControlEvents_ItemCheckEvent(ReportRow row, ReportRecordItem item) { this.row = row; this.item = item; }
	}

	/// <summary>
	/// metrics is a ReportRecordItemMetrics reference carried with its row and item.
	/// </summary>
	public class _DReportControlEvents_BeforeDrawRowEvent
	{
		public ReportRow row; public ReportRecordItem item; public ReportRecordItemMetrics metrics;
		public _DReportControlEvents_BeforeDrawRowEvent(ReportRow row, ReportRecordItem item, ReportRecordItemMetrics metrics) { this.row = row; this.item = item; this.metrics = metrics; }
	}

	/// <summary>
	/// Same column-and-reason layout as _DReportControlEvents_GroupOrderChangedExEvent.
	/// </summary>
	public class _DReportControlEvents_ColumnOrderChangedExEvent
	{
		public ReportColumn column; public XTPReportColumnOrderChangedReason reason;
		public _DReportControlEvents_ColumnOrderChangedExEvent(ReportColumn column, XTPReportColumnOrderChangedReason reason) { this.column = column; this.reason = reason; }
	}

	/// <summary>
	/// Has no newValue or cancel, unlike _DReportControlEvents_ValueChangingEvent, so nothing here
	/// can change or stop the edit.
	/// </summary>
	public class _DReportControlEvents_ValueChangedEvent
	{
		public ReportRow row; public ReportColumn column; public ReportRecordItem item;
		public _DReportControlEvents_ValueChangedEvent(ReportRow row, ReportColumn column, ReportRecordItem item) { this.row = row; this.column = column; this.item = item; }
	}

	/// <summary>
	/// Carries only the ReportInplaceButton reference.
	/// </summary>
	public class _DReportControlEvents_InplaceButtonDownEvent
	{
		public ReportInplaceButton button;
		public _DReportControlEvents_InplaceButtonDownEvent(ReportInplaceButton button) { this.button = button; }
	}

	/// <summary>
	/// The three mouse classes share this layout: button and shift as shorts, x and y as ints.
	/// </summary>
	public class _DReportControlEvents_MouseMoveEvent
	{
		public short button; public short shift; public int x; public int y;
		public _DReportControlEvents_MouseMoveEvent(short button, short shift, int x, int y) { this.button = button; this.shift = shift; this.x = x; this.y = y; }
	}

	/// <summary>
	/// Same fields as the mouse-move arguments.
	/// </summary>
	public class _DReportControlEvents_MouseDownEvent
	{
		public short button; public short shift; public int x; public int y;
		public _DReportControlEvents_MouseDownEvent(short button, short shift, int x, int y) { this.button = button; this.shift = shift; this.x = x; this.y = y; }
	}

	/// <summary>
	/// Same fields as the mouse-move arguments.
	/// </summary>
	public class _DReportControlEvents_MouseUpEvent
	{
		public short button; public short shift; public int x; public int y;
		public _DReportControlEvents_MouseUpEvent(short button, short shift, int x, int y) { this.button = button; this.shift = shift; this.x = x; this.y = y; }
	}

	/// <summary>
	/// Same as the preview drawing arguments plus column. The rectangle is again four ints, so
	/// right - left gives the width.
	/// </summary>
	public class _DReportControlEvents_DrawItemEvent
	{
		public ReportRow row; public ReportColumn column; public ReportRecordItem item; public int hDC; public int left; public int top; public int right; public int bottom; public bool doDefault;
		public _DReportControlEvents_DrawItemEvent(ReportRow row, ReportColumn column, ReportRecordItem item, int hDC, int left, int top, int right, int bottom, bool doDefault) { this.row = row; this.column = column; this.item = item; this.hDC = hDC; this.left = left; this.top = top; this.right = right; this.bottom = bottom; this.doDefault = doDefault; }
	}

	/// <summary>
	/// doDefault is object in this twin, with the same boxing rule as
	/// _DReportControlEvents_DrawPreviewItemVEvent.
	/// </summary>
	public class _DReportControlEvents_DrawItemVEvent
	{
		public ReportRow row; public ReportColumn column; public ReportRecordItem item; public int hDC; public int left; public int top; public int right; public int bottom; public object doDefault;
		public _DReportControlEvents_DrawItemVEvent(ReportRow row, ReportColumn column, ReportRecordItem item, int hDC, int left, int top, int right, int bottom, object doDefault) { this.row = row; this.column = column; this.item = item; this.hDC = hDC; this.left = left; this.top = top; this.right = right; this.bottom = bottom; this.doDefault = doDefault; }
	}

	/// <summary>
	/// Same shape as the preview measuring class: width is input, height is what a handler writes.
	/// </summary>
	public class _DReportControlEvents_MeasureRowEvent
	{
		public ReportRow row; public int hDC; public int width; public int height;
		public _DReportControlEvents_MeasureRowEvent(ReportRow row, int hDC, int width, int height) { this.row = row; this.hDC = hDC; this.width = width; this.height = height; }
	}

	/// <summary>
	/// height is object, so a handler's int arrives boxed.
	/// </summary>
	public class _DReportControlEvents_MeasureRowVEvent
	{
		public ReportRow row; public int hDC; public int width; public object height;
		public _DReportControlEvents_MeasureRowVEvent(ReportRow row, int hDC, int width, object height) { this.row = row; this.hDC = hDC; this.width = width; this.height = height; }
	}

	/// <summary>
	/// Carries only the row.
	/// </summary>
	public class _DReportControlEvents_RowExpandedEvent
	{
		public ReportRow row;
		public _DReportControlEvents_RowExpandedEvent(ReportRow row) { this.row = row; }
	}

	/// <summary>
	/// cancel is a bool that handlers share, with the same last-write-wins rule as focus changing.
	/// </summary>
	public class _DReportControlEvents_RequestEditEvent
	{
		public ReportRow row; public ReportColumn column; public ReportRecordItem item; public bool cancel;
		public _DReportControlEvents_RequestEditEvent(ReportRow row, ReportColumn column, ReportRecordItem item, bool cancel) { this.row = row; this.column = column; this.item = item; this.cancel = cancel; }
	}

	/// <summary>
	/// cancel is object here, and reading it as bool requires an unboxing cast.
	/// </summary>
	public class _DReportControlEvents_RequestEditVEvent
	{
		public ReportRow row; public ReportColumn column; public ReportRecordItem item; public object cancel;
		public _DReportControlEvents_RequestEditVEvent(ReportRow row, ReportColumn column, ReportRecordItem item, object cancel) { this.row = row; this.column = column; this.item = item; this.cancel = cancel; }
	}

	/// <summary>
	/// Even without a V suffix, cancelOperation is object while strText is string. A handler can
	/// rewrite strText, and the raiser sees the new text after the call.
	/// </summary>
	public class _DReportControlEvents_BeforeCopyToTextEvent
	{
		public ReportRecord record; public string strText; public object cancelOperation;
		public _DReportControlEvents_BeforeCopyToTextEvent(ReportRecord record, string strText, object cancelOperation) { this.record = record; this.strText = strText; this.cancelOperation = cancelOperation; }
	}

	/// <summary>
	/// Same layout as _DReportControlEvents_BeforeCopyToTextEvent, with strText and cancelOperation
	/// both writable.
	/// </summary>
	public class _DReportControlEvents_BeforePasteFromTextEvent
	{
		public ReportRecord record; public string strText; public object cancelOperation;
		public _DReportControlEvents_BeforePasteFromTextEvent(ReportRecord record, string strText, object cancelOperation) { this.record = record; this.strText = strText; this.cancelOperation = cancelOperation; }
	}

	/// <summary>
	/// Like the text-paste class but with no strText, only the record and an object-typed
	/// cancelOperation.
	/// </summary>
	public class _DReportControlEvents_BeforePasteEvent
	{
		public ReportRecord record; public object cancelOperation;
		public _DReportControlEvents_BeforePasteEvent(ReportRecord record, object cancelOperation) { this.record = record; this.cancelOperation = cancelOperation; }
	}

	/// <summary>
	/// newValue is already object in the typed version, so this pair differs only in cancel: bool
	/// here.
	/// </summary>
	public class _DReportControlEvents_ValueChangingEvent
	{
		public ReportRow row; public ReportColumn column; public ReportRecordItem item; public object newValue; public bool cancel;
		public _DReportControlEvents_ValueChangingEvent(ReportRow row, ReportColumn column, ReportRecordItem item, object newValue, bool cancel) { this.row = row; this.column = column; this.item = item; this.newValue = newValue; this.cancel = cancel; }
	}

	/// <summary>
	/// Here cancel is object as well.
	/// </summary>
	public class _DReportControlEvents_ValueChangingVEvent
	{
		public ReportRow row; public ReportColumn column; public ReportRecordItem item; public object newValue; public object cancel;
		public _DReportControlEvents_ValueChangingVEvent(ReportRow row, ReportColumn column, ReportRecordItem item, object newValue, object cancel) { this.row = row; this.column = column; this.item = item; this.newValue = newValue; this.cancel = cancel; }
	}

	/// <summary>
	/// keyCode and shift are shorts, and cancel is a bool a handler can set.
	/// </summary>
	public class _DReportControlEvents_PreviewKeyDownEvent
	{
		public short keyCode; public short shift; public bool cancel;
		public _DReportControlEvents_PreviewKeyDownEvent(short keyCode, short shift, bool cancel) { this.keyCode = keyCode; this.shift = shift; this.cancel = cancel; }
	}

	/// <summary>
	/// keyCode becomes object in this twin while shift stays short, so a reader must unbox keyCode
	/// before comparing it with a key number.
	/// </summary>
	public class _DReportControlEvents_PreviewKeyDownVEvent
	{
		public object keyCode; public short shift; public object cancel;
		public _DReportControlEvents_PreviewKeyDownVEvent(object keyCode, short shift, object cancel) { this.keyCode = keyCode; this.shift = shift; this.cancel = cancel; }
	}

	/// <summary>
	/// Holds only the records being dragged.
	/// </summary>
	public class _DReportControlEvents_BeginDragEvent
	{
		public ReportRecords records;
		public _DReportControlEvents_BeginDragEvent(ReportRecords records) { this.records = records; }
	}

	/// <summary>
	/// Holds only a ReportRecords reference, with no target record or above flag, unlike
	/// _DReportControlEvents_DropRecordsExEvent.
	/// </summary>
	public class _DReportControlEvents_DropRecordsEvent
	{
		public ReportRecords records;
		public _DReportControlEvents_DropRecordsEvent(ReportRecords records) { this.records = records; }
	}
	#endregion

	#region AxReportControl Events

	public partial class AxReportControl
	{
		/// <summary>
		/// One event per notification. Those whose names Control already uses end in "Event"
		/// (MouseDownEvent, KeyDownEvent, ...). RaiseOnXxx does nothing when no handler is subscribed.
		/// </summary>
		public event _DReportControlEvents_EditCanceledEventHandler EditCanceled;
		/// <summary>
		/// Each field-like event is backed by a delegate that stays null until the first handler is
		/// added, which is why every RaiseOn method below uses ?.Invoke.
		/// </summary>
		public event _DReportControlEvents_HyperlinkClickEventHandler HyperlinkClick;
		public event _DReportControlEvents_DrawPreviewItemEventHandler DrawPreviewItem;
		public event _DReportControlEvents_DrawPreviewItemVEventHandler DrawPreviewItemV;
		public event _DReportControlEvents_ConstraintSelectingEventHandler ConstraintSelecting;
		public event _DReportControlEvents_OLEDragOverEventHandler OLEDragOver;
		public event _DReportControlEvents_OLEDragDropEventHandler OLEDragDrop;
		public event _DReportControlEvents_GetToolTipInfoEventHandler GetToolTipInfo;
		public event _DReportControlEvents_RecordsDroppedEventHandler RecordsDropped;
		public event _DReportControlEvents_DropRecordsExEventHandler DropRecordsEx;
		public event _DReportControlEvents_FocusChangingEventHandler FocusChanging;
		public event _DReportControlEvents_FocusChangingVEventHandler FocusChangingV;
		public event _DReportControlEvents_DragDropCompletedEventHandler DragDropCompleted;
		public event _DReportControlEvents_BeginEditEventHandler BeginEdit;
		public event _DReportControlEvents_InplaceEditChangingEventHandler InplaceEditChanging;
		public event _DReportControlEvents_InplaceEditChangingVEventHandler InplaceEditChangingV;
		public event _DReportControlEvents_MeasurePreviewItemEventHandler MeasurePreviewItem;
		public event _DReportControlEvents_MeasurePreviewItemVEventHandler MeasurePreviewItemV;
		public event _DReportControlEvents_DragOverRecordsEventHandler DragOverRecords;
		public event _DReportControlEvents_ColumnWidthChangedEventHandler ColumnWidthChanged;
		/// <summary>
		/// One of four notifications with no data of their own. Subscribers get whatever EventArgs
		/// the raiser passes to RaiseOnGroupOrderChanged.
		/// </summary>
		public event EventHandler GroupOrderChanged;
		public event _DReportControlEvents_GroupOrderChangedExEventHandler GroupOrderChangedEx;
		public event _DReportControlEvents_ItemButtonClickEventHandler ItemButtonClick;
		public event _DReportControlEvents_ColumnClickEventHandler ColumnClick;
		public event _DReportControlEvents_RowRClickEventHandler RowRClick;
		public event _DReportControlEvents_RowDblClickEventHandler RowDblClick;
		public event EventHandler SelectionChanged;
		/// <summary>
		/// Has the "Event" suffix while KeyUp's class and event mirror it. Both take short key
		/// codes.
		/// </summary>
		public event _DReportControlEvents_KeyDownEventHandler KeyDownEvent;
		public event _DReportControlEvents_KeyUpEventHandler KeyUpEvent;
		public event _DReportControlEvents_ItemCheckEventHandler ItemCheck;
		public event _DReportControlEvents_BeforeDrawRowEventHandler BeforeDrawRow;
		public event EventHandler ColumnOrderChanged;
		public event _DReportControlEvents_ColumnOrderChangedExEventHandler ColumnOrderChangedEx;
		public event EventHandler SortOrderChanged;
		public event _DReportControlEvents_ValueChangedEventHandler ValueChanged;
		public event _DReportControlEvents_InplaceButtonDownEventHandler InplaceButtonDown;
		public event _DReportControlEvents_MouseMoveEventHandler MouseMoveEvent;
		public event _DReportControlEvents_MouseDownEventHandler MouseDownEvent;
		public event _DReportControlEvents_MouseUpEventHandler MouseUpEvent;
		public event _DReportControlEvents_DrawItemEventHandler DrawItem;
		public event _DReportControlEvents_DrawItemVEventHandler DrawItemV;
		public event _DReportControlEvents_MeasureRowEventHandler MeasureRow;
		public event _DReportControlEvents_MeasureRowVEventHandler MeasureRowV;
		public event _DReportControlEvents_RowExpandedEventHandler RowExpanded;
		public event _DReportControlEvents_RequestEditEventHandler RequestEdit;
		public event _DReportControlEvents_RequestEditVEventHandler RequestEditV;
		public event _DReportControlEvents_BeforeCopyToTextEventHandler BeforeCopyToText;
		public event _DReportControlEvents_BeforePasteFromTextEventHandler BeforePasteFromText;
		public event _DReportControlEvents_BeforePasteEventHandler BeforePaste;
		public event _DReportControlEvents_ValueChangingEventHandler ValueChanging;
		public event _DReportControlEvents_ValueChangingVEventHandler ValueChangingV;
		public event _DReportControlEvents_PreviewKeyDownEventHandler PreviewKeyDownEvent;
		public event _DReportControlEvents_PreviewKeyDownVEventHandler PreviewKeyDownV;
		public event _DReportControlEvents_BeginDragEventHandler BeginDrag;
		/// <summary>
		/// Last declared event. Each event has exactly one RaiseOn method below with the matching
		/// argument type.
		/// </summary>
		public event _DReportControlEvents_DropRecordsEventHandler DropRecords;

		/// <summary>
		/// ?. reads the delegate once, so a handler that unsubscribes during the call does not stop
		/// this raise. Removing the last handler on another thread between the check and the call
		/// cannot cause a NullReferenceException. If a handler throws, the exception reaches the
		/// caller and the remaining handlers do not run.
		/// </summary>
		internal void RaiseOnEditCanceled(object sender, _DReportControlEvents_EditCanceledEvent e) { EditCanceled?.Invoke(sender, e); }
		internal void RaiseOnHyperlinkClick(object sender, _DReportControlEvents_HyperlinkClickEvent e) { HyperlinkClick?.Invoke(sender, e); }
		internal void RaiseOnDrawPreviewItem(object sender, _DReportControlEvents_DrawPreviewItemEvent e) { DrawPreviewItem?.Invoke(sender, e); }
		internal void RaiseOnDrawPreviewItemV(object sender, _DReportControlEvents_DrawPreviewItemVEvent e) { DrawPreviewItemV?.Invoke(sender, e); }
		internal void RaiseOnConstraintSelecting(object sender, _DReportControlEvents_ConstraintSelectingEvent e) { ConstraintSelecting?.Invoke(sender, e); }
		internal void RaiseOnOLEDragOver(object sender, _DReportControlEvents_OLEDragOverEvent e) { OLEDragOver?.Invoke(sender, e); }
		internal void RaiseOnOLEDragDrop(object sender, _DReportControlEvents_OLEDragDropEvent e) { OLEDragDrop?.Invoke(sender, e); }
		internal void RaiseOnGetToolTipInfo(object sender, _DReportControlEvents_GetToolTipInfoEvent e) { GetToolTipInfo?.Invoke(sender, e); }
		internal void RaiseOnRecordsDropped(object sender, _DReportControlEvents_RecordsDroppedEvent e) { RecordsDropped?.Invoke(sender, e); }
		internal void RaiseOnDropRecordsEx(object sender, _DReportControlEvents_DropRecordsExEvent e) { DropRecordsEx?.Invoke(sender, e); }
		internal void RaiseOnFocusChanging(object sender, _DReportControlEvents_FocusChangingEvent e) { FocusChanging?.Invoke(sender, e); }
		internal void RaiseOnFocusChangingV(object sender, _DReportControlEvents_FocusChangingVEvent e) { FocusChangingV?.Invoke(sender, e); }
		internal void RaiseOnDragDropCompleted(object sender, _DReportControlEvents_DragDropCompletedEvent e) { DragDropCompleted?.Invoke(sender, e); }
		internal void RaiseOnBeginEdit(object sender, _DReportControlEvents_BeginEditEvent e) { BeginEdit?.Invoke(sender, e); }
		internal void RaiseOnInplaceEditChanging(object sender, _DReportControlEvents_InplaceEditChangingEvent e) { InplaceEditChanging?.Invoke(sender, e); }
		internal void RaiseOnInplaceEditChangingV(object sender, _DReportControlEvents_InplaceEditChangingVEvent e) { InplaceEditChangingV?.Invoke(sender, e); }
		internal void RaiseOnMeasurePreviewItem(object sender, _DReportControlEvents_MeasurePreviewItemEvent e) { MeasurePreviewItem?.Invoke(sender, e); }
		internal void RaiseOnMeasurePreviewItemV(object sender, _DReportControlEvents_MeasurePreviewItemVEvent e) { MeasurePreviewItemV?.Invoke(sender, e); }
		internal void RaiseOnDragOverRecords(object sender, _DReportControlEvents_DragOverRecordsEvent e) { DragOverRecords?.Invoke(sender, e); }
		/// <summary>
		/// Passes the same instance to every handler, so a handler that changes prevWidth or
		/// newWidth alters what later handlers read.
		/// </summary>
		internal void RaiseOnColumnWidthChanged(object sender, _DReportControlEvents_ColumnWidthChangedEvent e) { ColumnWidthChanged?.Invoke(sender, e); }
		/// <summary>
		/// Passes e through unchanged; it may be EventArgs.Empty or any subclass the raiser
		/// chooses.
		/// </summary>
		internal void RaiseOnGroupOrderChanged(object sender, EventArgs e) { GroupOrderChanged?.Invoke(sender, e); }
		internal void RaiseOnGroupOrderChangedEx(object sender, _DReportControlEvents_GroupOrderChangedExEvent e) { GroupOrderChangedEx?.Invoke(sender, e); }
		internal void RaiseOnItemButtonClick(object sender, _DReportControlEvents_ItemButtonClickEvent e) { ItemButtonClick?.Invoke(sender, e); }
		internal void RaiseOnColumnClick(object sender, _DReportControlEvents_ColumnClickEvent e) { ColumnClick?.Invoke(sender, e); }
		internal void RaiseOnRowRClick(object sender, _DReportControlEvents_RowRClickEvent e) { RowRClick?.Invoke(sender, e); }
		internal void RaiseOnRowDblClick(object sender, _DReportControlEvents_RowDblClickEvent e) { RowDblClick?.Invoke(sender, e); }
		/// <summary>
		/// Like the other EventArgs notifications, this one has no fields for handlers to write
		/// back.
		/// </summary>
		internal void RaiseOnSelectionChanged(object sender, EventArgs e) { SelectionChanged?.Invoke(sender, e); }
		/// <summary>
		/// Only this method raises KeyDownEvent, which stays separate from any key event a base
		/// control may have.
		/// </summary>
		internal void RaiseOnKeyDownEvent(object sender, _DReportControlEvents_KeyDownEvent e) { KeyDownEvent?.Invoke(sender, e); }
		internal void RaiseOnKeyUpEvent(object sender, _DReportControlEvents_KeyUpEvent e) { KeyUpEvent?.Invoke(sender, e); }
		internal void RaiseOnItemCheck(object sender, _DReportControlEvents_ItemCheckEvent e) { ItemCheck?.Invoke(sender, e); }
		internal void RaiseOnBeforeDrawRow(object sender, _DReportControlEvents_BeforeDrawRowEvent e) { BeforeDrawRow?.Invoke(sender, e); }
		internal void RaiseOnColumnOrderChanged(object sender, EventArgs e) { ColumnOrderChanged?.Invoke(sender, e); }
		internal void RaiseOnColumnOrderChangedEx(object sender, _DReportControlEvents_ColumnOrderChangedExEvent e) { ColumnOrderChangedEx?.Invoke(sender, e); }
		internal void RaiseOnSortOrderChanged(object sender, EventArgs e) { SortOrderChanged?.Invoke(sender, e); }
		internal void RaiseOnValueChanged(object sender, _DReportControlEvents_ValueChangedEvent e) { ValueChanged?.Invoke(sender, e); }
		internal void RaiseOnInplaceButtonDown(object sender, _DReportControlEvents_InplaceButtonDownEvent e) { InplaceButtonDown?.Invoke(sender, e); }
		internal void RaiseOnMouseMoveEvent(object sender, _DReportControlEvents_MouseMoveEvent e) { MouseMoveEvent?.Invoke(sender, e); }
		/// <summary>
		/// Same pattern: nothing happens when no handler is attached, and e is not copied before
		/// each handler sees it.
		/// </summary>
		internal void RaiseOnMouseDownEvent(object sender, _DReportControlEvents_MouseDownEvent e) { MouseDownEvent?.Invoke(sender, e); }
		internal void RaiseOnMouseUpEvent(object sender, _DReportControlEvents_MouseUpEvent e) { MouseUpEvent?.Invoke(sender, e); }
		internal void RaiseOnDrawItem(object sender, _DReportControlEvents_DrawItemEvent e) { DrawItem?.Invoke(sender, e); }
		internal void RaiseOnDrawItemV(object sender, _DReportControlEvents_DrawItemVEvent e) { DrawItemV?.Invoke(sender, e); }
		internal void RaiseOnMeasureRow(object sender, _DReportControlEvents_MeasureRowEvent e) { MeasureRow?.Invoke(sender, e); }
		internal void RaiseOnMeasureRowV(object sender, _DReportControlEvents_MeasureRowVEvent e) { MeasureRowV?.Invoke(sender, e); }
		internal void RaiseOnRowExpanded(object sender, _DReportControlEvents_RowExpandedEvent e) { RowExpanded?.Invoke(sender, e); }
		/// <summary>
		/// The raiser reads e.cancel after this returns, getting whatever the last handler to write
		/// it stored.
		/// </summary>
		internal void RaiseOnRequestEdit(object sender, _DReportControlEvents_RequestEditEvent e) { RequestEdit?.Invoke(sender, e); }
		internal void RaiseOnRequestEditV(object sender, _DReportControlEvents_RequestEditVEvent e) { RequestEditV?.Invoke(sender, e); }
		internal void RaiseOnBeforeCopyToText(object sender, _DReportControlEvents_BeforeCopyToTextEvent e) { BeforeCopyToText?.Invoke(sender, e); }
		internal void RaiseOnBeforePasteFromText(object sender, _DReportControlEvents_BeforePasteFromTextEvent e) { BeforePasteFromText?.Invoke(sender, e); }
		internal void RaiseOnBeforePaste(object sender, _DReportControlEvents_BeforePasteEvent e) { BeforePaste?.Invoke(sender, e); }
		/// <summary>
		/// A handler may replace e.newValue with any object, and the raiser sees it after the call.
		/// </summary>
		internal void RaiseOnValueChanging(object sender, _DReportControlEvents_ValueChangingEvent e) { ValueChanging?.Invoke(sender, e); }
		internal void RaiseOnValueChangingV(object sender, _DReportControlEvents_ValueChangingVEvent e) { ValueChangingV?.Invoke(sender, e); }
		internal void RaiseOnPreviewKeyDownEvent(object sender, _DReportControlEvents_PreviewKeyDownEvent e) { PreviewKeyDownEvent?.Invoke(sender, e); }
		internal void RaiseOnPreviewKeyDownV(object sender, _DReportControlEvents_PreviewKeyDownVEvent e) { PreviewKeyDownV?.Invoke(sender, e); }
		internal void RaiseOnBeginDrag(object sender, _DReportControlEvents_BeginDragEvent e) { BeginDrag?.Invoke(sender, e); }
		/// <summary>
		/// Final raise method, with the same null-safe, single-instance behaviour as all those
		/// above.
		/// </summary>
		internal void RaiseOnDropRecords(object sender, _DReportControlEvents_DropRecordsEvent e) { DropRecords?.Invoke(sender, e); }
	}
	#endregion
}
