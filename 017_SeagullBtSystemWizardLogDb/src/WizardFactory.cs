/*
 * Builds wizard steps on request and caches them for reuse, through a single instance created in
 * the static constructor. CreateStep pairs each step type with its page, titled by GetPageTitle,
 * and in silent mode it builds no page, leaving the step's page null. Container must be set before
 * steps are created, because each page receives it at construction. ClearCache drops every cached
 * step, so the next requests build fresh steps and pages, for example after SilentMode or
 * Container changes.
 */
using System;
using System.Collections.Generic;

using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.UI.Properties;
using Seagull.BtSystem.UI;

namespace Seagull.BtSystem.Wizard.LogDb
{
 /// <summary>
 /// Create instance of the steps requested
 /// </summary>
 class WizardFactory
 {
  #region Singleton
  /// <summary>
  /// Created once by the static constructor, so Instance is never null.
  /// </summary>
  private static WizardFactory m_Instance;
  public static WizardFactory Instance
  {
   get
   {
    return m_Instance;
   }
  }

  static WizardFactory()
  {
   m_Instance = new WizardFactory();
  }
  #endregion

  private List<IWizardStep> m_steps = new List<IWizardStep>();
  private IWizardStep m_upgraderStep;
  protected WizardFactory()
  {
  }
  
  #region Public Properties
  public IWizardController Container
  {
   get
   {
    return m_container;
   }
   set
   {
    m_container = value;
   }
  }

  /// <summary>
  /// Read from WizardConfiguration.Instance on every access, so a change applies to steps created
  /// afterwards but not to cached ones.
  /// </summary>
  protected bool SilentMode
  {
   get
   {
    return WizardConfiguration.Instance.SilentMode;
   }
  }
  #endregion

  #region Public Methods

  /// <summary>
  /// Step types with no case here get an empty title, which is returned as is without going through
  /// ReplaceIDSString.
  /// </summary>
  public static string GetPageTitle(EWizardSteps stepID)
  {
   string pageTitle = string.Empty;
 
   switch(stepID)
   {
    case EWizardSteps.Welcome:              pageTitle = BtStrings.IDS_WIZARD_WELCOME;  break;
    case EWizardSteps.SQLConnectOrInstall:  pageTitle = BtStrings.IDS_WIZARD_CONNECTION_TYPE;  break;
    case EWizardSteps.SQLDownload:          pageTitle = BtStrings.IDS_WIZARD_DOWNLOAD_INSTALL;  break;
    case EWizardSteps.SQLInstallInstance:   pageTitle = BtStrings.IDS_WIZARD_NEW_INSTANCE;  break;
    case EWizardSteps.SQLInstallFail:       pageTitle = BtStrings.IDS_WIZARD_INSTALL_FAIL;  break;
    case EWizardSteps.SQLSelectServer:      pageTitle = BtStrings.IDS_WIZARD_DB_INFORMATION;  break;
    case EWizardSteps.NewDBName:            pageTitle = BtStrings.IDS_WIZARD_NEW_DB;  break;
    case EWizardSteps.SelectDB:             pageTitle = BtStrings.IDS_WIZARD_EXISTING_DB; break;
    case EWizardSteps.SetupSuccess:         pageTitle = BtStrings.IDS_WIZARD_COMPLETE;  break;
    case EWizardSteps.SetupFail:            pageTitle = BtStrings.IDS_WIZARD_SETUP_FAIL;  break;
    case EWizardSteps.Upgrade:              pageTitle = BtStrings.IDS_WIZARD_UPGRADE;  break;
    case EWizardSteps.SetupProgress:        pageTitle = BtStrings.IDS_WIZARD_SETTING_UP;  break;
    case EWizardSteps.Maintenance:          pageTitle = BtStrings.IDS_WIZARD_DB_MAINTENANCE;  break;
    case EWizardSteps.RemoteMaintenance:    pageTitle = BtStrings.IDS_WIZARD_DB_REMOTE_MAINTENANCE;  break;
    case EWizardSteps.ReadyToSetup:         pageTitle = BtStrings.IDS_WIZARD_READY_SETUP;  break;
    case EWizardSteps.UnprivilegedUser:
    case EWizardSteps.UnprivilegedUpgrader: pageTitle = BtStrings.IDS_WIZARD_NO_RIGHTS; break;

   }
   if (!string.IsNullOrEmpty(pageTitle))
   {
    pageTitle = UiHelper.ReplaceIDSString(pageTitle);
   }
   return pageTitle;
  }

