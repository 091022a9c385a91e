/*
 * Gives an editor a clone of the object to change while keeping the original. Subclasses decide in
 * Commit how the edits are applied, and Dispose only drops both references.
 */
using System;

using ContactPoint.Common;

namespace ContactPoint.Core
{
    public abstract class SafeEditor<T> : ISafeEditor<T>, IDisposable
        where T : class, ICloneable
    {
		#region [ members ]

		protected T OriginalObj;
		protected T EditableObj;

		#endregion

		#region implementation

		public SafeEditor(T obj)
        {
            OriginalObj = obj;
            EditableObj = (T)obj.Clone();
        }

		public T EditableObject
		{
			get { return EditableObj; }
		}

        public abstract void Commit();
        
        public void Dispose()
        {
            OriginalObj = null;
            EditableObj = null;
        }

		#endregion
	}
}
