/*
 * Exposes the known contacts and tags, finds a contact by phone, and hands out ISafeEditor
 * wrappers for new or existing contacts; ContactsChanged reports changes.
 */
using System;
using System.Collections.Generic;

namespace ContactPoint.Common.Contacts
{
    public interface IContactsManager
    {
        event Action<IContactsChangedEventArgs> ContactsChanged;
        IEnumerable<IContact> Contacts { get; }
        IEnumerable<string> Tags { get; }
        ISafeEditor<IContact> CreateContact();
        IContactEmail CreateEmail();
        IContactPhone CreatePhone();
        ISafeEditor<IContact> EditContact(IContactInfo contact);
        IContact FindContactByPhone(string phone);
    }
}
