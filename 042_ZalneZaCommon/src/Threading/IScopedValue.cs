/*
 * Disposable holder of a value with explicit Scope and Descope calls, covariant in T.
 */
using System;
using System.Data.Common;

namespace ZalneZa.Common.Threading
{
    public interface IScopedValue<out T> : IDisposable
    {
        T Value { get; }
        void Scope();
        void Descope();
    }
}
