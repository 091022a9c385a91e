/*
 * The contact fields an address book reads and writes: names, employer, address, note, phone
 * numbers, e-mails and tags; only Key is read-only.
 */
using System.Collections.Generic;

namespace ContactPoint.Common.Contacts
{
    /// <summary>
    /// Contact data as an address book keeps it under its own Key.
    /// </summary>
    public interface IContactInfo
    {
        /// <summary>
        /// Identifies the contact within its address book; the XML address book stores it as the
        /// contact element's key attribute.
        /// </summary>
        string Key { get; }
        string FirstName { get; set; }
        string MiddleName { get; set; }
        string LastName { get; set; }
        string Company { get; set; }
        string JobTitle { get; set; }
        string Country { get; set; }
        string State { get; set; }
        string City { get; set; }
        string Street { get; set; }
        string PostalCode { get; set; }
        string Note { get; set; }
        IContactPhone DefaultPhoneNumber { get; set; }
        ICollection<IContactPhone> PhoneNumbers { get; }
        ICollection<IContactEmail> Emails { get; }
        ICollection<string> Tags { get; }
    }
}
