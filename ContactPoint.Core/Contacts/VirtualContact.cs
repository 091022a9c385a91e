/*
 * Holds a contact in memory under its own Guid identity. UpdateFromInfo copies every field and
 * collection from an IContactInfo, and EqualsTo compares the same fields against one. The phone,
 * email and tag lists are handed out directly through the interface collections, so callers edit
 * the same lists that EqualsTo compares. UpdateFromInfo swaps in new lists, so collection
 * references taken before an update stop tracking the contact. Clone passes the work to a
 * reflection-based cloner.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ContactPoint.Common.Contacts;
using ContactPoint.Core.Helpers;
using System.Collections.ObjectModel;

namespace ContactPoint.Core.Contacts
{
    internal class VirtualContact : IContact
    {
        [DoNotClone]
        public ICollection<AddressBookWrapper> LinkedAddressBooks
        {
            get { return _linkedAddressBooks; }
        }

        /// <summary>
        /// Readonly, so one ObservableCollection instance lasts as long as the contact and only its
        /// contents change.
        /// </summary>
        private readonly ObservableCollection<AddressBookWrapper> _linkedAddressBooks = 
            new ObservableCollection<AddressBookWrapper>();

        private List<IContactPhone> _phones = new List<IContactPhone>();
        private List<IContactEmail> _emails = new List<IContactEmail>();
        private List<string> _tags = new List<string>();

        public VirtualContact()
        {
            // The Id is set once here. Its setter is protected, so only this class or a subclass
            // can change it later, and Key is derived from it.
            Id = Guid.NewGuid();
        }

        internal void UpdateFromInfo(IContactInfo contactInfo)
        {
            FirstName = contactInfo.FirstName;
            MiddleName = contactInfo.MiddleName;
            LastName = contactInfo.LastName;
            Company = contactInfo.Company;
            JobTitle = contactInfo.JobTitle;
            Country = contactInfo.Country;
            State = contactInfo.State;
            City = contactInfo.City;
            Street = contactInfo.Street;
            PostalCode = contactInfo.PostalCode;
            Note = contactInfo.Note;
            DefaultPhoneNumber = contactInfo.DefaultPhoneNumber;
            // Each list is a fresh copy, so later edits to contactInfo's collections don't reach
            // this contact. A null collection makes the List constructor throw
            // ArgumentNullException.
            _phones = new List<IContactPhone>(contactInfo.PhoneNumbers);
            _emails = new List<IContactEmail>(contactInfo.Emails);
            _tags = new List<string>(contactInfo.Tags);
        }

        internal bool EqualsTo(IContactInfo contactInfo)
        {
            // Text fields use the static string.Equals, so a null field on either side only makes
            // the pair unequal, and two nulls are equal.
            if (string.Equals(FirstName, contactInfo.FirstName) &&
                string.Equals(MiddleName, contactInfo.MiddleName) &&
                string.Equals(LastName, contactInfo.LastName) && 
                string.Equals(Company, contactInfo.Company) &&
                string.Equals(JobTitle, contactInfo.JobTitle) &&
                string.Equals(Country, contactInfo.Country) &&
                string.Equals(State, contactInfo.State) &&
                string.Equals(City, contactInfo.City) &&
                string.Equals(Street, contactInfo.Street) &&
                string.Equals(PostalCode, contactInfo.PostalCode) &&
                string.Equals(Note, contactInfo.Note))
            {
                // && binds tighter than ||, so this reads as both-null OR (both non-null AND same
                // Comment AND same Number). The non-null checks guard the member accesses, and a
                // single null side fails the match.
                if(DefaultPhoneNumber == null && contactInfo.DefaultPhoneNumber == null ||
                    (DefaultPhoneNumber != null && contactInfo.DefaultPhoneNumber != null) &&
                    string.Equals(DefaultPhoneNumber.Comment, contactInfo.DefaultPhoneNumber.Comment) &&
                    string.Equals(DefaultPhoneNumber.Number, contactInfo.DefaultPhoneNumber.Number))
                {
                    // Each collection is checked for containment in both directions, so order and
                    // duplicates don't matter. For example, phones [A, A] against [A] match, while
                    // [A] against [A, B] fails the reverse check.
                    if (_phones.All(x =>
                                    contactInfo.PhoneNumbers.Any(
                                        y => y.Comment == x.Comment && y.Number == x.Number)) &&
                        contactInfo.PhoneNumbers.All(x =>
                                  _phones.Any(y => y.Comment == x.Comment && y.Number == x.Number)) &&
                        _emails.All(x =>
                                    contactInfo.Emails.Any(
                                        y => y.Comment == x.Comment && y.Email == x.Email)) &&
                        contactInfo.Emails.All(x =>
                                  _emails.Any(y => y.Comment == x.Comment && y.Email == x.Email)) &&
                        _tags.All(x => contactInfo.Tags.Any(y => y.Equals(x))))
                        return contactInfo.Tags.All(x => _tags.Any(y => y.Equals(x)));
                }
            }
            // Reached whenever any earlier stage fails.
            return false;
        }

        #region IContact

        public Guid Id { get; protected set; }
        
        public String FirstName { get; set; }
        public String MiddleName { get; set; }
        public String LastName { get; set; }
        public String Company { get; set; }
        public String JobTitle { get; set; }
        public String Country { get; set; }
        public String State { get; set; }
        public String City { get; set; }
        public String Street { get; set; }
        public String PostalCode { get; set; }
        public String Note { get; set; }
        public IContactPhone DefaultPhoneNumber { get; set; }

        public string Key
        {
            // Uses Guid's default string form, so the key stays fixed for the contact's lifetime
            // unless a subclass resets Id.
            get { return Id.ToString(); }
        }
        public ICollection<IContactPhone> PhoneNumbers
        {
            // Returns the live list rather than a copy, so additions through this collection
            // change the contact directly.
            get { return _phones; }
        }
        public ICollection<IContactEmail> Emails
        {
            get { return _emails; }
        }
        public ICollection<string> Tags
        {
            get { return _tags; }
        }

        #endregion

        #region ICloneable

        public object Clone()
        {
            return ReflectionPropertyCloner.ReflectionClone(this);
        }
        #endregion
    }
}
