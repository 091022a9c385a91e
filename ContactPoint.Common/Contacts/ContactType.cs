/*
 * Kinds of contact entry; None is zero and so the default.
 */
namespace ContactPoint.Common.Contacts {
    public enum ContactType {
        None,
        Contact,
        Group,
        Company
    }
}
