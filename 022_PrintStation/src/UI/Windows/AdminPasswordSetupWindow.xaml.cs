/*
 * A dialog that checks the old password against AppData when one is set, requires the new password
 * and its confirmation to match, then stores and saves the new value.
 */
using System.Windows;
using PrintStation.Support;

namespace PrintStation.UI.Windows
{
    /// <summary>
    /// Sets the administrator password (asked to leave full screen): the old one first when one is
    /// set, the new one twice. An empty new password removes it.
    /// </summary>
    public partial class AdminPasswordSetupWindow : Window
    {
        private readonly AppData _appData;

        public AdminPasswordSetupWindow(AppData appData)
        {
            InitializeComponent();
            _appData = appData;
            // With no password set there is nothing to verify, so the old-password row is hidden.
            // OK_Click skips the same check on the same condition.
            if (string.IsNullOrEmpty(_appData.AdminPassword))
            {
                _oldPasswordRow.Visibility = Visibility.Collapsed;
            }
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            string caption = Properties.Resources.Control_MainWindowTitle;
            if (!string.IsNullOrEmpty(_appData.AdminPassword) && _oldPassword.Password != _appData.AdminPassword)
            {
                MessageBox.Show(this, Properties.Resources.Message_OldPasswordIncorrect, caption);
                _oldPassword.Focus();
                return;
            }
            if (_newPassword.Password != _confirmPassword.Password)
            {
                MessageBox.Show(this, Properties.Resources.Message_PasswordsDontMatch, caption);
                _confirmPassword.Focus();
                return;
            }

            // Both checks have passed at this point. An empty new password clears the stored one,
            // and setting DialogResult to true closes the dialog.
            _appData.AdminPassword = _newPassword.Password;
            _appData.Save();
            MessageBox.Show(this, Properties.Resources.Control_PasswordUpdate, caption);
            DialogResult = true;
        }
    }
}
