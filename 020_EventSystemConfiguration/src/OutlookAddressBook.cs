/*
 * Reads Outlook address lists through a Redemption RDO session and turns their entries into
 * Contact objects. AddOutlookAddressLists creates and logs on the session once, then reloads the
 * list collection exposed by AddressLists. DefaultAddressListName returns an empty string until
 * that session exists. GetOutlookAddresses walks one list, preferring the company and file-as name
 * from a linked contact item, and keeps only entries that have an SMTP address.
 */
using System;
using System.Collections.Generic;
using Redemption;

namespace EventSystem.Configuration
{
    class OutlookAddressBook
    {
        /// <summary>
        /// Created lazily on the first AddOutlookAddressLists call and reused afterwards.
        /// </summary>
        private RDOSession outlookSession;
        private RDOAddressLists addressLists;

        public OutlookAddressBook()
        {

        }

        public string DefaultAddressListName
        {
            get 
            {
                string name = string.Empty;

                if( outlookSession != null )
                {
                    name = outlookSession.AddressBook.DefaultAddressList.Name;
                }

                return name;
            }
        }

        public RDOAddressLists AddressLists
        {
            get { return addressLists; }
        }

        public void AddOutlookAddressLists()
        {
            if( outlookSession == null )
            {
                outlookSession = new RDOSessionClass();
                outlookSession.Logon( "", "", null, null, null, null );
            }

            // Reloaded on every call, replacing the collection handed out earlier.
            addressLists = outlookSession.AddressBook.AddressLists( true );
        }

        public List<Contact> GetOutlookAddresses( RDOAddressList addressList )
        {
           
            List<Contact> contacts = new List<Contact>();

            // An exception stops the walk quietly, and the contacts collected so far are returned.
            try
            {
                foreach( RDOAddressEntry address in addressList.AddressEntries )
                {
                    string addressName = address.Name;
                    string emailAddress = address.SMTPAddress;
                    string organization = address.CompanyName;
                    RDOContactItem contactItem = address.GetContact();

                    if( contactItem != null )
                    {
                        // Overrides the entry's company even when the contact's value is empty, in
                        // which case Company stays unset below.
                        organization = contactItem.CompanyName;
                        string name = contactItem.FileAs;
                        // A file-as value spanning several lines is ignored, and the address
                        // entry's own name is kept.
                        if( !name.Contains( "\n" ) )
                        {
                            addressName = name;
                        }
                    }

                    // Entries without an SMTP address are dropped, whatever their name or company.
                    if( !String.IsNullOrEmpty( emailAddress ) )
                    {
                        Contact contact = new Contact();

                        if( !String.IsNullOrEmpty( addressName ) )
                        {
                            contact.Name = addressName;
                        }

                        if( !String.IsNullOrEmpty( emailAddress ) )
                        {
                            contact.Address = emailAddress;
                        }

                        if( !String.IsNullOrEmpty( organization ) )
                        {
                            contact.Company = organization;
                        }

                        contacts.Add( contact );
                    }
                }
            }
            catch( Exception )
            {

            }

            return contacts;
        }
    }
}
