/*
 * Declares internal delegate types for void callbacks that take zero, two, three or four
 * arguments, visible only inside this assembly.
 */
using System;

namespace Sipek.Common
{
    #region Action Declaration

    internal delegate void Action ();
    internal delegate void Action<P1,P2>       (P1 p1, P2 p2);
    internal delegate void Action<P1,P2,P3>    (P1 p1, P2 p2, P3 p3);
    internal delegate void Action<P1,P2,P3,P4> (P1 p1, P2 p2, P3 p3, P4 p4);


    #endregion
}
