using System;
using System.Collections;
using System.Reflection;

namespace ContactPoint.Core.Helpers
{
    public static class ReflectionPropertyCloner
    {
        /// <summary>
        /// Makes a new instance of the object's type and copies every property into it, through
        /// non-public setters too; a get-only list gets the source's items added to the clone's own
        /// list. Properties marked [DoNotClone] are left out.
        /// </summary>
        public static T ReflectionClone<T>(this T source)
        {
            object clone = Activator.CreateInstance(source.GetType(), true);
            foreach (PropertyInfo property in source.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (property.GetIndexParameters().Length > 0 || property.IsDefined(typeof(DoNotCloneAttribute), true))
                {
                    continue;
                }
                if (property.GetSetMethod(true) != null)
                {
                    property.SetValue(clone, property.GetValue(source, null), null);
                }
                else if (property.GetValue(clone, null) is IList list)
                {
                    list.Clear();
                    foreach (object item in (IEnumerable)property.GetValue(source, null))
                    {
                        list.Add(item);
                    }
                }
            }
            return (T)clone;
        }
    }
}
