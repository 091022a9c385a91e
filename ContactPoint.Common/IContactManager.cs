/*
 * A contact manager's only member gives access to the ICore.
 */
namespace ContactPoint.Common {
    public interface IContactManager {
        ICore Core { get; }
    }
}
