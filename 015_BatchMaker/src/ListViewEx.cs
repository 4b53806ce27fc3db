using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BatchMaker
{
	/// <summary>
	/// This is a specialized version of a ListView. It has support for changes
	/// to the selected index, and it supports moving items in the view up and down.
	/// 
	/// NOTE: This class depends on the items in the view having their indexes
	/// and the items in our associated list being in the same order.
	/// </summary>
	class ListViewEx : ListView
	{
		/// <summary>
		/// Windows message used to scroll the view vertically
		/// </summary>
		private const int WM_VSCROLL = 0x0115;

		/// <summary>
		/// Scroll one line up
		/// </summary>
		private const int SB_LINEUP = 0;

		/// <summary>
		/// Scroll one line down
		/// </summary>
		private const int SB_LINEDOWN = 1;

		/// <summary>
		/// Scenario: User moves selected item up.
		/// To implement this in the underlying list, we do:
		///		view.RemoveSelectedItem;
		///		view.MoveSelectedItemUp;
		/// With this approach, on RemoveSelectedItem we lose SelectedIndex to -1,
		/// causing all sorts of detrimental sideffects.
		/// So the real behavior we need is for The action of moving item to not cause
		/// the SelectedIndexChanged event to fire.
		/// This m_movingItem flag marks the start/stop portion of an over all operation
		/// that moves an item.  So we can use it determine whether we want our index
		/// changed event to fire.
		/// </summary>
		bool m_movingItem;

		/// <summary>
		/// This event will fire when the selected index changes outside of
		/// an operation that moves an item.
		/// </summary>
		[Category("Behavior")]
		public event EventHandler SelectedIndexChangedEx;

		/// <summary>
		/// This event will fire when the order of the items has been changed.
		/// </summary>
		[Category("Behavior")]
		public event EventHandler OrderChanged;

		/// <summary>
		/// Constructor
		/// </summary>
		public ListViewEx()
		{
			// Interval stays at the WinForms Timer default of 100 ms, so edge scrolling during a
			// drag moves one line every tenth of a second.
			m_dragDropTimer = new System.Windows.Forms.Timer();
			m_dragDropTimer.Tick += new EventHandler(dragDropTimer_Tick);
		}

		/// <summary>
		/// Hook base event and watch for move operation to make sure we don't fire this event.
		/// </summary>
		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			// The base SelectedIndexChanged still fires during a move; only SelectedIndexChangedEx
			// is held back, so listeners that must ignore the remove/insert churn should use the
			// Ex event.
			if (!MovingItem)
			{
				FireSelectedIndexChangedEx();
			}
		}

		bool MovingItem
		{
			get
			{
				return m_movingItem;
			}
			set
			{
				m_movingItem = value;
			}
		}

		/// <summary>
		/// Gets the one selected item if there is only one row selected.
		/// Returns null if the user has not selected a specific row.
		/// </summary>
		public ListViewItem SelectedItem
		{
			get
			{
				ListView.SelectedListViewItemCollection c = SelectedItems;
				// With several rows selected this returns null, just as with none.
				if (null != c && 1 == c.Count)
				{
					return c[0];
				}
				return null;
			}
		}

		/// <summary>
		/// Call this to move selected items (list view rows) up one
		/// </summary>
		public void MoveSelectedItemUp()
		{
			MoveSelectedItem(-1);
		}

		/// <summary>
		/// Call this to move selected items (list view rows) down one
		/// </summary>
		public void MoveSelectedItemDown()
		{
			MoveSelectedItem(1);
		}

		/// <summary>
		/// Move the selected rows by the given delta
		/// </summary>
		/// <param name="delta"></param>
		public void MoveSelectedItem(int delta)
		{
			int oldMin, oldMax;

			// The first and last entries are taken as min and max, which holds only while
			// SelectedIndices lists rows in ascending order.
			GetMinAndMaxSelectedIndices(out oldMin, out oldMax);

			// Get a copy of the indices.  This copy will not be updated if
			// we remove items from the list.
			System.Collections.Generic.List<Int32> oldSelectedIndices = GetSelectedIndicesCopy();

			int newMin = oldMin + delta;
			int newMax = oldMax + delta;
			// The whole selected block must stay inside the list, or nothing moves. For example,
			// rows 2..4 moved by -1 give newMin 1, so the move is allowed; a block that already
			// starts at row 0 cannot move up.
			if (0 <= newMin && newMax < Items.Count)
			{
				BeginUpdate();

				// Removing rows clears their selection and raises the base event; the flag keeps
				// those interim changes from reaching SelectedIndexChangedEx.
				MovingItem = true;

				// This copy and oldSelectedIndices are paired by position, so both must come out
				// in the same ascending order.
				System.Collections.Generic.List<ListViewItem> items = GetSelectedItemsCopy();
				foreach (ListViewItem item in items)
				{
					// All selected rows are removed before any is reinserted, so each old index
					// plus delta lands in the right place. For example, with A B C D E, B and C
					// selected and delta +1: after removal A D E, B goes in at 2 (A D B E), then C
					// at 3 (A D B C E).
					Items.Remove(item);
				}
				int i = 0;
				foreach (ListViewItem item in items)
				{
					Items.Insert(oldSelectedIndices[i++] + delta, item);
				}

				MovingItem = false;

				EndUpdate();

				// Raised once per move, after the view is updated, not once per row.
				FireOrderChanged();
			}
		}

		/// <summary>
		/// Get a copy of the selected ListViewItems.
		/// </summary>
		/// <returns></returns>
		public System.Collections.Generic.List<ListViewItem> GetSelectedItemsCopy()
		{
			System.Collections.Generic.List<ListViewItem> items = new System.Collections.Generic.List<ListViewItem>();
			foreach (ListViewItem item in SelectedItems)
			{
				items.Add(item);
			}
			return items;
		}

		/// <summary>
		/// Get a copy of the selected indices.  This copy will not be updated if
		/// we do operations that will change which are selected.
		/// </summary>
		/// <returns></returns>
		public System.Collections.Generic.List<Int32> GetSelectedIndicesCopy()
		{
			System.Collections.Generic.List<Int32> indices = new System.Collections.Generic.List<Int32>();
			foreach (int index in SelectedIndices)
			{
				indices.Add(index);
			}
			return indices;
		}

		/// <summary>
		/// Determine the minimum and maximum item index in the seleted items
		/// </summary>
		/// <param name="minIndex"></param>
		/// <param name="maxIndex"></param>
		public void GetMinAndMaxSelectedIndices(out int minIndex, out int maxIndex)
		{
			SelectedIndexCollection indices = SelectedIndices;
			if (0 < indices.Count)
			{
				minIndex = SelectedIndices[0];
				maxIndex = SelectedIndices[SelectedIndices.Count - 1];
			}
			else
			{
				// An empty selection reports -1 for both bounds.
				minIndex = maxIndex = -1;
			}
		}

		/// <summary>
		/// Remove the selected Row
		/// </summary>
		public void RemoveSelectedItem(Boolean showMessage)
		{
			ListView.SelectedListViewItemCollection selItems = SelectedItems;
			if( 0 < selItems.Count )
			{
				int minIndex, maxIndex;

				GetMinAndMaxSelectedIndices(out minIndex, out maxIndex);

				DialogResult answer = DialogResult.Yes;
				if( showMessage )
				{
					answer = MessageBox.Show(Properties.Resources.IdsRemoveLabelConfirmation, "Batch Maker", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
				}
				if( DialogResult.Yes == answer )
				{
					if( 1 < Items.Count )
					{
						MovingItem = true;
					}
					foreach (ListViewItem item in selItems)
					{
						Items.Remove(item);
					}
					if (0 < Items.Count)
					{
						// The row that slid into the first removed slot is selected; if that slot
						// is now past the end, the last row is. For example, removing rows 3 and 4
						// of 5 leaves 3 rows, so row 2 is selected.
						if (0 <= minIndex && minIndex < Items.Count)
						{
							Items[minIndex].Selected = true;
						}
						else
						{
							Items[Items.Count - 1].Selected = true;
						}
					}
					// Cleared on every path, so a removal never leaves the control suppressing
					// later events.
					MovingItem = false;

					FireSelectedIndexChangedEx();
				}
			}
		}

		/// <summary>
		/// We use this for drag and dropping the rows
		/// </summary>
		class ListViewHitInfo
		{
			/// <summary>
			/// The point we hit
			/// </summary>
			private Point m_hitPoint;

			/// <summary>
			/// The index of the item we hit
			/// </summary>
			private int m_itemIndex;

			/// <summary>
			/// Constructor
			/// </summary>
			/// <param name="point">Hit Point</param>
			/// <param name="itemIndex">Hit Item</param>
			public ListViewHitInfo(Point point, int itemIndex)
			{
				m_hitPoint = point;
				m_itemIndex = itemIndex;
			}

			/// <summary>
			/// HitPoint property
			/// </summary>
			public Point HitPoint
			{
				get
				{
                    return m_hitPoint;
				}
			}

			/// <summary>
			/// HitItem property
			/// </summary>
			public int ItemIndex
			{
				get
				{
					return m_itemIndex;
				}
			}
		}

		/// <summary>
		/// Raises the DragEnter event
		/// </summary>
		/// <param name="e"></param>
		protected override void OnDragEnter(DragEventArgs e)
		{
			// Only drags that carry this control's ListViewHitInfo get the Move effect; any other
			// data keeps whatever effect the base sets.
			if (e.Data.GetDataPresent(typeof (ListViewHitInfo)))
			{
				e.Effect = DragDropEffects.Move | DragDropEffects.Scroll;
			}
			base.OnDragEnter (e);
		}

		/// <summary>
		/// Raises the DragOver event
		/// </summary>
		/// <param name="e"></param>
		protected override void OnDragOver(DragEventArgs e)
		{
			// Determine whether the mouse is near the top or the bottom of the list's visible area
			Point pointInControl = PointToClient(new Point(e.X, e.Y));

			// The scroll zone is half a font height at each edge. For example, with a 16-pixel
			// font, the top and bottom 8 pixels start scrolling toward that edge.
			if (pointInControl.Y <= (Font.Height / 2))
			{
				m_dragDropScrollDirection = SB_LINEUP;
				m_dragDropTimer.Enabled = true;
			}
			else if (pointInControl.Y >= (ClientSize.Height - (Font.Height / 2)))
			{
				m_dragDropScrollDirection = SB_LINEDOWN;
				m_dragDropTimer.Enabled = true;
			}
			else
			{
				m_dragDropTimer.Enabled = false;
			}
			
			base.OnDragOver (e);
		}

		/// <summary>
		/// Raises the DragLeave event
		/// </summary>
		/// <param name="e"></param>
		protected override void OnDragLeave(EventArgs e)
		{
			// Stops scrolling once the drag leaves the control, so the view does not keep moving.
			m_dragDropTimer.Enabled = false;

			base.OnDragLeave (e);
		}

		/// <summary>
		/// Raises the DragDrop event
		/// </summary>
		/// <param name="e"></param>
		protected override void OnDragDrop(DragEventArgs e)
		{
			m_dragDropTimer.Enabled = false;

			if (e.Data.GetDataPresent(typeof (ListViewHitInfo)))
			{
				ListViewHitInfo hitInfo = (ListViewHitInfo) e.Data.GetData(typeof (ListViewHitInfo));

				Point pointInControl = PointToClient(new Point(e.X, e.Y));
				ListViewItem itemAtPos = GetItemAt(pointInControl.X, pointInControl.Y);
				int toIndex;
				if (null != itemAtPos)
				{
					toIndex = itemAtPos.Index;
				}
				else
				{
					// A drop below the last row counts as a drop on the last row.
					toIndex = this.Items.Count - 1;
				}

				if (toIndex != hitInfo.ItemIndex)
				{
					// The offset is measured from the row that was pressed and applied to the
					// whole selection. For example, press on row 2 and drop on row 5 gives +3. If
					// that would push any selected row out of range, MoveSelectedItem does
					// nothing.
					MoveSelectedItem(toIndex - hitInfo.ItemIndex);
				}
			}

			base.OnDragDrop (e);
		}

		/// <summary>
		/// Raises the MouseDown event
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			// Reset first, so a press on empty space or with another button cannot start a drag.
			m_hitInfo = null;

			ListViewItem item = GetItemAt(e.X, e.Y);
			if((MouseButtons.Left == e.Button) && (null != item))
			{
				m_hitInfo = new ListViewHitInfo(new Point(e.X, e.Y), item.Index);
			}

			base.OnMouseDown (e);
		}

		/// <summary>
		/// Raises the MouseMove event
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			if((MouseButtons.Left == e.Button) && (null != m_hitInfo))
			{
				Size dragSize = SystemInformation.DragSize;
				// The drag starts only once the pointer leaves a DragSize box centred on the press
				// point, so small jitter during a click is ignored.
				Rectangle dragRect = new Rectangle(new Point(m_hitInfo.HitPoint.X - dragSize.Width / 2, m_hitInfo.HitPoint.Y - dragSize.Height / 2), dragSize);

				if (!dragRect.Contains(new Point(e.X, e.Y)))
				{
					if (null != m_dragDropCursor)
					{
						m_dragDropCursor.Dispose();
					}
					// Every row's Tag must be non-null; its text becomes the drag cursor's label.
					m_dragDropCursor = DrawCursor(Items[m_hitInfo.ItemIndex].Tag.ToString(), Font);
	
					DoDragDrop(m_hitInfo, DragDropEffects.Move | DragDropEffects.Scroll);

					// DoDragDrop returns only when the drag ends; clearing here stops further
					// moves with the button still held from starting a second drag.
					m_hitInfo = null;
				}
			}

			base.OnMouseMove (e);
		}

		/// <summary>
		/// Raises the GiveFeedback event
		/// </summary>
		/// <param name="e"></param>
		protected override void OnGiveFeedback(GiveFeedbackEventArgs e)
		{
			// The custom cursor appears only while the effect is exactly Move|Scroll, which
			// OnDragEnter sets for this control's own drags; elsewhere the default cursors are
			// used.
			if ((null != m_dragDropCursor) && e.Effect == (DragDropEffects.Move | DragDropEffects.Scroll))
			{
				e.UseDefaultCursors = false;
				Cursor.Current = m_dragDropCursor;
			}
			base.OnGiveFeedback (e);
		}

		/// <summary>
		/// Creates a new cursor and draws the specified text on it.
		/// </summary>
		/// <param name="text">The text to write to the cursor.</param>
		/// <param name="font">The font to use when writing the text.</param>
		/// <returns>The text cursor.</returns>
		private Cursor DrawCursor(string text, Font font)
		{
			Bitmap textBitmap = null;
			Graphics gfx = null;

			try
			{
				// Create a bitmap initially sized at 1x1 and then resize it according
				// to the size of the string.
				textBitmap = new Bitmap(1, 1);
				gfx = Graphics.FromImage(textBitmap);
				SizeF textSize = gfx.MeasureString(text, font);

				// Resize the bitmap.
				textBitmap = new Bitmap((int)textSize.Width, (int)textSize.Height);

                gfx = Graphics.FromImage(textBitmap);

				// Write the string to the bitmap.
				gfx.DrawString(text, font, Brushes.Black, 0, 0);

				// Drawing is finished here, before the bitmap is turned into a cursor whose
				// hotspot is its top-left corner.
				gfx.Dispose();

				return Win32Support.CreateCursor(textBitmap, 0, 0);
			}
			finally
			{
				if (null != gfx)
				{
					gfx.Dispose();
				}
				if (null != textBitmap)
				{
					textBitmap.Dispose();
				}
			}
		}

		/// <summary>
		/// Kicks in when the mouse is over the top or bottom edge of the list view
		/// when we are dragging and dropping the rows.  This will scroll the view.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dragDropTimer_Tick(object sender, EventArgs e)
		{
			// wParam carries SB_LINEUP or SB_LINEDOWN; a zero lParam means the message targets the
			// window's own scroll bar, not a scroll bar control.
			Win32Support.SendMessage(this.Handle, WM_VSCROLL, new System.IntPtr(m_dragDropScrollDirection), System.IntPtr.Zero);
		}

		/// <summary>
		/// Fires OrderChanged
		/// </summary>
		private void FireOrderChanged()
		{
			if (null != OrderChanged)
			{
				// Handlers receive null EventArgs and must not use e.
				OrderChanged(this, null);
			}
		}

		/// <summary>
		/// Fires SelectedIndexChangedEx
		/// </summary>
		private void FireSelectedIndexChangedEx()
		{
			if (null != SelectedIndexChangedEx)
			{
				SelectedIndexChangedEx(this, null);
			}
		}

		/// <summary>
		/// Controls the timing of scrolling during drag-and-drop operation
		/// </summary>
		private System.Windows.Forms.Timer m_dragDropTimer;

		/// <summary>
		/// Cursor to use during drag-n-drop scenario
		/// </summary>
		private System.Windows.Forms.Cursor m_dragDropCursor;

		/// <summary>
		/// Which direction to scroll during drag-and-drop.
		/// </summary>
		private int m_dragDropScrollDirection;

		/// <summary>
		/// Where did we hit at the time of the mouse down?
		/// </summary>
		private ListViewHitInfo m_hitInfo;
	}
}
