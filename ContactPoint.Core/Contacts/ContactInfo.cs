/*
 * A plain contact record whose constructor leaves no string or collection null. Every text field
 * starts empty, the three collections start as empty lists and the default phone is a blank
 * ContactPhone. Clone builds a copy through the ReflectionClone extension to satisfy ICloneable.
 */
using System;
using System.Collections.Generic;
using ContactPoint.Common.Contacts;
using ContactPoint.Core.Helpers;

namespace ContactPoint.Core.Contacts
{
    public class ContactInfo : IContactInfo, ICloneable
    {
        /// <summary>
        /// The backend key of the contact. It is empty until set, and contacts with an empty key
        /// are skipped when an address book's contacts are read.
        /// </summary>
        public string Key { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string Company { get; set; }
        public string JobTitle { get; set; }
        public string Country { get; set; }
        public string State { get; set; }
        public string City { get; set; }
        public string Street { get; set; }
        public string PostalCode { get; set; }
        public string Note { get; set; }
        public IContactPhone DefaultPhoneNumber { get; set; }
        public ICollection<IContactPhone> PhoneNumbers { get; set; }
        public ICollection<IContactEmail> Emails { get; set; }
        public ICollection<string> Tags { get; set; }

        public ContactInfo()
        {
            Key = string.Empty;
            FirstName = string.Empty;
            MiddleName = string.Empty;
            LastName = string.Empty;
            Company = string.Empty;
            JobTitle = string.Empty;
            Country = string.Empty;
            State = string.Empty;
            City = string.Empty;
            Street = string.Empty;
            PostalCode = string.Empty;
            Note = string.Empty;
            PhoneNumbers = new List<IContactPhone>();
            Emails = new List<IContactEmail>();
            Tags = new List<string>();
            // A blank phone rather than null, so reading DefaultPhoneNumber.Number on a fresh
            // record gives an empty string.
            DefaultPhoneNumber = new ContactPhone();
        }

        public object Clone()
        {
            return this.ReflectionClone<ContactInfo>();
        }
    }
}
