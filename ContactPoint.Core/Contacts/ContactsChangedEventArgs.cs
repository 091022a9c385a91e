/*
 * Collects the contacts added, changed and removed by one address book reload. The lists start
 * empty, so a reload with no changes reports three empty lists rather than null.
 */
using System.Collections.Generic;
using ContactPoint.Common.Contacts;

namespace ContactPoint.Core.Contacts
{
    class ContactsChangedEventArgs : IContactsChangedEventArgs
    {
		#region implementation

		public ContactsChangedEventArgs()
        {
            Added = new List<IContact>();
            Changed = new List<IContact>();
            Removed = new List<IContact>();
        }

        public List<IContact> Added { get; set; }
        public List<IContact> Changed { get; set; }
        public List<IContact> Removed { get; set; }

        /// <summary>
        /// The interface exposes the same lists as plain sequences.
        /// </summary>
        IEnumerable<IContact> IContactsChangedEventArgs.Added
        {
            get { return Added; }
        }

        IEnumerable<IContact> IContactsChangedEventArgs.Changed
        {
            get { return Changed; }
        }

        IEnumerable<IContact> IContactsChangedEventArgs.Removed
        {
            get { return Removed; }
        }

		#endregion
	}
}
