using System.Collections.Generic;

namespace ContactPoint.Common.Contacts
{
    /// <summary>
    /// A store of contacts that the contacts manager reloads and writes edited contacts to.
    /// </summary>
    public interface IAddressBook
    {
        string Name { get; }
        bool ReadOnly { get; }
        IEnumerable<IContactInfo> GetContacts();
        void InsertOrUpdate(IContact contact);
    }
}
