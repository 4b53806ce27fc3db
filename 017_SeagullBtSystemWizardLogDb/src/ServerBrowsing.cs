namespace Seagull.BtSystem.Wizard.LogDb
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Threading;
	using System.Windows.Forms;
	using Seagull.BtSystem.BtStringResources;

	/// <summary>
	/// Looks for SQL Server instances in the background. SQL Server's network browsing has no
	/// stand-in here: the instances found are those of this computer that answer.
	/// </summary>
	public sealed class MsSqlSearcher : IDisposable
	{
		private readonly List<string> m_found = new List<string>();
		private Thread m_thread;

		public void StartSearch()
		{
			m_thread = new Thread(() => { foreach (string s in WizardEngine.Instance.SqlInstances) lock (m_found) m_found.Add(s); }) { IsBackground = true };
			m_thread.Start();
		}

		public void StopSearch() { }

		/// <summary>The servers found so far.</summary>
		public string[] Found { get { lock (m_found) return m_found.ToArray(); } }

		public void Dispose() { StopSearch(); }
	}

	/// <summary>The computers of the network that run the data service: here, this computer.</summary>
	public sealed class BssNetwork : IDisposable
	{
		public List<Network.Peer> Peers { get; private set; }

		public BssNetwork() { Peers = new List<Network.Peer>(); }

		public void Start() { Peers.Add(WizardConfiguration.DefaultPeer); }

		public void Stop() { }

		public void Dispose() { }
	}

	/// <summary>The database servers that the data services of the network use.</summary>
	public sealed class DatasourceExtractor : IDisposable
	{
		private readonly BssNetwork m_network;

		public DatasourceExtractor(BssNetwork network) { m_network = network; }

		/// <summary>The data service's database server of each computer (the configured one for this computer).</summary>
		public List<string> DataSources
		{
			get
			{
				List<string> sources = new List<string>();
				foreach (Network.Peer peer in m_network.Peers)
				{
					if (peer == WizardConfiguration.DefaultPeer && !string.IsNullOrEmpty(WizardConfiguration.Instance.BssDataSourceName))
						sources.Add(WizardConfiguration.Instance.BssDataSourceName);
				}
				return sources;
			}
		}

		public void Dispose() { }
	}

	/// <summary>Lists the servers known and found, for the user to pick one.</summary>
	public class BrowseServersForm : Form
	{
		private readonly ListBox m_lbxServers = new ListBox { Name = "m_lbxServers", Dock = DockStyle.Fill, Sorted = true };
		private readonly MsSqlSearcher m_searcher;
		private readonly DatasourceExtractor m_extractor;
		private readonly System.Windows.Forms.Timer m_timer = new System.Windows.Forms.Timer { Interval = 500 };

		public BrowseServersForm(MsSqlSearcher searcher, DatasourceExtractor extractor, List<string> servers)
		{
			m_searcher = searcher;
			m_extractor = extractor;
			Text = BtStrings.IDS_WIZARD_DB_INFORMATION;
			Size = new Size(360, 320);
			StartPosition = FormStartPosition.CenterParent;
			FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
			Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
			buttons.Controls.Add(cancel);
			buttons.Controls.Add(ok);
			Controls.Add(m_lbxServers);
			Controls.Add(buttons);
			AcceptButton = ok;
			CancelButton = cancel;
			Add(servers);
			Add(extractor.DataSources);
			m_lbxServers.DoubleClick += (s, e) => { DialogResult = DialogResult.OK; };
			m_timer.Tick += (s, e) => Add(m_searcher.Found);
			m_timer.Start();
		}

		public string SelectedServerName { get { return m_lbxServers.SelectedItem as string; } }

		private void Add(IEnumerable<string> servers)
		{
			foreach (string server in servers)
				if (!string.IsNullOrEmpty(server) && !m_lbxServers.Items.Contains(server))
					m_lbxServers.Items.Add(server);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				m_timer.Dispose();
			base.Dispose(disposing);
		}
	}
}
