/*
 * Progress dialog whose bar is advanced by a 300 ms WinForms timer while the work itself runs
 * elsewhere and reports back through State. Showing the form sets State to Running and starts the
 * timer if AutoIncrease is on. Each tick adds Increment, capped at 100, and wraps to 0 once the
 * bar is full. The dialog ends with Cancel when the user presses the button, or with Abort when
 * State has been set to Terminated from outside and the next tick sees it.
 */
using System;
using System.Diagnostics;
using System.ComponentModel;
using System.Windows.Forms;

using Seagull.BtSystem.UI;
using Seagull.Framework.Controls;


namespace Seagull.BtSystem.Wizard.LogDb
{
 class FrmProgressBar : FrameworkForm
 {
  #region Public Properties

  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  public int Value
  {
   get
   {
    return m_progress.Value;
   }
   set
   {
    m_progress.Value = value;

    // Only assignments through this property raise the event; timer increments write the bar
    // directly, so during auto increase it fires only on the wrap back to 0.
    if(OnProgressChange != null)
    {
     OnProgressChange(m_progress, new ProgressChangedEventArgs(m_progress.Value, m_userState));
    }
   }
  }

  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  public int Increment
  {
   get
   {
    return m_increment;
   }
   set
   {
    m_increment = value;
   }
  }

  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  public object UserState
  {
   get
   {
    return m_userState;
   }
   set
   {
    m_userState = value;
   }
  }

  public string Prompt
  {
   get
   {
    return m_prompt.Text;
   }
   set
   {
    m_prompt.Text = value;
   }
  }

  public bool AutoIncrease
  {
   get
   {
    return m_autoIncrease;
   }
   set
   {
    m_autoIncrease = value;
    // Before the form is shown the timer is left stopped, and the Shown handler starts it then.
    if(m_autoIncrease)
    {
     if(m_shown)
     {
      m_timer.Start();
     }
    }
    else
    {
     m_timer.Stop();
    }
   }
  }

  public ThreadState State
  {
   get
   {
    return m_state;
   }
   set
   {
    m_state = value;
   }
  }
  #endregion

  #region Constructors

  public FrmProgressBar()
  {
   InitializeComponent();
   m_increment = 1;
   m_shown = false;
   m_autoIncrease = false;
   m_state = ThreadState.Initialized;
   this.Icon = Seagull.BtSystem.UI.Properties.Resources.Database_Setup;
  }
  #endregion

  #region Public Events

  public event ProgressChangedEventHandler OnProgressChange;
  #endregion Public Events

  #region Private Methods

  protected override void Dispose(bool disposing)
  {
   if(disposing && (components != null))
   {
    components.Dispose();
   }
   base.Dispose(disposing);
  }

  private void FrmProgressBar_Shown(object sender, EventArgs e)
  {
   m_shown = true;
   // Widens the form when the prompt takes more than 90% of its width: a 400-pixel form with a
   // 380-pixel prompt becomes 418 wide.
   if(m_prompt.Width > this.Width - (this.Width / 10))
   {
    this.Width = m_prompt.Width + (m_prompt.Width / 10);
   }
   if(m_autoIncrease)
   {
    m_timer.Start();
   }
   m_state = ThreadState.Running;
   m_counter = 0;
  }

  private void m_timer_Tick(object sender, EventArgs e)
  {
   if(m_state == ThreadState.Terminated)
   {
    m_progress.Value = 100;
    m_timer.Stop();
    this.Close();
    this.DialogResult = DialogResult.Abort;
    return;
   }
   if(!m_cancelButton.Enabled)
   {
    m_cancelButton.Enabled = true;
   }
   m_counter++;
   // A fully transparent form becomes opaque only after more than 10 ticks, about 3.3 s at 300 ms,
   // so work that ends sooner never shows it.
   if(m_counter > 10)
   {
    if(this.Opacity == 0.0)
    {
     this.Opacity = 100.0;
    }
   }

   // With Increment 5, a bar at 97 becomes 100, and the next tick resets it to 0 through Value.
   if(m_progress.Value < 100)
   {
    if(m_progress.Value + m_increment >= 100)
    {
     m_progress.Value = 100;
    }
    else
    {
     m_progress.Value = m_progress.Value + m_increment;
    }
   }
   else
   {
    Value = 0;
   }
  }

