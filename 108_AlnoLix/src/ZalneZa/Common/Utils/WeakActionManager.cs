/*
 * Typed front for WeakEventManagerBase that takes Action<T> handlers. Raise hands the base a
 * callback that invokes a method on a target through reflection, with obj as the only argument.
 */
using System;

namespace ZalneZa.Common.Utils
{
    public class WeakActionManager<T> : WeakEventManagerBase
    {
        public void Register(Action<T> handler)
        {
            base.Register(handler);
        }

        public void Unregister(Action<T> handler)
        {
            base.Unregister(handler);
        }

        public void Raise(T obj)
        {
            base.Raise((methodInfo, target) => methodInfo.Invoke(target, new object[] { obj }));
        }
    }
}
