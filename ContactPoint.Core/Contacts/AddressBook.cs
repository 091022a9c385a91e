/*
 * Base class for an address book backend that writes contacts under its own keys and retries
 * writes that fail. KeysMappings ties a contact Id to the backend key, and a contact without a
 * mapping is never written or removed. The public InsertOrUpdate and RemoveContact add an
 * operation to the queue and then run the whole queue, with each operation on its own task, so
 * they return before the backend is touched. A failed synchronous write logs a warning and puts
 * itself back in the queue, where it waits until the next public call drains the queue again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ContactPoint.Common;
using ContactPoint.Common.Contacts;
using ContactPoint.Core.Helpers;

namespace ContactPoint.Core.Contacts
{
    public abstract class AddressBook : IAddressBook
    {
		#region internal types

		/// <summary>
		/// A deferred write for one contact. Execute calls the matching synchronous method on the
		/// given book, so a retry goes through the same key lookup and failure handling as the
		/// first attempt.
		/// </summary>
		protected abstract class ContactPendingOperation
        {
            public abstract void Execute(AddressBook addressBook);
            public IContact Contact { get; private set; }
            
            public ContactPendingOperation(IContact contact)
            {
                Contact = contact;
            }
        }

        protected class RemoveContactPendingOperation : ContactPendingOperation
        {
            public RemoveContactPendingOperation(IContact contact) : base(contact)
            {
            }

            public override void Execute(AddressBook addressBook)
            {
                addressBook.RemoveContactSync(Contact);
            }
        }

        protected class InsertOrUpdateContactPendingOperation : ContactPendingOperation
        {
            public InsertOrUpdateContactPendingOperation(IContact contact) : base(contact)
            {
            }

            public override void Execute(AddressBook addressBook)
            {
                addressBook.InsertOrUpdateSync(Contact);
            }
        }

		#endregion

		#region [ members ]

		/// <summary>
		/// Maps a contact Id to its backend key. MapKey fills it, and every read or removal locks
		/// on the dictionary itself, because several tasks can reach it at once.
		/// </summary>
		protected Dictionary<Guid, string> KeysMappings = new Dictionary<Guid, string>();
        /// <summary>
        /// Operations waiting to run, including failed writes queued for retry; every access locks
        /// the list.
        /// </summary>
        protected List<ContactPendingOperation> PendingOperations = new List<ContactPendingOperation>();
        public string Name { get; set; }

		#endregion

		#region [ protected members ]

		protected abstract void DoInsertOrUpdate(string key, IContactInfo contact);

		protected abstract void DoRemoveContact(string key, IContactInfo contact);

		#endregion

		#region [ public implementation ]

		/// <summary>
		/// With no key mapped for the contact, this returns without writing or queuing anything.
		/// The key is read under the lock, but the backend call runs outside it, so a slow backend
		/// does not block other lookups.
		/// </summary>
		public void InsertOrUpdateSync(IContact contact)
        {
            string contactKey;
            lock(KeysMappings)
            {
                if(KeysMappings.ContainsKey(contact.Id))
                {
                    contactKey = KeysMappings[contact.Id];
                }
                else
                {
                    return;
                }
            }
            try
            {
                DoInsertOrUpdate(contactKey, contact);
            }
            catch(Exception e)
            {
                lock(PendingOperations)
                {
                    PendingOperations.Add(new InsertOrUpdateContactPendingOperation(contact));
                }
                Logger.LogWarn(e, "Can't insert or update contact in address book {0}", Name);
            }
        }
        
        /// <summary>
        /// Follows the same steps as InsertOrUpdateSync, but the mapping is dropped only after the
        /// backend removal succeeds. A failed removal therefore keeps its key for the queued retry.
        /// </summary>
        public void RemoveContactSync(IContact contact)
        {
            string contactKey;
            lock(KeysMappings)
            {
                if(KeysMappings.ContainsKey(contact.Id))
                {
                    contactKey = KeysMappings[contact.Id];
                }
                else
                {
                    return;
                }
            }
            try
            {
                DoRemoveContact(contactKey, contact);
                lock (KeysMappings)
                {
                    KeysMappings.Remove(contact.Id);
                }
            }
            catch(Exception e)
            {
                lock(PendingOperations)
                {
                    PendingOperations.Add(new RemoveContactPendingOperation(contact));
                }
                Logger.LogWarn(e, "Can't remove contact from address book {0}", Name);
            }
        }
        
        /// <summary>
        /// Starts one task per queued operation and then empties the queue. The tasks run at the
        /// same time, so operations for the same contact have no set order. A task that fails again
        /// adds itself back, and it blocks on this lock until the current pass has cleared the
        /// list.
        /// </summary>
        public void ProcessPendingOperations()
        {
            lock(PendingOperations)
            {
                foreach(ContactPendingOperation operation in PendingOperations)
                {
                    Task.Factory.StartNew(() => operation.Execute(this),
                        TaskCreationOptions.PreferFairness);
                }
                PendingOperations.Clear();
            }
        }
        
        public void InsertOrUpdate(IContact contact)
        {
            lock(PendingOperations)
            {
                PendingOperations.Add(new InsertOrUpdateContactPendingOperation(contact));
            }
            ProcessPendingOperations();
        }
        
        public void RemoveContact(IContact contact)
        {
            lock(PendingOperations)
            {
                PendingOperations.Add(new RemoveContactPendingOperation(contact));
            }
            ProcessPendingOperations();
        }
        public abstract bool ReadOnly { get; }

        /// <summary>
        /// Sets or overwrites the key for a contact Id; later writes of that contact target this
        /// key.
        /// </summary>
        internal void MapKey(Guid contactId, string key)
        {
            lock (KeysMappings)
            {
                KeysMappings[contactId] = key;
            }
        }

		public abstract IEnumerable<IContactInfo> GetContacts();

		#endregion

	}
}
