using ContactPoint.Common.Contacts;

namespace ContactPoint.Core.Contacts
{
    /// <summary>
    /// Commit writes the edited copy to every address book the contact is linked to.
    /// </summary>
    class ContactSafeEditor : SafeEditor<IContact>
    {
        public ContactSafeEditor(ContactsManager contactsManager, VirtualContact contact) : base(contact)
        {
        }

        public override void Commit()
        {
            // A new contact has no linked books, so Commit writes it nowhere.
            foreach (AddressBookWrapper addressBook in ((VirtualContact)EditableObj).LinkedAddressBooks)
            {
                addressBook.InsertOrUpdate((VirtualContact)EditableObj);
            }
        }
    }
}
