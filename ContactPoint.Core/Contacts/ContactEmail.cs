/*
 * An email address with a comment; both start as empty strings rather than null.
 */
using ContactPoint.Common.Contacts;

namespace ContactPoint.Core.Contacts
{
    public class ContactEmail : IContactEmail
    {
        public string Comment { get; set; }
        public string Email { get; set; }

        public ContactEmail()
        {
            Comment = string.Empty;
            Email = string.Empty;
        }
    }
}
