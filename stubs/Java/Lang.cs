// Stands in for the Android host (Java.Lang): the base of Java-side objects.
using System;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        public virtual void Dispose() { }
    }
}
