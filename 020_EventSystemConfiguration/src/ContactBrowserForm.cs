/*
 * Lists contacts by address book for the user to pick. The constructor reads the
 * OutlookAddressBook and ActiveDirectoryBook sources into AddressBook items in the combo box,
 * reading every book in full before the form is shown. Choosing a book fills the list view with
 * that book's contacts, and OK copies the contacts of the selected rows into Contacts.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Redemption;
using Seagull.Framework.Controls;

namespace EventSystem.Configuration
{
    /// <summary>
    /// Picks e-mail contacts from the address books this computer reaches: Outlook's address lists
    /// and the Active Directory's user OUs. A source that cannot be read adds no book; with none,
    /// the list stays empty and says so.
    /// </summary>
    internal class ContactBrowserForm : FrameworkForm
    {
        private readonly ComboBox bookComboBox = new ComboBox();
        private readonly ListView contactListView = new ListView();
        /// <summary>
        /// Empty until OK is clicked; each OK replaces it with a new list.
        /// </summary>
        private List<Contact> _contacts = new List<Contact>();

        public ContactBrowserForm()
        {
            Text = Properties.Resources.addressBooks;
            ClientSize = new System.Drawing.Size(480, 360);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;

            bookComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            bookComboBox.Dock = DockStyle.Top;
            bookComboBox.SelectedIndexChanged += new EventHandler(bookComboBox_SelectedIndexChanged);
            contactListView.View = View.Details;
            contactListView.FullRowSelect = true;
            contactListView.MultiSelect = false;
            contactListView.HideSelection = false;
            contactListView.Dock = DockStyle.Fill;
            // The column order matches the string array built for each row.
            contactListView.Columns.Add("Name", 150);
            contactListView.Columns.Add("E-mail address", 170);
            contactListView.Columns.Add("Company", 130);

            Button okButton = new Button();
            okButton.DialogResult = DialogResult.OK;
            // The button's DialogResult closes the modal form, but only after this handler has
            // filled Contacts.
            okButton.Click += new EventHandler(okButton_Click);
            // The list view is added before the combo box, so the top-docked combo box is laid out
            // first and the Fill list takes the space that is left.
            Controls.Add(contactListView);
            Controls.Add(bookComboBox);
            NewFilterForm.AddOkCancel(this, okButton);

            AddOutlookBooks();
            AddActiveDirectoryBooks();
            // Selecting index 0 raises SelectedIndexChanged, so the first book's contacts are
            // shown at once.
            if (bookComboBox.Items.Count > 0)
            {
                bookComboBox.SelectedIndex = 0;
            }
            else
            {
                // The placeholder is a string, not an AddressBook, so the list stays empty and OK
                // returns no contacts.
                bookComboBox.Items.Add(Properties.Resources.noAddressBooks);
                bookComboBox.SelectedIndex = 0;
            }
        }

        private void AddOutlookBooks()
        {
            // Any exception ends the loop and is swallowed; books added before it stay in the
            // list.
            try
            {
                OutlookAddressBook outlook = new OutlookAddressBook();
                outlook.AddOutlookAddressLists();
                foreach (RDOAddressList list in outlook.AddressLists)
                {
                    // Each list's contacts are fetched here, not when the book is chosen.
                    bookComboBox.Items.Add(new AddressBook(list.Name, outlook.GetOutlookAddresses(list)));
                }
            }
            catch (Exception)
            {
            }
        }

        private void AddActiveDirectoryBooks()
        {
            try
            {
                ActiveDirectoryBook directory = new ActiveDirectoryBook();
                directory.GetActiveDirectoryAddressLists();
                foreach (string ou in directory.OUs)
                {
                    bookComboBox.Items.Add(new AddressBook(ou, directory.GetAddressFromBook(ou)));
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>Allows choosing several contacts at once.</summary>
        public void EnableMultiSelect()
        {
            // MultiSelect stays off until this is called, so by default at most one contact comes
            // back.
            contactListView.MultiSelect = true;
        }

        /// <summary>The contacts chosen when OK was pressed.</summary>
        public List<Contact> Contacts
        {
            get { return _contacts; }
        }

        private void bookComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The list is cleared first so that switching books never mixes their contacts.
            contactListView.Items.Clear();
            AddressBook book = bookComboBox.SelectedItem as AddressBook;
            if (book != null)
            {
                foreach (Contact contact in book.Book)
                {
                    // The Contact is kept in the item's Tag so that OK can return it without
                    // matching on text.
                    contactListView.Items.Add(new ListViewItem(new string[] { contact.Name, contact.Address, contact.Company })).Tag = contact;
                }
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            _contacts = new List<Contact>();
            // Contacts come back in the order of the list view's SelectedItems.
            foreach (ListViewItem item in contactListView.SelectedItems)
            {
                _contacts.Add((Contact)item.Tag);
            }
        }
    }
}
