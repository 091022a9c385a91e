/*
 * A phone number with a comment; both start as empty strings rather than null.
 */
using ContactPoint.Common.Contacts;

namespace ContactPoint.Core.Contacts
{
    public class ContactPhone : IContactPhone
    {
        public string Comment { get; set; }
        public string Number { get; set; }
        public ContactPhone()
        {
            Number = string.Empty;
            Comment = string.Empty;
        }
    }
}
