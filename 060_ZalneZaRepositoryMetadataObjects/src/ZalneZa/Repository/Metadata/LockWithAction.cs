/*
 * A reentrant lock built on Monitor that can run a follow-up action when the outermost hold is
 * released. Lock enters the monitor, raises the nesting count and returns a Locked handle, and
 * disposing that handle calls Unlock. ContinueWith on a handle stores one action and whether it
 * runs while the monitor is still held or after it is exited. After each outermost release the
 * optional system unlock action runs outside the lock.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;

namespace ZalneZa.Repository.Metadata
{
    internal class LockWithAction
    {
        private readonly object _sync;
        private ushort _nesting;
        private Action _unlockAction;
        private bool _doActionAtomically;
        private Action _systemUnlockAction;

        public LockWithAction()
        {
            _sync = new object();
            _nesting = 0;
        }

        public bool IsLocked
        {
            // Monitor.IsEntered is true only when the calling thread holds the monitor, not when
            // another thread does.
            get { return Monitor.IsEntered(_sync); }
        }

        public void SetSystemUnlockAction(Action systemUnlockAction)
        {
            _systemUnlockAction = systemUnlockAction;
        }

        public ILocked Lock()
        {
            Monitor.Enter(_sync);
            // The pending action is cleared only on the outermost Lock, so an action set by an
            // outer holder survives nested calls on the same thread.
            if (_nesting == 0)
            {
                _unlockAction = null;
            }
            _nesting++;
            return new Locked(this);
        }

        private void Unlock()
        {
            _nesting--;
            // These fields are copied while the monitor is still held, because after Monitor.Exit
            // another thread may lock and change them.
            var action = _unlockAction;
            var atomically = _doActionAtomically;
            var nesting = _nesting;
            try
            {
                // An action marked atomic runs inside the lock and only at nesting 0. The monitor
                // is exited in finally even if it throws, but then the code after it, including
                // the system action, does not run.
                if (atomically && nesting == 0 && action != null)
                {
                    action();
                }
            }
            finally
            {
                Monitor.Exit(_sync);
            }

            // Non-atomic and system actions run only after the outermost release and outside the
            // lock, so they can take other locks without blocking threads waiting here.
            if (nesting == 0)
            {
                if (!atomically && action != null)
                {
                    action();
                }

                if (_systemUnlockAction != null)
                {
                    _systemUnlockAction();
                }
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "All arguments are provided internally")]
        private void ContinueWith(Action action, bool insideLock)
        {
            // Only one action is kept; a later call replaces the earlier action and its atomic
            // setting.
            _unlockAction = action;
            _doActionAtomically = insideLock;
        }

        private class Locked : ILocked
        {
            private readonly LockWithAction _parent;

            public Locked(LockWithAction parent)
            {
                _parent = parent;
            }

            public void Dispose()
            {
                _parent.Unlock();
            }

            public void ContinueWith(Action action, bool insideLock)
            {
                _parent.ContinueWith(action, insideLock);
            }
        }
    }
}
