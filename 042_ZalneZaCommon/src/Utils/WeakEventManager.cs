using System;
using System.Collections.Generic;
using System.Reflection;

using ZalneZa.Common.Collections;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Utils
{
    /// <summary>
    /// Keeps only weak references to handler targets, so a listener can be collected while still
    /// registered.
    /// </summary>
    public class WeakEventManagerBase
    {
        private readonly ConcurrentHashSetSlim<WeakRegistration> _registrations = new ConcurrentHashSetSlim<WeakRegistration>();

        /// <summary>
        /// Add an event to the underlying registration list.
        /// </summary>
        /// <param name="handler">The event handler to be added</param>
        protected void Register(Delegate handler)
        {
            ArgumentValidator.IsNotNull("handler", handler);
            _registrations.TryAdd(new WeakRegistration(handler));
        }

        /// <summary>
        /// Removing the event from the underlying registration list.
        /// </summary>
        /// <param name="handler">The event handler to be removed</param>
        protected void Unregister(Delegate handler)
        {
            ArgumentValidator.IsNotNull("handler", handler);

            // Also drops registrations whose target has been collected.
            _registrations.Clear(w => !w.IsValid || w.IsEqual(handler));
        }

        /// <summary>
        /// Raise the event to all target instance.
        /// </summary>
        /// <param name="raiseAction">The action delegate to containing the invocation logic.</param>
        protected void Raise(Action<MethodInfo, object> raiseAction)
        {
            ArgumentValidator.IsNotNull("raiseAction", raiseAction);

            // Prunes dead entries first; a target can still die during the loop, hence the check
            // below.
            _registrations.Clear(w => !w.IsValid);
            foreach (var registration in _registrations)
            {
                // The strong reference is taken before the check, so the target stays alive until
                // the call ends.
                var target = registration.Target;
                if (registration.IsValid)
                    raiseAction(registration.Method, target);
            }
        }

        private class WeakRegistration
        {
            private readonly WeakReference _target;

            public WeakRegistration(Delegate del)
            {
                // A static handler has no target and never becomes invalid.
                if (del.Target != null)
                    _target = new WeakReference(del.Target);
                Method = del.Method;
            }

            public MethodInfo Method { get; private set; }

            private bool IsStatic
            {
                get { return _target == null; }
            }

            public object Target
            {
                get
                {
                    return _target == null ? null : _target.Target;
                }
            }

            public bool IsValid
            {
                get
                {
                    if (IsStatic)
                    {
                        return true;
                    }
                    return Target != null;
                }
            }
            public bool IsEqual(Delegate del)
            {
                // Two targets match only by Equals, so handlers on a collected target never match.
                return Equals(del.Target, Target) && Equals(del.Method, Method);
            }
        }
    }

    /// <summary>
    /// This is the non-generic version of WeakEvent manager it can be used without to much modification
    /// on an existing code.
    /// </summary>
    public class WeakEventManager : WeakEventManagerBase
    {
        public void Register(EventHandler handler)
        {
            base.Register(handler);
        }

        public void Unregister(EventHandler handler)
        {
            base.Unregister(handler);
        }

        public void Raise(object sender, EventArgs e = null)
        {
            ArgumentValidator.IsNotNull("sender", sender);
            // A null EventArgs is passed as EventArgs.Empty.
            base.Raise((m, t) => m.Invoke(t, new[] { sender, e ?? EventArgs.Empty }));
        }
    }

    /// <summary>
    /// This is the generic version of WeakEvent manager and can be used for generic event handler i.e
    /// EventHandler{T}
    /// </summary>
    public class WeakEventManager<T> : WeakEventManagerBase where T : EventArgs
    {
        public void Register(EventHandler<T> handler)
        {
            base.Register(handler);
        }

        public void Unregister(EventHandler<T> handler)
        {
            base.Unregister(handler);
        }

        public void Raise(object sender, T e)
        {
            ArgumentValidator.IsNotNull("e", e);
            ArgumentValidator.IsNotNull("sender", sender);
            this.Raise((m, t) => m.Invoke(t, new[] { sender, e }));
        }
    }
}
