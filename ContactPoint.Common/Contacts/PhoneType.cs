/*
 * Classifies a phone number; Unknown is zero, the default.
 */
namespace ContactPoint.Common.Contacts {
    public enum PhoneType {
        Unknown,
        Internal,
        Moblie,
        Work,
        Home
    }
}
