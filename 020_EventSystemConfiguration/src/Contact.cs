/*
 * Holds one contact's name, address and company as plain settable strings, with no validation.
 */
namespace EventSystem.Configuration
{
    public class Contact
    {
        /// <summary>
        /// Each backing field starts as an empty string, not null, so a new Contact reads as blank
        /// until a caller assigns values.
        /// </summary>
        private string _name = "";
        private string _address = "";
        private string _company = "";

        public Contact()
        {
        }

        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                _name = value;
            }
        }

        public string Address
        {
            get
            {
                return _address;
            }

            set
            {
                _address = value;
            }
        }

        public string Company
        {
            get
            {
                return _company;
            }

            set
            {
                _company = value;
            }
        }
    }
}
