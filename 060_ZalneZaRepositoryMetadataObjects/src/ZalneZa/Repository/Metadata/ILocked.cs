/*
 * A disposable lock handle that accepts a continuation flagged to run inside the lock or not.
 */
using System;

namespace ZalneZa.Repository.Metadata
{
    interface ILocked: IDisposable
    {
        void ContinueWith(Action action, bool insideLock);
    }
}
