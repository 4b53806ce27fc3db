using System.Collections.Generic;

namespace EventSystem.Configuration
{
    /// <summary>
    /// Used when you select the "To" browse button for selecting a MSN contact
    /// </summary>
    class AddressBook
    {
		string name;
        List<Contact> book;

        /// <summary>
        /// The list is stored as given, not copied, so the caller's later changes show through
        /// Book.
        /// </summary>
        public AddressBook(string name, List<Contact> list)
        {
            this.name = name;
            book = list;
        }

        /// <summary>
        /// Returns the name so that list controls display the book by its name.
        /// </summary>
        public override string ToString()
        {
            return name;
        }

        public string Name
        {
            get { return name; }
        }

        public List<Contact> Book
        {
            get { return book; }
        }
    }
}