  public IWizardStep CreateStep(EWizardSteps stepType)
  {
   // Both unprivileged variants are built as UnprivilegedUserStep, which always passes
   // EWizardSteps.UnprivilegedUser to its base. For that reason the upgrader variant is cached in
   // its own field instead of being looked up in m_steps by step type.
   IWizardStep ws = stepType == EWizardSteps.UnprivilegedUpgrader ? m_upgraderStep : FindStep(stepType);
   if(ws != null)
   {
    return ws;
   }

   WizardConfiguration config = WizardConfiguration.Instance;
   IWizardPage page = null;
   switch(stepType)
   {
    case EWizardSteps.Welcome:
         // In silent mode page stays null and the step is built without any UI.
         if(!SilentMode)
         {
          page = new MessagePage(GetPageTitle(stepType), true, false, m_container, config) { Message = UiHelper.ReplaceIDSString(Resources.IDS_WIZARD_WELCOME_MESSAGE) };
         }
         ws = new WelcomeStep(page);
         break;
    case EWizardSteps.SQLConnectOrInstall:
         if(!SilentMode)
         {
          page = new SQLConnectOrInstallPage(GetPageTitle(stepType), m_container, config);
         }
         ws = new SQLConnectOrInstallStep(page);
         break;
    case EWizardSteps.SQLSelectServer:
         if(!SilentMode)
         {
          page = new SQLSelectServerPage(GetPageTitle(stepType), m_container, config);
         }
         ws = new SQLSelectServerStep(page);
         break;
    case EWizardSteps.SQLDownload:
         if(!SilentMode)
         {
          page = new SQLDownloadPage(GetPageTitle(stepType), m_container, config);
         }
         ws = new SQLDownloadStep(page);
         break;
    case EWizardSteps.SQLInstallInstance:
         if(!SilentMode)
         {
          page = new SQLInstallInstancePage(GetPageTitle(stepType), m_container, config);
         }
         ws = new SQLInstallInstanceStep(page);
         break;
    case EWizardSteps.SQLInstallFail:
         if (!SilentMode)
         {
          page = new MessagePage(GetPageTitle(stepType), false, true, m_container, config) { TitleImage = Seagull.BtSystem.UI.Properties.Resources.error_hires, ShowTitleImage = true, Message = Resources.IDS_SQL_INSTALL_FAIL };
         }
         ws = new SQLInstallFailStep(page);
         break;
    case EWizardSteps.SelectDB:
        if(!SilentMode)
        {
         page = new SelectDBPage(GetPageTitle(stepType), m_container, config);
        }
        ws = new SelectDBStep(page);
        break;
    case EWizardSteps.NewDBName:
        if (!SilentMode)
        {
         page = new DBNamePage(GetPageTitle(stepType), m_container, config);
        }
        ws = new DBNameStep(page);
        break;
    // Maintenance and RemoteMaintenance share MaintenancePage and MaintenanceStep and differ only
    // in the boolean passed to the page.
    case EWizardSteps.Maintenance:
        if (!SilentMode)
        {
         page = new MaintenancePage(GetPageTitle(stepType), m_container, config, false);
        }
        ws = new MaintenanceStep(page);
        break;
    case EWizardSteps.RemoteMaintenance:
        if (!SilentMode)
        {
         page = new MaintenancePage(GetPageTitle(stepType), m_container, config, true);
        }
        ws = new MaintenanceStep(page);
        break;
    case EWizardSteps.Upgrade:
        if (!SilentMode)
        {
         page = new UpgradePage(GetPageTitle(stepType), m_container, config);
        }
        ws = new UpgradeStep(page);
        break;
    case EWizardSteps.ReadyToSetup:
        if (!SilentMode)
        {
         page = new ReadyToSetupPage(GetPageTitle(stepType), m_container, config);
        }
        ws = new ReadyToSetupStep(page);
        break;
    case EWizardSteps.SetupProgress:
        if (!SilentMode)
        {
         page = new SetupProgressPage(GetPageTitle(stepType), m_container, config);
        }
        ws = new SetupProgressStep(page);
        break;
    case EWizardSteps.UnprivilegedUser:
        if (!SilentMode)
        {
         // Each variant asks GetPageTitle with its own ID, and both get the same no-rights title;
         // the last page argument is false here and true for the upgrader.
         page = new UnpriviligedUserPage(GetPageTitle(EWizardSteps.UnprivilegedUser), m_container, config, false);
        }
        ws = new UnprivilegedUserStep(page);
        break;
    case EWizardSteps.UnprivilegedUpgrader:
        if (!SilentMode)
        {
         page = new UnpriviligedUserPage(GetPageTitle(EWizardSteps.UnprivilegedUpgrader), m_container, config, true);
        }
        ws = new UnprivilegedUserStep(page);
        break;
   }
   // A type with no case leaves ws null, so nothing is cached, null is returned, and a later
   // request tries again.
   if(ws != null)
   {
    if(stepType == EWizardSteps.UnprivilegedUpgrader)
    {
     m_upgraderStep = ws;
    }
    else
    {
     m_steps.Add(ws);
    }
   }
   return ws;
  }

  /// <summary>
  /// After this, every CreateStep call builds a new step and, outside silent mode, a new page.
  /// </summary>
  public void ClearCache()
  {
   m_steps.Clear();
   m_upgraderStep = null;
  }

  #endregion

  #region Private Methods
  /// <summary>
  /// Builds a throwaway BaseWizardStep for the type and returns the first cached step it reports as
  /// equal, or null when none matches; the matching rests on BaseWizardStep.Equals.
  /// </summary>
  IWizardStep FindStep(EWizardSteps stepType)
  {
   IWizardStep findWS = new BaseWizardStep(stepType);

   return m_steps.Find(findWS.Equals);
  }

  #endregion
  IWizardController m_container;
 }
}
