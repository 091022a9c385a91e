/*
 * Edits a VirtualContact through a clone. On Commit, it sends the edited copy to every address
 * book linked to the original contact.
 */
using ContactPoint.Common.Contacts;

namespace ContactPoint.Core.Contacts
{
    class ContactSafeEditor : SafeEditor<IContact>
    {
        private readonly ContactsManager _contactsManager;

        public ContactSafeEditor(ContactsManager contactsManager, VirtualContact contact) : base(contact)
        {
            _contactsManager = contactsManager;
        }

        public override void Commit()
        {
            // A new contact has no linked books yet: it goes to the first book that can be
            // written, under its own Key.
            var contact = (VirtualContact)OriginalObj;
            if (contact.LinkedAddressBooks.Count == 0)
            {
                AddressBookWrapper writableAddressBook = _contactsManager.FindWritableAddressBook();
                if (writableAddressBook != null)
                {
                    contact.LinkedAddressBooks.Add(writableAddressBook);
                    writableAddressBook.MapKey(contact.Id, contact.Key);
                }
            }
            // Each book receives the edited copy, not the original. A wrapper without an instance
            // skips the write, and if no writable book was found for a new contact, this loop
            // writes nowhere.
            foreach (AddressBookWrapper addressBook in contact.LinkedAddressBooks)
            {
                addressBook.InsertOrUpdate((VirtualContact)EditableObj);
            }
        }
    }
}
