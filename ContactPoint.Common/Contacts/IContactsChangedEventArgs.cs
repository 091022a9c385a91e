/*
 * Reports a contact change as three sequences of contacts: added, changed and removed.
 */
using System.Collections.Generic;

namespace ContactPoint.Common.Contacts
{
    public interface IContactsChangedEventArgs
    {
        IEnumerable<IContact> Added { get; }

        IEnumerable<IContact> Changed { get; }

        IEnumerable<IContact> Removed { get; }
    }
}
