using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.ComponentModel;

namespace AxXtremeReportControl
{
	#region AxFieldChooserEventMulticaster Class

	[ClassInterface(ClassInterfaceType.None)]
	public class AxFieldChooserEventMulticaster :
		XtremeReportControl._DFieldChooserEvents
	{
		AxFieldChooser parent;

		public AxFieldChooserEventMulticaster(AxFieldChooser parent)
		{
			this.parent = parent;
		}
		public virtual void SelectionChanged()
		{
			EventArgs e = new System.EventArgs();
			parent.RaiseOnSelectionChanged(parent, e);
		}
	}
	#endregion

	#region AxFieldChooser

	/// <summary>
	/// This class id must match the string passed to the base constructor, because AxHost uses it
	/// to create the component.
	/// </summary>
	[AxHost.Clsid("{c61472fc-6f2e-4eca-964f-4fb15ac0d63d}")]
	[DesignTimeVisible(true)]
	[DefaultEvent("SelectionChanged")]
	public class AxFieldChooser : System.Windows.Forms.AxHost
	{
		XtremeReportControl._DFieldChooser ocx;
		AxFieldChooserEventMulticaster eventMulticaster;
		AxHost.ConnectionPointCookie cookie;

		public AxFieldChooser()
			: base("c61472fc-6f2e-4eca-964f-4fb15ac0d63d")
		{
			// Routes AxHost's about-box request to AboutBox below.
			SetAboutBoxDelegate(new AxHost.AboutBoxDelegate(AboutBox));
		}

		#region Control Properties

		/// <summary>
		/// -515 is the standard OLE dispatch id for hWnd. The -514, -504 and -520 below are the
		/// stock ids for Enabled, BorderStyle and Appearance.
		/// </summary>
		[DispId(-515)]
		[ComAliasName("System.Int32"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public virtual int hWnd
		{
			get
			{
				// ocx stays null until AttachInterfaces succeeds. Until then every property and
				// method except Enabled throws InvalidActiveXStateException.
				if (ocx == null) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("hWnd", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.hWnd;
			}
			set
			{
				if (ocx == null) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("hWnd", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.hWnd = value;
			}
		}

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(-514)]
        [Browsable(true)]
		public override bool Enabled
		{
			get
			{
                // Enabled never throws. It reports the base value until the component exists and
                // its properties are valid.
                if (ocx != null && PropsValid())
                    return ocx.Enabled;
                else
				    return base.Enabled;
			}
			set
			{
				// The base value is set first so the setting is kept even while no component is
				// attached.
				base.Enabled = value;
                if (ocx != null) ocx.Enabled = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(-504)]
		public virtual short BorderStyle
		{
			get
			{
				if (ocx == null) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("BorderStyle", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.BorderStyle;
			}
			set
			{
				if (ocx == null) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("BorderStyle", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.BorderStyle = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(-520)]
		public virtual short Appearance
		{
			get
			{
				if (ocx == null) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Appearance", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.Appearance;
			}
			set
			{
				if (ocx == null) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Appearance", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.Appearance = value;
			}
		}

		[DispId(1), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool SortAscending
		{
			get
			{
				if (ocx == null) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SortAscending", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.SortAscending;
			}
			set
			{
				if (ocx == null) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SortAscending", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.SortAscending = value;
			}
		}

		[DispId(10), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public virtual XtremeReportControl.ReportColumn SelectedItem
		{
			get
			{
				if (ocx == null) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SelectedItem", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.SelectedItem;
			}
		}
		#endregion

		#region Control Events

		public event EventHandler SelectionChanged;
		#endregion

		#region Control Methods

		public virtual void AboutBox()
		{
			if (ocx == null) throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AboutBox", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.AboutBox();
		}

		#endregion

		#region Control Initialization

		protected override void CreateSink()
		{
			try
			{
				// Create the connection point cookie with this control. 
				// later to terminate the connection the cookie is used
				eventMulticaster = new AxFieldChooserEventMulticaster(this);
				// Any failure is swallowed. The control still works but raises no
				// SelectionChanged.
				cookie = new AxHost.ConnectionPointCookie(this.ocx, this.eventMulticaster, typeof(XtremeReportControl._DFieldChooserEvents));
			}
			catch (Exception)
			{
			}
		}

		protected override void DetachSink()
		{
			try
			{
				// If CreateSink failed, cookie is null, and the resulting exception is swallowed
				// here as well.
				cookie.Disconnect();
			}
			catch (Exception)
			{
			}
		}

		protected override void AttachInterfaces()
		{
			try
			{
				// A failed cast leaves ocx null, so the error surfaces later as
				// InvalidActiveXStateException on property access rather than here.
				ocx = (XtremeReportControl._DFieldChooser)this.GetOcx();
			}
			catch (Exception)
			{
			}
		}

		#endregion

		#region Control Interface Wrappers

		internal void RaiseOnSelectionChanged(object sender, EventArgs e)
		{
			// Does nothing when no handler is subscribed.
			if (SelectionChanged != null)
				SelectionChanged(sender, e);
		}
		#endregion
	}

	#endregion
}
