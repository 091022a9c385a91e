/*
 * Contract for a store of contacts keyed by Guid: load all or one, save, delete.
 */
using System;
using System.Collections.Generic;

namespace ContactPoint.Common.Contacts {
    public interface IAddressBookProvider {
        IList<IContact> LoadAll();
        IContact Load(Guid id);
        void Save(IContact contact);
        void Delete(Guid id);
        /// <summary>
        /// These lookups return bool, not a contact.
        /// </summary>
        bool GetById(Guid id);
        bool GetByEmail(string email);
        bool GetByPhone(string phone);
    }
}
