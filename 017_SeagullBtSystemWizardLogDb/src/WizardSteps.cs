namespace Seagull.BtSystem.Wizard.LogDb
{
	using Seagull.BtSystem.UI;

	/// <summary>Installs a new SQL Server Express instance when the user moves on.</summary>
	internal class SQLInstallInstanceStep : BaseWizardStep
	{
		public SQLInstallInstanceStep(IWizardPage page) : base(EWizardSteps.SQLInstallInstance, page) { }

		public override bool OnLeave(ENavigation direction)
		{
			if (!base.OnLeave(direction))
				return false;
			if (direction == ENavigation.Forward)
				WizardEngine.Instance.InstallSqlExpress();
			return true;
		}

		/// <summary>A new instance gets a new database; a failed install ends on its failure page.</summary>
		public override IWizardStep CalculateNext()
		{
			return WizardFactory.Instance.CreateStep(m_config.SqlInstallSuccess ? EWizardSteps.NewDBName : EWizardSteps.SQLInstallFail);
		}
	}

	/// <summary>The last page after a failed install: the wizard ends with a failure.</summary>
	internal class SQLInstallFailStep : BaseWizardStep
	{
		public SQLInstallFailStep(IWizardPage page) : base(EWizardSteps.SQLInstallFail, page) { m_bLast = true; }

		public override bool OnEnter(ENavigation direction, bool bRefresh)
		{
			MessagePage page = m_page as MessagePage;
			if (page != null)
				page.IsFailure = true;
			return base.OnEnter(direction, bRefresh);
		}
	}

	/// <summary>
	/// The existing server and its login: leaving it lists the server's databases, which decide
	/// whether an existing database is chosen, a new one named, or the user lacks the rights.
	/// </summary>
	internal class SQLSelectServerStep : BaseWizardStep
	{
		public SQLSelectServerStep(IWizardPage page) : base(EWizardSteps.SQLSelectServer, page) { }

		public override bool OnEnter(ENavigation direction, bool bRefresh)
		{
			m_config.InstallNewSqlInstance = false;
			return base.OnEnter(direction, bRefresh);
		}

		public override bool OnLeave(ENavigation direction)
		{
			if (!base.OnLeave(direction))
				return false;
			if (direction != ENavigation.Forward)
				return true;
			WizardEngine engine = WizardEngine.Instance;
			if (engine.EnumerationNeeded || m_config.Facets == null)
			{
				bool bConnected = engine.EnumerateDatabases(false);
				if (WizardFactory.Instance.Container != null)
					WizardFactory.Instance.Container.ShowWaitMode(false);
				if (!bConnected)
				{
					m_Logger.Error(SeagullMessage.MsgNum.IDE_MSG_129, m_config.ExistingDataSourceName);
					return false;
				}
				m_config.AddOrUpdateSQLServerMRU(new ServerSelectionInfo { Name = m_config.ExistingDataSourceName, Authentication = m_config.SqlAuthenticationType, User = m_config.UserName ?? string.Empty });
				m_config.SaveSQLServerMRUs();
			}
			return true;
		}

		public override IWizardStep CalculateNext()
		{
			WizardFactory factory = WizardFactory.Instance;
			DatabaseFacets facets = m_config.Facets;
			if (m_config.SilentMode)
			{
				// Silent: the database named on the command line is used, made or given its schema.
				string name = m_config.ExistingDatabaseName;
				DatabaseInfo info = facets.FindDatabase(name, true);
				m_config.NewDatabaseName = m_config.SchemaDatabaseName = name;
				if (info != null && info.IsBtCompatible)
					return factory.CreateStep(EWizardSteps.SelectDB);
				m_config.CreateSchemaOnly = info != null;
				return factory.CreateStep(facets.UserCanCreate || info != null ? EWizardSteps.NewDBName : EWizardSteps.UnprivilegedUser);
			}
			if (facets.GetBtCompatibleDatabases().Count > 0)
				return factory.CreateStep(EWizardSteps.SelectDB);
			if (facets.UserCanCreate || facets.EmptyDatabaseCount > 0)
			{
				// A new database if the login may create one, else the schema into an empty one.
				m_config.CreateNewDatabase = facets.UserCanCreate;
				m_config.CreateSchemaOnly = !facets.UserCanCreate;
				return factory.CreateStep(EWizardSteps.NewDBName);
			}
			return factory.CreateStep(EWizardSteps.UnprivilegedUser);
		}
	}

	/// <summary>The maintenance setting (local or remote server); then the setup is ready.</summary>
	internal class MaintenanceStep : BaseWizardStep
	{
		public MaintenanceStep(IWizardPage page) : base(EWizardSteps.Maintenance, page) { }

		public override bool OnLeave(ENavigation direction)
		{
			if (!base.OnLeave(direction))
				return false;
			DataServiceMaintenance maintenance = m_config.GetActiveMaintenance();
			m_Logger.Info(maintenance.Enable ? LogStrings.IDS_MAINTENANCE_ENABLED : LogStrings.IDS_MAINTENANCE_DISABLED);
			m_Logger.Info(string.Format(LogStrings.IDS_MAINTENANCE_HAS_TASKS, maintenance.Tasks == null ? 0 : maintenance.Tasks.Length));
			return true;
		}

		public override IWizardStep CalculateNext()
		{
			return WizardFactory.Instance.CreateStep(EWizardSteps.ReadyToSetup);
		}
	}

	/// <summary>The summary before the setup runs.</summary>
	internal class ReadyToSetupStep : BaseWizardStep
	{
		public ReadyToSetupStep(IWizardPage page) : base(EWizardSteps.ReadyToSetup, page) { }

		public override IWizardStep CalculateNext()
		{
			return WizardFactory.Instance.CreateStep(EWizardSteps.SetupProgress);
		}
	}
}
