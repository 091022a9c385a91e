/*
 * Contract for a contact: name, number strings, string-keyed MultiValue properties and Save.
 */
using System.Collections.Generic;
using ContactPoint.Common.Contacts;

namespace ContactPoint.Common {
    public interface IContact {
        IContactManager ContactManager { get; }
        string Name { get; set; }
        /// <summary>
        /// Get-only, so callers change the list's contents rather than replace it.
        /// </summary>
        List<string> Number { get; }
        Dictionary<string, MultiValue> Properties { get; }
        object Tag { get; set; }
        void Save();
    }
}
