/*
 * Lets the user choose between installing a new SQL Server instance and using an existing one, and
 * keeps that choice in the shared wizard configuration's InstallNewSqlInstance flag. On a forward,
 * non-refresh activation the flag is copied into the two radio buttons. On every deactivation the
 * new-instance button's state is written back. Both constructors go through BasicInitialization,
 * so the designer controls and tab stops are set up the same way either way.
 */
using System;
using System.Windows.Forms;
using System.Management;
using Seagull.BtSystem.Network;
using Seagull.BtSystem.UI;

namespace Seagull.BtSystem.Wizard.LogDb
{
	public class SQLConnectOrInstallPage : BaseActionPage
	{
		private const int cnNewInstance = 0;
		private const int cnExistingInstance = 1;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label m_lblDistribution;
		private System.Windows.Forms.RadioButton m_rbNewInstance;
		private System.Windows.Forms.RadioButton m_rbExistingInstance;

		public SQLConnectOrInstallPage()
		{
			BasicInitialization();
			Title = BtStringResources.BtStrings.IDS_WIZARD_CONNECTION_TYPE;
		}

		internal SQLConnectOrInstallPage(string sTitle, IWizardController parent, WizardConfiguration config) : base(sTitle, parent, config)
		{
			BasicInitialization();
		}

		/// <summary>
		/// Only a fresh forward arrival reloads the buttons from the configuration; going back or
		/// refreshing keeps whatever the user last picked on screen.
		/// </summary>
		public override bool Activate(ENavigation direction, bool bRefresh)
		{
			if (!base.Activate(direction, bRefresh)) { return false; }
			if (bRefresh) { return true; }
			if (direction != ENavigation.Forward) { return true; }

			// Both buttons are set explicitly, so exactly one is checked whatever the designer
			// default was.
			m_rbNewInstance.Checked = m_config.InstallNewSqlInstance;
			m_rbExistingInstance.Checked = !m_config.InstallNewSqlInstance;

			return true;
		}

		/// <summary>
		/// Writes the choice back in every direction and always returns true, so this page never
		/// blocks navigation.
		/// </summary>
		public override bool Deactivate(ENavigation direction)
		{
			m_config.InstallNewSqlInstance = m_rbNewInstance.Checked;
			return true;
		}

		private void m_rbNewInstance_CheckedChanged(object sender, EventArgs e)
		{
			m_rbNewInstance.TabStop = true;	//Needed since the control looses tabstop when disabled.
			m_rbExistingInstance.TabStop = true;	//Needed since the control looses tabstop when disabled.
		}

		private void m_rbExistingInstance_CheckedChanged(object sender, EventArgs e)
		{
			m_rbNewInstance.TabStop = true;	//Needed since the control looses tabstop when disabled.
			m_rbExistingInstance.TabStop = true;	//Needed since the control looses tabstop when disabled.
		}

		private void BasicInitialization()
		{
			// Must run first: it creates the label and radio buttons that the next lines use.
			InitializeComponent();

			UiHelper.ReplaceIDSString(m_lblDistribution);
			m_rbNewInstance.TabStop = true;	//Needed since the control looses tabstop when disabled.
			m_rbExistingInstance.TabStop = true;	//Needed since the control looses tabstop when disabled.
		}

		#region Designer
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SQLConnectOrInstallPage));
			this.m_lblDistribution = new System.Windows.Forms.Label();
			this.m_rbNewInstance = new System.Windows.Forms.RadioButton();
			this.m_rbExistingInstance = new System.Windows.Forms.RadioButton();
			this.m_panelContent.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_panelContent
			// 
			this.m_panelContent.Controls.Add(this.m_rbExistingInstance);
			this.m_panelContent.Controls.Add(this.m_rbNewInstance);
			this.m_panelContent.Controls.Add(this.m_lblDistribution);
			// 
			// m_lblDistribution
			// 
			resources.ApplyResources(this.m_lblDistribution, "m_lblDistribution");
			this.m_lblDistribution.Name = "m_lblDistribution";
			// 
			// m_rbNewInstance
			// 
			resources.ApplyResources(this.m_rbNewInstance, "m_rbNewInstance");
			this.m_rbNewInstance.Name = "m_rbNewInstance";
			this.m_rbNewInstance.TabStop = true;
			this.m_rbNewInstance.UseVisualStyleBackColor = true;
			this.m_rbNewInstance.CheckedChanged += new System.EventHandler(this.m_rbNewInstance_CheckedChanged);
			// 
			// m_rbExistingInstance
			// 
			resources.ApplyResources(this.m_rbExistingInstance, "m_rbExistingInstance");
			this.m_rbExistingInstance.Checked = true;
			this.m_rbExistingInstance.Name = "m_rbExistingInstance";
			this.m_rbExistingInstance.TabStop = true;
			this.m_rbExistingInstance.UseVisualStyleBackColor = true;
			this.m_rbExistingInstance.CheckedChanged += new System.EventHandler(this.m_rbExistingInstance_CheckedChanged);
			// 
			// SQLConnectOrInstallPage
			// 
			this.Name = "SQLConnectOrInstallPage";
			this.m_panelContent.ResumeLayout(false);
			this.m_panelContent.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
