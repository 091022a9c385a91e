/*
 * Exposes an editable object of a cloneable class type, with Commit and Dispose.
 */
using System;

namespace ContactPoint.Common
{
    public interface ISafeEditor<T> : IDisposable
        where T : class, ICloneable
    {
        T EditableObject { get; }

        void Commit();
    }
}
