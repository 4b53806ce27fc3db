// Stand-in for Redemption, the MAPI COM library over Outlook's address book (interop assembly
// Interop.Redemption): the members part 020 calls. Outlook and MAPI are not on this machine, so a
// session logs on to an address book that holds no address lists.
using System.Collections;
using System.Collections.Generic;

namespace Redemption
{
    public interface RDOSession
    {
        RDOAddressBook AddressBook { get; }
        void Logon(object profileName, object password, object showDialog, object newSession, object parentWindowHandle, object noMail);
    }

    public class RDOSessionClass : RDOSession
    {
        private readonly RDOAddressBook _addressBook = new RDOAddressBook();

        public RDOAddressBook AddressBook
        {
            get { return _addressBook; }
        }

        /// <summary>There is no MAPI profile to open: the session stays with the empty address book.</summary>
        public void Logon(object profileName, object password, object showDialog, object newSession, object parentWindowHandle, object noMail)
        {
        }
    }

    public class RDOAddressBook
    {
        private readonly RDOAddressLists _lists = new RDOAddressLists();

        /// <summary>The default list: the first list, none when there is none.</summary>
        public RDOAddressList DefaultAddressList
        {
            get { return _lists.Count > 0 ? _lists[0] : null; }
        }

        public RDOAddressLists AddressLists(bool includeHidden)
        {
            return _lists;
        }
    }

    public class RDOAddressLists : IEnumerable
    {
        private readonly List<RDOAddressList> _lists = new List<RDOAddressList>();

        public int Count
        {
            get { return _lists.Count; }
        }

        public RDOAddressList this[int index]
        {
            get { return _lists[index]; }
        }

        public IEnumerator GetEnumerator()
        {
            return _lists.GetEnumerator();
        }
    }

    public class RDOAddressList
    {
        public string Name { get; set; }
        public List<RDOAddressEntry> AddressEntries { get; } = new List<RDOAddressEntry>();
    }

    public class RDOAddressEntry
    {
        public string Name { get; set; }
        public string SMTPAddress { get; set; }
        public string CompanyName { get; set; }
        public RDOContactItem Contact { get; set; }

        public RDOContactItem GetContact()
        {
            return Contact;
        }
    }

    public class RDOContactItem
    {
        public string CompanyName { get; set; }
        public string FileAs { get; set; }
    }
}
