/*
 * Declares void callback delegate types taking zero, two, three or four arguments.
 */
namespace ContactPoint.Common {
    public delegate void Action();
    public delegate void Action<P1, P2>(P1 p1, P2 p2);
    public delegate void Action<P1, P2, P3>(P1 p1, P2 p2, P3 p3);
    public delegate void Action<P1, P2, P3, P4>(P1 p1, P2 p2, P3 p3, P4 p4);
}
