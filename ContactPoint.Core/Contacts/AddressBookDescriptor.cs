/*
 * Pairs an address book Id with an instance that can be assigned after construction.
 */
using System;
using ContactPoint.Common.Contacts;

namespace ContactPoint.Core.Contacts
{
    class AddressBookDescriptor
    {
        public Guid Id { get; private set; }
        public IAddressBook Instance { get; set; }
        public AddressBookDescriptor(Guid id)
        {
            Id = id;
        }
    }
}
