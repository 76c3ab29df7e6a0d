using System;

namespace Ixritra.PM
{
	/// <summary>
	/// An encapsulation of an action that can be performed on an expression.
	/// Substituted for the VB6 term "Transporter".
	/// </summary>
	public class ExpressionElement
	{
		public enum ElementTypes { Undefined, Operator, StringConstant, NumericConstant, 
			ReferenceConstant, Variable, Internal };

		/// <summary>
		/// The type of this element.
		/// </summary>
		private ElementTypes _type;
		/// <summary>
		/// The value of this element.
		/// </summary>
		private object _value;
		/// <summary>
		/// The pending value of the element.
		/// </summary>
		private object _pendingValue;
		/// <summary>
		/// Whether or not this element can be changed.
		/// </summary>
		private bool _locked;
		/// <summary>
		/// Is there a pending value.
		/// </summary>
		private bool _hasPendingValue;
		/// <summary>
		/// The minimum value the element can have.
		/// </summary>
		private object _minConstraint;
		/// <summary>
		/// The maximum value the element can have.
		/// </summary>
		private object _maxConstraint;

		/// <summary>
		/// Create a new ExpressionElement.
		/// </summary>
		public ExpressionElement()
		{
			// Every element starts locked; subclasses also lock in their constructors, so an
			// element is only writable after Locked is cleared explicitly.
			_type = ElementTypes.Undefined;
			_locked = true;
		}

		/// <summary>
		/// Get/Set the element type.
		/// </summary>
		public ElementTypes Type
		{
			get
			{
				return _type;
			}
			set
			{
				_type = value;
			}
		}

		/// <summary>
		/// Gets/Sets the element value.
		/// </summary>
		public object Value
		{
			get
			{
				return _value;
			}
			set
			{
				_value = value;
			}
		}

		/// <summary>
		/// Get/Set the pending value.
		/// </summary>
		public object PendingValue
		{
			get
			{
				return _pendingValue;
			}
			set
			{
				// Setting any value, including null, marks a pending value, so a pending null
				// still hides the regular value in EvaluationValue.
				_pendingValue = value;
				_hasPendingValue = true;
			}
		}

		/// <summary>
		/// Gets the current value of the expression element. If it has a pending value, that is
		/// returned, else the regular value is returned.
		/// </summary>
		public object EvaluationValue
		{
			get
			{
				// The flag, not a null check, decides which value wins, since a pending value may
				// legitimately be null.
				if (_hasPendingValue)
				{
					return _pendingValue;
				}
				else
				{
					return _value;
				}
			}
		}

		/// <summary>
		/// Gets/Sets the minumum value.
		/// </summary>
		public object MinConstraint
		{
			get
			{
				return _minConstraint;
			}
			set
			{
				_minConstraint = value;
			}
		}

		/// <summary>
		/// Gets/Sets the maximum value.
		/// </summary>
		public object MaxConstraint
		{
			get
			{
				return _maxConstraint;
			}
			set
			{
				_maxConstraint = value;
			}
		}

		/// <summary>
		/// Get/Set the locked status.
		/// </summary>
		public bool Locked
		{
			get
			{
				return _locked;
			}
			set
			{
				_locked = value;
			}
		}

		/// <summary>
		/// Check if the element is locked for modifications.
		/// </summary>
		/// <returns>Locked Status.</returns>
		public bool IsLocked()
		{
			// Same state as the Locked getter.
			return _locked;
		}


		/// <summary>
		/// Check for a pending value.
		/// </summary>
		/// <returns>Has pending value.</returns>
		public bool HasPendingValue()
		{
			return _hasPendingValue;
		}


		/// <summary>
		/// If a pending value exists, transfer it's value to the regular value.
		/// </summary>
		public void StorePendingValue()
		{
			if (_hasPendingValue)
			{
				// Goes through the Value setter, so the pending value replaces the regular one;
				// _pendingValue itself is left in place and only the flag is reset.
				Value = _pendingValue;
				_hasPendingValue = false;
			}
		}

		/// <summary>
		/// Clears the pending value if it has one.
		/// </summary>
		public void ClearPendingValue()
		{
			// Unlike StorePendingValue, this discards the pending value without touching the
			// regular value.
			_pendingValue = null;
			_hasPendingValue = false;
		}
	}
}
