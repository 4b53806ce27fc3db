/*
 * Edits which users may see a print site whose PrintSiteData is the control's DataContext. Either
 * all users may see it, when IsPublicRootFolder is true, or only the accounts listed in
 * ValidVisibleUsers. LoadPanel fills the list box and radio buttons from the data and runs on each
 * Loaded event. The add and delete buttons edit the list box, then WriteListData copies it back
 * and sets HasChanged. Each handler does nothing when DataContext is not a PrintSiteData.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using Seagull.Security.Configuration;
using PrintStation.Library.UI;
using PrintStation.Support;

using Listbox = System.Windows.Controls.ListBox;
using Button = System.Windows.Controls.Button;

using PSUserAccountInfo = PrintStation.Support.UserAccountInfo;
using SGUserAccount = Seagull.Security.Configuration.UserAccount;
using System.Collections.Generic;


namespace PrintStation.UI.Windows
{
    /// <summary>
    /// Interaction logic for SiteOptions.xaml
    /// </summary>
    public partial class SiteOptions : UserControl
    {
        public SiteOptions()
        {
            InitializeComponent();
        }

  

        public void LoadPanel()
        {
            if(this.DataContext != null && this.DataContext is PrintSiteData)
            {
                PrintSiteData data = this.DataContext as PrintSiteData;

                _userListBox.Items.Clear();

                // A public site shows an empty list, though ValidVisibleUsers keeps its entries in
                // the data.
                if (!data.IsPublicRootFolder && data.ValidVisibleUsers != null)
                {

                    foreach (PSUserAccountInfo userInfo in data.ValidVisibleUsers)
                    {
                        _userListBox.Items.Add(userInfo);
                    }

                }

                if (data.IsPublicRootFolder)
                {
                    _allUsersRadioButton.IsChecked = true;
                }
                else
                {
                    _selectedUsersRadioButton.IsChecked = true;
                }
            }
        }


        private void SiteOptions_Loaded(object sender, RoutedEventArgs e)
        {
            LoadPanel();

        }

        /// <summary>
        /// Overwrites ValidVisibleUsers with the list box contents in display order. It calls Clear
        /// without a null check, so ValidVisibleUsers must already exist.
        /// </summary>
        private void WriteListData()
        {
            if (this.DataContext != null && this.DataContext is PrintSiteData)
            {
                PrintSiteData data = this.DataContext as PrintSiteData;
                data.ValidVisibleUsers.Clear();

                foreach (PSUserAccountInfo userInfo in _userListBox.Items)
                {
                    data.ValidVisibleUsers.Add(userInfo);
                }

                data.HasChanged = true;
            }

        }


        private void AddUsersButton_Click(object sender, RoutedEventArgs e)
        {
            BusyCursor.Wait();

            AddSecurityGroupForm selectUserForm = new AddSecurityGroupForm();
            // Only OK adds anything. Each selected account is appended as a new entry with name,
            // domain and SID, without checking the list, so an account already shown appears
            // twice.
            if (selectUserForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                List<SGUserAccount> accounts = selectUserForm.SelectedAccounts;


                foreach(SGUserAccount account in accounts)
                {
                    _userListBox.Items.Add(new PSUserAccountInfo() { DisplayName = account.Name, Domain = account.Domain, SID = account.SID });
                }

                WriteListData();
                
                // Clears any selection left in the list box.
                _userListBox.SelectedIndex = -1;

            }
        }

        private void DeleteUsersButton_Click(object sender, RoutedEventArgs e)
        {
            if (_userListBox.SelectedItems.Count > 0)
            {
                int indexOfSelectedItem = -1;

                // Counting down keeps i valid, since removing an item from Items also drops it
                // from SelectedItems. The index kept is that of SelectedItems[0] when it is
                // removed. Example: with A, B, C, D and only D selected, the index is 3; the list
                // shrinks to three items, and the check below selects C at index 2.
                for(int i = _userListBox.SelectedItems.Count-1; i >= 0; i--)
                {
                    indexOfSelectedItem = _userListBox.Items.IndexOf(_userListBox.SelectedItems[i]);
                    _userListBox.Items.Remove(_userListBox.SelectedItems[i]);
                }

                if (indexOfSelectedItem != -1)
                {
                    if (indexOfSelectedItem >= _userListBox.Items.Count)
                    {
                        // When the list is now empty this is -1, leaving nothing selected.
                        _userListBox.SelectedIndex = _userListBox.Items.Count - 1;
                    }
                    else
                    {
                        _userListBox.SelectedIndex = indexOfSelectedItem;
                    }
                }

                WriteListData();

            }
        }

        /// <summary>
        /// Neither radio handler sets HasChanged or touches the user list.
        /// </summary>
        private void AllUsersRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            if (this.DataContext != null && this.DataContext is PrintSiteData)
            {
                PrintSiteData data = this.DataContext as PrintSiteData;
                data.IsPublicRootFolder = true;
            }
        }

        private void SelectUsersRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            if (this.DataContext != null && this.DataContext is PrintSiteData)
            {
                PrintSiteData data = this.DataContext as PrintSiteData;
                data.IsPublicRootFolder = false;
            }
        }


    }
}
