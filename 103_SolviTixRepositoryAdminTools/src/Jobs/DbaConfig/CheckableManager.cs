/*
 * Scopes a check-out of a repository data object to a using-style lifetime. The constructor
 * refuses objects checked out by another person. It remembers whether the object was already
 * checked out and checks it out only when it is neither checked out nor new, recursively if
 * flagged. Dispose checks it back in only when this manager did the check-out, or when
 * ForceCheckin is set, and never when NoCheckin is set. A null object makes both the constructor
 * and Dispose do nothing.
 */
using ZalneZa.Repository.Metadata.Objects;
using System;

namespace SolviTix.Repository.AdminTools.Jobs.DbaConfig
{
    internal class CheckableManager : IDisposable
    {
        private readonly DataObjectBase _checkableObject;
        /// <summary>
        /// Check-out state as found before the constructor ran. When it is true, Dispose leaves the
        /// object checked out unless ForceCheckin is set.
        /// </summary>
        private readonly bool _isCheckedOut;
        private readonly OperationType _flags;

        internal CheckableManager(DataObjectBase checkableObject, OperationType flags = OperationType.None)
        {
            _checkableObject = checkableObject;
            _flags = flags;

            if (_checkableObject != null)
            {
                try
                {
                    // An object held by someone else cannot be checked out, and the message names
                    // the holder from StampActor.
                    if (_checkableObject.IsCheckedOutByOtherPerson)
                    {
                        throw new Exception(
                            string.Format("Object {0} (typeof({1})) is checked-out by other person: {2}.",
                                          _checkableObject.IdentificationName, _checkableObject.GetType(),
                                          _checkableObject.StampActor));
                    }

                    _isCheckedOut = _checkableObject.IsCheckedout;

                    if (!_isCheckedOut && !_checkableObject.IsNew)
                    {
                        if (_flags.HasFlag(OperationType.Recursively))
                        {
                            // The first flag says whether the recursive check-out is silent; the
                            // second argument is always passed as true.
                            _checkableObject.CheckoutRecursive(
                                _flags.HasFlag(OperationType.SilentRecursiveCheckout),
                                true);
                        }
                        else
                        {
                            _checkableObject.Checkout(true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Every failure, including the other-person case above, is wrapped, so the
                    // original reason is in the inner exception.
                    throw new Exception(
                        string.Format("Failed to checkout object {0} (typeof({1})).", _checkableObject.IdentificationName,
                                      _checkableObject.GetType()),
                        ex);
                }
            }
        }

        public void Dispose()
        {
            // NoCheckin suppresses check-in entirely, whatever the other flags say.
            if ((_checkableObject != null) && (!_flags.HasFlag(OperationType.NoCheckin)))
            {
                if (!_isCheckedOut || _flags.HasFlag(OperationType.ForceCheckin))
                {
                    if (_flags.HasFlag(OperationType.Recursively))
                    {
                        // Recursive check-in mirrors a recursive check-out when the Recursively
                        // flag is set.
                        _checkableObject.CheckinRecursive(true);
                    }
                    else
                    {
                        _checkableObject.Checkin(true);
                    }
                }
            }
        }
    }
}
