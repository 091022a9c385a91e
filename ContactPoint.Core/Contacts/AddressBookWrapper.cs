/*
 * Stands between the contacts manager and one address book, tracking which in-memory contact
 * belongs to each backend key. UpdateContacts compares the book's current contacts against that
 * key map, then creates, updates or drops contacts in the manager and reports each change. Until
 * an instance is set, the wrapper reads as read-only, writes do nothing and updates report no
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ContactPoint.Common.Contacts;

namespace ContactPoint.Core.Contacts
{
    class AddressBookWrapper
    {
        public Guid Id { get; private set; }
        /// <summary>
        /// Falls back to the Id as text when there is no instance or the instance has no name.
        /// </summary>
        public string Name
        {
            get
            {
                if (_instance != null && !string.IsNullOrEmpty(_instance.Name))
                {
                    return _instance.Name;
                }
                return Id.ToString();
            }
        }
               
        private IAddressBook _instance;       
        /// <summary>
        /// Maps each backend key to the contact made for it; only UpdateContacts changes it.
        /// </summary>
        private Dictionary<string, VirtualContact> _contactsMappings = new Dictionary<string, VirtualContact>();

        private ContactsManager _contactsManager;

        public AddressBookWrapper(ContactsManager contactsManager, Guid id)
        {
            _contactsManager = contactsManager;
            Id = id;
        }

        public bool ReadOnly
        {
            get { return _instance == null || _instance.ReadOnly; }
        }

        /// <summary>
        /// Lets the book write the contact with this Id under its key.
        /// </summary>
        public void MapKey(Guid contactId, string key)
        {
            // Only books derived from AddressBook keep key mappings; for any other IAddressBook
            // this does nothing.
            var addressBook = _instance as AddressBook;
            if (addressBook != null)
            {
                addressBook.MapKey(contactId, key);
            }
        }

        public void SetInstance(IAddressBook instance)
        {
            _instance = instance;
        }

        public void InsertOrUpdate(VirtualContact contact)
        {
            if (_instance != null)
            {
                _instance.InsertOrUpdate(contact);
            }
        }

        /// <summary>
        /// Example: the map holds keys A and C, and the book now returns A and B. A is updated and
        /// reported only if EqualsTo returns false, B becomes a new contact, and C is removed. If
        /// GetContacts returns null, the method returns empty args and removes nothing.
        /// </summary>
        public ContactsChangedEventArgs UpdateContacts()
        {
            var args = new ContactsChangedEventArgs();

            if (_instance == null)
            {
                return args;
            }

            IEnumerable<IContactInfo> updatedContacts = _instance.GetContacts();
            if (updatedContacts == null)
            {
                return args;
            }
            List<string> contactsKeys = new List<string>();
            foreach (var updatedContact in updatedContacts)
            {
                // Contacts with a null or empty key are skipped entirely, so they never enter the
                // map or the manager.
                if (!string.IsNullOrEmpty(updatedContact.Key))
                {
                    contactsKeys.Add(updatedContact.Key);
                    if (_contactsMappings.ContainsKey(updatedContact.Key))
                    {
                        if (!_contactsMappings[updatedContact.Key].EqualsTo(updatedContact))
                        {
                            _contactsMappings[updatedContact.Key].UpdateFromInfo(updatedContact);
                            args.Changed.Add(_contactsMappings[updatedContact.Key]);
                        }
                    }
                    else
                    {
                        VirtualContact contact = new VirtualContact();
                        contact.LinkedAddressBooks.Add(this);
                        contact.UpdateFromInfo(updatedContact);
                        // Maps the new contact's Id to its key in the book, so later writes of
                        // this contact reach the same backend entry.
                        MapKey(contact.Id, updatedContact.Key);
                        _contactsManager.AddContact(contact);
                        _contactsMappings.Add(updatedContact.Key, contact);
                        args.Added.Add(contact);
                    }
                }
            }
            // Iterates over a copy, because entries are removed from the dictionary inside the
            // loop.
            foreach (KeyValuePair<string, VirtualContact> pair in _contactsMappings.ToList())
            {
                if (!contactsKeys.Contains(pair.Key))
                {
                    // The contact leaves the mapping and the manager, so it is reported as removed
                    // once, and comes back as a new contact linked to this book if its key returns.
                    pair.Value.LinkedAddressBooks.Remove(this);
                    _contactsMappings.Remove(pair.Key);
                    _contactsManager.RemoveContact(pair.Value.Id);
                    args.Removed.Add(pair.Value);
                }
            }
            return args;
        }
    }
}
