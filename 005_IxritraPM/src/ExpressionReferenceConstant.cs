using System;

namespace Ixritra.PM
{
	/// <summary>
	/// An ExpressionElement that contains a reference patterns as it's value. Used by the Dimension node to
	/// pass a reference pattern from the user to the database.
	/// </summary>
	public class ExpressionReferenceConstant : ExpressionElement
	{
		/// <summary>
		/// Is this reference pattern specifying a unqiue member name.
		/// </summary>
		private bool _isUniqueName;


		/// <summary>
		/// Create a new ExpressionReferenceConstant
		/// </summary>
		public ExpressionReferenceConstant()
		{
			// The parameterless form leaves Value unset, so EvaluationValue is null until a
			// pattern is assigned.
			Type = ElementTypes.ReferenceConstant;
			Locked = true;
			_isUniqueName = false;
		}

		/// <summary>
		/// Creates a new instance of ExpressionReferenceConstant.
		/// </summary>
		/// <param name="constantValue">The reference pattern value.</param>
		public ExpressionReferenceConstant(string constantValue)
		{
			Type = ElementTypes.ReferenceConstant;
			Value = constantValue;
			Locked = true;
			_isUniqueName = false;
		}


		/// <summary>
		/// Creates a new instance of ExpressionReferenceConstant.
		/// </summary>
		/// <param name="constantValue">the reference pattern value.</param>
		/// <param name="isUniqueName">If true, denotes that the value is a qualified member name.</param>
		public ExpressionReferenceConstant(string constantValue, bool isUniqueName)
		{
			Type = ElementTypes.ReferenceConstant;
			Value = constantValue;
			Locked = true;
			// When isUniqueName is false the value is treated as a reference pattern rather than a
			// qualified member name.
			_isUniqueName = isUniqueName;
		}


		/// <summary>
		/// Gets of sets the IsUniqueName field.
		/// </summary>
		public bool IsUniqueName
		{
			get
			{
				return _isUniqueName;
			}
			set
			{
				// Can be changed after construction even while the element is locked; Locked does
				// not guard this setter.
				_isUniqueName = value;
			}
		}
	}
}
