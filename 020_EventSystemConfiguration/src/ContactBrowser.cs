/*
 * Wraps a modal contact picker and turns the chosen contacts into one semicolon-separated address
 * string. Set MultiSelect before Browse, since the flag only reaches the form when Browse creates
 * it. Browse replaces the contact list only on OK, so Contacts and Addresses keep their earlier
 * values after a cancel.
 */
using System.Collections.Generic;

namespace EventSystem.Configuration
{
    public class ContactBrowser
    {
	    private bool _multiselect;
        private List<Contact> _contacts = new List<Contact>();


        public ContactBrowser()
        {
           	
        }


        public bool Browse()
        {
            ContactBrowserForm form = new ContactBrowserForm();

            if (_multiselect)
            {
                form.EnableMultiSelect();
            }

            // A form that is already disposed is never shown; Browse then returns false.
            if(!form.IsDisposed && form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                _contacts = form.Contacts;
    
                return true;
            }

            return false;
        }

        public List<Contact> Contacts
        {
	        get
	        { 
                return _contacts;
            }
        }

        public bool MultiSelect
        {
	        get
            { 
		        return _multiselect;
	        }

	        set
            { 
		        _multiselect = value;
	        }
        }

        public string Addresses
        {
            get
            {
                string currentAddresses = "";

                foreach (Contact contact in _contacts)
                {
                    // Each contact becomes "Name <Address>", so two contacts give "A <a>; B <b>".
                    currentAddresses = CombineAddresses(currentAddresses, string.Format("{0} <{1}>", contact.Name, contact.Address));
                }

                return currentAddresses;
            }
        }

        public string GetAppendedAddresses(string initialAddresses)
        {
            return CombineAddresses(initialAddresses, this.Addresses);
        }

        /// <summary>
        /// Adds "; " only when both sides are non-empty: ("a", null) gives "a", and (null, "")
        /// gives "" rather than null.
        /// </summary>
        public static string CombineAddresses(string address1, string address2)
        {
            if (!string.IsNullOrEmpty(address1))
            {
                if (!string.IsNullOrEmpty(address2))
                {
                    return address1 + "; " + address2;
                }
                else
                {
                    return address1;
                }
            }
            else if (!string.IsNullOrEmpty(address2))
            {
                return address2;
            }

            return "";
        }

    }//class
}//ns
