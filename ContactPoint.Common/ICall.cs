/*
 * An incoming call: the caller's number and a display name that can be changed.
 */
namespace ContactPoint.Common
{
    public interface ICall
    {
        string Number { get; }
        string Name { get; set; }
    }
}
