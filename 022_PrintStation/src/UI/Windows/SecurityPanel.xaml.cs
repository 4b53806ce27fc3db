/*
 * A settings panel that mirrors the security options of an AppData object into checkboxes.
 * Assigning AppData loads the checkboxes, WriteSettings copies them back, and HasChanged compares
 * the two using the same mapping. Most options are stored as allow or enable flags but shown as
 * disable checkboxes, so their values are inverted both ways. The Security Center button and the
 * user-based section depend on the edition check and on Repository.Exists for SecurityCenter.exe.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using PrintStation.Library.Helpers;
using Seagull.BtSystem.Support;
using Seagull.Repository;
using PrintStation.Library.UI;
using Seagull.Librarian;
using PrintStation.Support;


namespace PrintStation.UI.Windows
{
    public partial class SecurityPanel : UserControl
    {
        #region Members
        private AppData _appData;
        #endregion

        #region Construction
        public SecurityPanel()
        {
            InitializeComponent();
        }
        #endregion

        #region Event Handlers
        
        private void AdminPassword_Click(object sender, RoutedEventArgs e)
        {
            // Without administer permission the click does nothing. Otherwise the busy cursor is
            // set and the password window opens topmost and modal, blocking until it closes.
            if (!SecuritySupport.HasAdministerPermission())
                return;

            BusyCursor.Wait();

            AdminPasswordSetupWindow PasswordSetupWindow = new AdminPasswordSetupWindow(AppData);
            PasswordSetupWindow.Topmost = true;
            PasswordSetupWindow.ShowDialog();
        }

        private void SecurityCenter_Click(object sender, RoutedEventArgs e)
        {
            SeagullAppManager.LaunchSecurityCenter();
        }
        #endregion

        #region Properties
        public AppData AppData
        {
            get
            {
                return _appData;
            }

            // Assigning reloads every checkbox from the new object, discarding unsaved checkbox
            // edits.
            set
            {
                _appData = value;
                LoadSettings();
            }
        }
        #endregion

        #region Utility
        private void LoadSettings()
        {
            // With null AppData the checkboxes keep their current state, but the Security Center
            // button is still checked.
            if (_appData != null)
            {
                _disableViewOptions.IsChecked = !_appData.AllowChangingViewOptions;
                _disableDocumentSearch.IsChecked = !_appData.EnableDocumentSearch;

                _checkAdminToExitFullScreen.IsChecked = _appData.RequireAdminPasswordToExitFullscreen;
                _disablePrinterSelection.IsChecked = !_appData.AllowPrinterSelection;
                _disablePrintQuantity.IsChecked = _appData.DisablePrintQuantity;
                _disableDocumentPrintPreview.IsChecked = !_appData.EnableDocumentPrintPreview;
            }

            ValidateSecurityCenterButton();
        }

        private void ValidateSecurityCenterButton()
        {
            bool addressBarSecured;
            bool librarianServerSet;

            Seagull.Librarian.Support.GetEditionInformation(out addressBarSecured, out librarianServerSet);

            // When the edition check fails or SecurityCenter.exe is not found, the user-based
            // header and panel are collapsed and the button is disabled. Otherwise the button is
            // enabled and its tooltip cleared. The else branch does not make the collapsed parts
            // visible again.
            if ((!BtEditionHelper.IsBtEdition(BtEdition.BtAutomation, true)) || !Seagull.Repository.Repository.Exists("SecurityCenter.exe"))
            {
                _userBasedHeader.Visibility = Visibility.Collapsed;
                _userBasedSecurityPanel.Visibility = Visibility.Collapsed;

                if (_securityCenterButton.IsEnabled)
                {
                    _securityCenterButton.IsEnabled = false;
                }
            }
            else
            {
                _securityCenterButton.IsEnabled = true;
                _securityCenterButton.ToolTip = null;
            }
        }
        #endregion

        #region Public Members

        public void WriteSettings()
        {
            if (_appData != null)
            {
                // An unchecked or indeterminate (null) checkbox counts as false. Example: checking
                // the disable printer selection box stores AllowPrinterSelection = false.
                _appData.RequireAdminPasswordToExitFullscreen = _checkAdminToExitFullScreen.IsChecked.GetValueOrDefault(false);
                _appData.EnableDocumentSearch = !_disableDocumentSearch.IsChecked.GetValueOrDefault(false);
                _appData.AllowChangingViewOptions = !_disableViewOptions.IsChecked.GetValueOrDefault(false);
                _appData.AllowPrinterSelection = !_disablePrinterSelection.IsChecked.GetValueOrDefault(false);

                _appData.DisablePrintQuantity = _disablePrintQuantity.IsChecked.GetValueOrDefault(false);
                _appData.EnableDocumentPrintPreview = !_disableDocumentPrintPreview.IsChecked.GetValueOrDefault(false);
            }
        }

        public bool HasChanged()
        {
            // Returns true at the first field whose stored value differs from its checkbox under
            // the same mapping as WriteSettings, and false when AppData is null.
            if (_appData != null)
            {
                if (_appData.RequireAdminPasswordToExitFullscreen != _checkAdminToExitFullScreen.IsChecked.GetValueOrDefault(false))
                {
                    return true;
                }

                if (_appData.EnableDocumentSearch != !_disableDocumentSearch.IsChecked.GetValueOrDefault(false))
                {
                    return true;
                }

                if (_appData.AllowChangingViewOptions != !_disableViewOptions.IsChecked.GetValueOrDefault(false))
                {
                    return true;
                }

                if (_appData.AllowPrinterSelection != !_disablePrinterSelection.IsChecked.GetValueOrDefault(false))
                {
                    return true;
                }

                if (_appData.DisablePrintQuantity != _disablePrintQuantity.IsChecked.GetValueOrDefault(false))
                {
                    return true;
                }

                if (_appData.EnableDocumentPrintPreview != !_disableDocumentPrintPreview.IsChecked.GetValueOrDefault(false))
                {
                    return true;
                }
            }

            return false;
        }
        #endregion
    }
}
