/*
 * Builds Active Directory address books of Contact objects. One book is built for each child of
 * the "OU=UserAccounts" container under the default directory entry, plus a combined book for the
 * whole container keyed by a resource string. GetActiveDirectoryAddressLists must run before OUs,
 * AllUsers or GetAddressFromBook return anything useful, because the lookups index the dictionary
 * directly. Every book is filled by GetADAddresses, which searches user objects and turns the
 * qualifying ones into contacts.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Collections;

namespace EventSystem.Configuration
{
    class ActiveDirectoryBook
    {
        /// <summary>
        /// Names in display order: the combined-book resource name first, then each OU name in the
        /// order the directory enumerates them.
        /// </summary>
        private ArrayList activeDirectoryOUs = new ArrayList();
        /// <summary>
        /// Maps each name in activeDirectoryOUs to its contacts; Add throws on a repeated key, so
        /// calling the loader twice or meeting two OUs with the same name raises ArgumentException.
        /// </summary>
        private Dictionary<string, List<Contact>> OUBooks;
       
        public ActiveDirectoryBook()
        {
            OUBooks = new Dictionary<string, List<Contact>>();
        }

        public void GetActiveDirectoryAddressLists()
        {
            DirectoryEntry entry = new DirectoryEntry();
            DirectoryEntry userAccounts = entry.Children.Find( "OU=UserAccounts" );
            activeDirectoryOUs.Add( Properties.Resources.activeDirectory ); 
            foreach( DirectoryEntry child in userAccounts.Children )
            {
                string strChild = child.Name;
                // For a child named "OU=Sales" the split gives ["OU", "Sales"], and ou[1] is
                // "Sales"; only the text between the first and second '=' is kept.
                string[] ou = strChild.Split( new char[] { '=' } );
                activeDirectoryOUs.Add( ou[1] );
                OUBooks.Add( ou[1], GetADAddresses( child ) );
            }

            // Searched after the loop over the whole container, so the combined book also contains
            // users that sit in the child OUs.
            OUBooks.Add( Properties.Resources.activeDirectory,
                         GetADAddresses( userAccounts ) );

            userAccounts.Close();
            userAccounts.Dispose();
            entry.Close();
            entry.Dispose();
        }

        private List<Contact> GetADAddresses( DirectoryEntry ouBranch )
        {
            List<Contact> contacts = new List<Contact>();

            // Any exception ends the search quietly, and the contacts gathered up to that point
            // are returned.
            try
            {
                DirectorySearcher ouSearcher =
                    new DirectorySearcher( ouBranch );
                ouSearcher.Filter = "(objectClass=user)";
                foreach( SearchResult resultEntry in ouSearcher.FindAll() )
                {
                    string EmailAddress = GetProperty( resultEntry, "mail" );
                    string show = GetProperty( resultEntry, "showinaddressbook" );
                    // A user is listed only when it has both a mail value and any
                    // showinaddressbook value.
                    if( !string.IsNullOrEmpty( EmailAddress )
                         && !string.IsNullOrEmpty( show ) )
                    {
                        string name = GetProperty( resultEntry, "displayname" );
                        string company = GetProperty( resultEntry, "company" );
                        string groupType = GetProperty( resultEntry, "grouptype" );

                        Contact contact = new Contact();

                        if( !String.IsNullOrEmpty( name ) )
                        {
                            contact.Name = name;
                        }

                        if( !String.IsNullOrEmpty( EmailAddress ) )
                        {
                            contact.Address = EmailAddress;
                        }

                        if( !String.IsNullOrEmpty( company ) )
                        {
                            contact.Company = company;
                        }

                        // Entries carrying any grouptype value are skipped, so only entries
                        // without one reach the list.
                        if( String.IsNullOrEmpty( groupType ) )
                        {
                            contacts.Add( contact ); 
                        }
                        
                    }
                }

                ouSearcher.Dispose();
                // Closes and disposes the entry it was given, including the UserAccounts container
                // when building the combined book.
                ouBranch.Close();
                ouBranch.Dispose();
            }
            catch( Exception )
            {
                
            }

            return contacts; 
        }

        public ArrayList OUs
        {
            get { return activeDirectoryOUs; }
        }

        public List<Contact> AllUsers
        {
            get 
            { 
                // Throws KeyNotFoundException until GetActiveDirectoryAddressLists has run.
                return OUBooks[Properties.Resources.activeDirectory];   
            }
        }

        public List<Contact> GetAddressFromBook( string name )
        {
            // The name must be one of the entries in OUs; any other name throws
            // KeyNotFoundException.
            return OUBooks[name]; 
        }

        private string GetProperty( SearchResult searchResult,
                               String PropertyName )
        {
            if( searchResult.Properties.Contains( PropertyName ) )
            {
                // Only the first value of a multi-valued attribute is returned, converted with
                // ToString.
                return searchResult.Properties[PropertyName][0].ToString();
            }
            else
            {
                return String.Empty;
            }
        }
    }
}
