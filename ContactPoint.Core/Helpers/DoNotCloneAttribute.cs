using System;

namespace ContactPoint.Core.Helpers
{
    /// <summary>
    /// Marks a property that ReflectionPropertyCloner leaves out of a clone.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DoNotCloneAttribute : Attribute
    {
    }
}
