/*
 * Scopes the check-out of a repository data object to a using block. The constructor refuses an
 * object checked out by another person, records whether it was already checked out, and checks out
 * an existing object that was not, either alone or recursively as the flags say. Dispose checks
 * the object back in unless NoCheckin is set, and only if this instance did the check-out or
 * ForceCheckin is set. An object the caller already held therefore stays checked out, and a null
 * object makes both steps do nothing.
 */
using AlnoLix.Tree;
using System;

namespace SolviTix.Repository.AdminTools.Jobs.DbaConfig
{
	class CheckableManager : IDisposable
	{
		private readonly DataObjectBase _checkableObject;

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
					// This exception is caught below and wrapped, so callers see the
					// failed-checkout message with this one as its inner exception.
					if (_checkableObject.IsCheckedOutByOtherPerson)
					{
						throw new Exception(
							String.Format("Object {0} (typeof({1})) is checked-out by other person: {2}.",
							              _checkableObject.IdentificationName(),
							              _checkableObject.GetType(),
							              _checkableObject.NameOfPersonCheckedoutObject
								)
							);
                            
					}
                    _isCheckedOut = _checkableObject.IsCheckedout;

                    if (!_isCheckedOut && !_checkableObject.IsNew)
					{
                        if (_flags.HasFlag(OperationType.Recursively))
                            _checkableObject.CheckoutRecursive(
                                _flags.HasFlag(OperationType.SilentRecursiveCheckout),
                                true
                                );
                        else
                            _checkableObject.Checkout(true);
					}
				}
				catch (Exception ex)
				{
					throw new Exception(
						String.Format("Failed to checkout object {0} (typeof({1})).",
						              _checkableObject.IdentificationName(),
						              _checkableObject.GetType()
							), ex
						);
				}
			}
		}

		public void Dispose()
		{
			if (_checkableObject != null)
            {
                if (!_flags.HasFlag(OperationType.NoCheckin))
                    if (!_isCheckedOut || _flags.HasFlag(OperationType.ForceCheckin))
                        if (_flags.HasFlag(OperationType.Recursively))
                            _checkableObject.CheckinRecursive(true);
                        else
                            _checkableObject.Checkin(true);
            }
		}
	}
}
