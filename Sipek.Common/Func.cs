/*
 * Declares internal delegate types for callbacks that take zero to four arguments and return a T;
 * the return type T comes first in each type parameter list.
 */
using System;

namespace Sipek.Common
{
    #region Func Declaration

    internal delegate T Func<T>          ();
    internal delegate T Func<T,P1>       (P1 p1);
    internal delegate T Func<T,P1,P2>    (P1 p1, P2 p2);
    internal delegate T Func<T,P1,P2,P3> (P1 p1, P2 p2, P3 p3);
    internal delegate T Func<T,P1,P2,P3,P4> (P1 p1, P2 p2, P3 p3, P4 p4);

    #endregion
}
