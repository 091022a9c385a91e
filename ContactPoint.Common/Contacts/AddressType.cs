/*
 * Classifies an address; Unknown, being zero, is the default value.
 */
namespace ContactPoint.Common.Contacts {
    public enum AddressType {
        Unknown,
        Home,
        Work,
        Optional
    }
}
