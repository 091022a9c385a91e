/*
 * Flags for tracking whether a record is new, changed or deleted.
 */
namespace ContactPoint.Common.Contacts {
    public interface IDataDriven {
        bool IsNew { get; set; }
        bool IsChanged { get; set; }
        bool IsDeleted { get; set; }
    }
}