  private void FrmProgressBar_FormClosing(object sender, FormClosingEventArgs e)
  {
   m_timer.Stop();
  }

  private void m_cancelButton_Click(object sender, EventArgs e)
  {
   // The timer is stopped here, so the Terminated branch of the tick handler does not run after a
   // cancel; it is setting DialogResult that closes a dialog shown modally.
   m_state = ThreadState.Terminated;
   m_timer.Stop();
   m_cancelButton.Enabled = false;
   this.DialogResult =DialogResult.Cancel;
  }

  private void InitializeComponent()
  {
   this.components = new System.ComponentModel.Container();
   ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmProgressBar));
   this.m_cancelButton = new System.Windows.Forms.Button();
   this.m_tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
   this.m_panel = new System.Windows.Forms.Panel();
   this.m_progress = new System.Windows.Forms.ProgressBar();
   this.m_prompt = new System.Windows.Forms.Label();
   this.m_timer = new System.Windows.Forms.Timer(this.components);
   this.m_tableLayoutPanel.SuspendLayout();
   this.m_panel.SuspendLayout();
   this.SuspendLayout();
   //
   // m_cancelButton
   //
   resources.ApplyResources(this.m_cancelButton, "m_cancelButton");
   this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
   this.m_cancelButton.Name = "m_cancelButton";
   this.m_cancelButton.UseCompatibleTextRendering = true;
   this.m_cancelButton.UseVisualStyleBackColor = true;
   this.m_cancelButton.Click += new System.EventHandler(this.m_cancelButton_Click);
   //
   // m_tableLayoutPanel
   //
   resources.ApplyResources(this.m_tableLayoutPanel, "m_tableLayoutPanel");
   this.m_tableLayoutPanel.Controls.Add(this.m_cancelButton, 0, 1);
   this.m_tableLayoutPanel.Controls.Add(this.m_panel, 0, 0);
   this.m_tableLayoutPanel.Name = "m_tableLayoutPanel";
   //
   // m_panel
   //
   this.m_panel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
   this.m_panel.Controls.Add(this.m_progress);
   this.m_panel.Controls.Add(this.m_prompt);
   resources.ApplyResources(this.m_panel, "m_panel");
   this.m_panel.Name = "m_panel";
   //
   // m_progress
   //
   resources.ApplyResources(this.m_progress, "m_progress");
   this.m_progress.Name = "m_progress";
   //
   // m_prompt
   //
   resources.ApplyResources(this.m_prompt, "m_prompt");
   this.m_prompt.Name = "m_prompt";
   //
   // m_timer
   //
   this.m_timer.Interval = 300;
   this.m_timer.Tick += new System.EventHandler(this.m_timer_Tick);
   //
   // FrmProgressBar
   //
   this.AcceptButton = this.m_cancelButton;
   resources.ApplyResources(this, "$this");
   this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
   this.CancelButton = this.m_cancelButton;
   this.ControlBox = false;
   this.Controls.Add(this.m_tableLayoutPanel);
   this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
   this.MaximizeBox = false;
   this.MinimizeBox = false;
   this.Name = "FrmProgressBar";
   this.ShowIcon = false;
   this.Shown += new System.EventHandler(this.FrmProgressBar_Shown);
   this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmProgressBar_FormClosing);
   this.m_tableLayoutPanel.ResumeLayout(false);
   this.m_panel.ResumeLayout(false);
   this.m_panel.PerformLayout();
   this.ResumeLayout(false);

  }
  #endregion

  #region Private Data

  private IContainer components;
  private Button m_cancelButton;
  private TableLayoutPanel m_tableLayoutPanel;
  private Timer m_timer;
  private Panel m_panel;
  private ProgressBar m_progress;
  private Label m_prompt;

  private object m_userState;
  private bool m_autoIncrease;
  private bool m_shown;
  private int m_increment;

  private ThreadState m_state;

  private int m_counter;

  #endregion Private Data
  
 }
}
