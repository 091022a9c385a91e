using System;

namespace ContactPoint.Common.Contacts
{
    /// <summary>
    /// A contact held by the contacts manager; Clone gives the working copy an editor changes.
    /// </summary>
    public interface IContact : IContactInfo, ICloneable
    {
        Guid Id { get; }
    }
}
