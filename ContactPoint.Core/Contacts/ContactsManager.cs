/*
 * Holds the merged in-memory contacts of all registered address books and keeps them current. A
 * timer, and each new registration, starts one reload task per book. Each task compares that book
 * through its wrapper, rebuilds the tag list from all contacts and raises ContactsChanged on the
 * worker thread. The in-progress map keeps at most one reload running per book. The contacts also
 * supply names for incoming calls that arrive without one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using ContactPoint.Common;
using ContactPoint.Common.Contacts;

namespace ContactPoint.Core.Contacts
{
    class ContactsManager : IContactsManager
    {
        public event Action<IContactsChangedEventArgs> ContactsChanged;

        public IEnumerable<IContact> Contacts
        {
            // Returns a snapshot array, taken under the lock, so callers can enumerate while reloads
            // add or remove contacts.
            get
            {
                lock (_contacts)
                {
                    return _contacts.Values.ToArray();
                }
            }
        }
        /// <summary>
        /// Returns the current list. Reloads replace it with a new list instead of changing it, so
        /// a reference a caller holds does not change under it.
        /// </summary>
        public IEnumerable<string> Tags
        {
            get { return _tags; }
        }
        
        private Dictionary<Guid, VirtualContact> _contacts = new Dictionary<Guid, VirtualContact>();
        
        private List<string> _tags = new List<string>();
        
        private List<AddressBookWrapper> _addressBooks = new List<AddressBookWrapper>();
        /// <summary>
        /// Maps a book Id to its running reload task. It is guarded by a lock on itself, which is
        /// taken before the book list lock.
        /// </summary>
        private Dictionary<Guid, Task> _addressBooksUpdatesInProgress = new Dictionary<Guid, Task>();

        private Timer _reloadTimer;
        
        private Core _core;
        
        public ContactsManager(Core core)
        {
            _core = core;
            // The first reload fires after 5 seconds and then every 60 seconds, on a thread-pool
            // thread.
            _reloadTimer = new Timer(ReloadTimer, null, 5000, 60000);
            _core.CallManager.OnIncomingCall += CallManager_OnIncomingCall;
        }

		#region implementation

		/// <summary>
		/// Nothing is added to the manager here; the editor's Commit writes the contact to a book.
		/// </summary>
		public ISafeEditor<IContact> CreateContact()
        {
            return new ContactSafeEditor(this, new VirtualContact());
        }
        
        public IContactEmail CreateEmail()
        {
            return new ContactEmail();
        }

        public IContactPhone CreatePhone()
        {
            return new ContactPhone();
        }
        
        /// <summary>
        /// The argument must be a VirtualContact; any other type fails the cast with an
        /// InvalidCastException.
        /// </summary>
        public ISafeEditor<IContact> EditContact(IContactInfo contact)
        {
            return new ContactSafeEditor(this, (VirtualContact)contact);
        }
        
        public IContact FindContactByPhone(string phone)
        {
            if (string.IsNullOrEmpty(phone))
            {
                return null;
            }
            // Matches the number exactly as given, against the default number, if any, or any
            // listed number; the first match wins.
            return Contacts.FirstOrDefault(c => c.DefaultPhoneNumber != null && c.DefaultPhoneNumber.Number == phone ||
                                                c.PhoneNumbers.Count(x => x.Number == phone) > 0);
        }

		#endregion

		#region [ internal members ]

		/// <summary>
		/// Dictionary.Add throws an ArgumentException if a contact with the same Id is already
		/// held.
		/// </summary>
		internal void AddContact(VirtualContact contact)
        {
            lock(_contacts)
            {
                _contacts.Add(contact.Id, contact);
            }
        }
        
        internal void RemoveContact(Guid contactId)
        {
            lock(_contacts)
            {
                _contacts.Remove(contactId);
            }
        }

        /// <summary>
        /// Returns the first book in registration order that is not read-only, or null if there is
        /// none; a wrapper with no instance counts as read-only.
        /// </summary>
        internal AddressBookWrapper FindWritableAddressBook()
        {
            lock (_addressBooks)
            {
                return _addressBooks.FirstOrDefault(x => !x.ReadOnly);
            }
        }

        /// <summary>
        /// Registering a known Id only swaps the instance, and the timer reloads it later. A new Id
        /// adds a wrapper and reloads at once by calling the timer callback directly.
        /// </summary>
        internal void RegisterAddressBook(Guid id, IAddressBook addressBook)
        {
            AddressBookWrapper addressBookWrapper = _addressBooks.FirstOrDefault(x => x.Id == id);
            if (addressBookWrapper != null)
            {
                addressBookWrapper.SetInstance(addressBook);
                return;
            }
            
            addressBookWrapper = new AddressBookWrapper(this, id);
            addressBookWrapper.SetInstance(addressBook);
            lock(_addressBooks)
            {
                _addressBooks.Add(addressBookWrapper);
            }
            ReloadTimer(null);
        }

		#endregion

		#region [ private code ]

		/// <summary>
		/// Fills the name only when the call has none. Example: with a last name and first name set
		/// and an empty middle name, the format leaves a trailing space that Trim removes; a
		/// contact with all three empty gives an empty name.
		/// </summary>
		void CallManager_OnIncomingCall(ICall call)
        {
            if (string.IsNullOrEmpty(call.Name))
            {
                IContact contact = FindContactByPhone(call.Number);
                if(contact != null)
                {
                    call.Name = string.Format("{0} {1} {2}", contact.LastName, contact.FirstName, contact.MiddleName).Trim();
                }
            }
        }

        /// <summary>
        /// Runs on a reload task. Exceptions from the update or from event handlers are logged and
        /// swallowed, so the task still ends as completed.
        /// </summary>
        private void DoReloadContacts(AddressBookWrapper addressBook)
        {
            try
            {
                ContactsChangedEventArgs args = addressBook.UpdateContacts();
                // Tags are rebuilt from every contact held, not just this book's, and duplicates
                // are removed by exact string comparison.
                _tags = Contacts.SelectMany(x => x.Tags).Distinct().ToList();
                if (ContactsChanged != null)
                {
                    ContactsChanged.Invoke(args);
                }
            }
            catch (Exception ex)
            {
                Logger.LogWarn(ex, "Can't update contacts from address book: {0}", addressBook.Name);
            }
        }

        /// <summary>
        /// Drops finished tasks, then starts a reload for each book that has none running. A book
        /// whose previous reload is still going is skipped this round.
        /// </summary>
        private void ReloadTimer(object state)
        {
            lock (_addressBooksUpdatesInProgress)
            {
                lock (_addressBooks)
                {
                    foreach (AddressBookWrapper addressBook in _addressBooks)
                    {
                        if (_addressBooksUpdatesInProgress.ContainsKey(addressBook.Id) && _addressBooksUpdatesInProgress[addressBook.Id] != null)
                        {
                            if (_addressBooksUpdatesInProgress[addressBook.Id].IsCompleted ||
                                _addressBooksUpdatesInProgress[addressBook.Id].IsCanceled ||
                                _addressBooksUpdatesInProgress[addressBook.Id].IsFaulted)
                            {
                                _addressBooksUpdatesInProgress.Remove(addressBook.Id);
                            }
                        }
                        if (!_addressBooksUpdatesInProgress.ContainsKey(addressBook.Id))
                        {
                            _addressBooksUpdatesInProgress.Add(addressBook.Id,
                                Task.Factory.StartNew(() => DoReloadContacts(addressBook),
                                                        TaskCreationOptions.PreferFairness));
                        }
                    }
                }
            }
        }

		#endregion
	}
}
