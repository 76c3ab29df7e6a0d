/*
 * Represents an internal marker element in an expression, holding one of the InternalTypes values;
 * both constructors create it locked.
 */
namespace Ixritra.PM
{
	using System;

	using Ixritra.PM;

	public class ExpressionInternalElement : ExpressionElement
	{
	  #region Methods
		public ExpressionInternalElement()
		{
			Type = ExpressionElement.ElementTypes.Internal;
			Value = InternalTypes.Undefined;
			Locked = true;
		}

		public ExpressionInternalElement(InternalTypes value)
		{
			Type = ExpressionElement.ElementTypes.Internal;
			Value = value;
			Locked = true;
		}
		#endregion

		#region Properties

		public InternalTypes InternalTypeValue
		{
			// Unboxes the base Value to the enum, so a null Value or a Value of another type, such
			// as a string, makes this getter throw.
			get { return (InternalTypes) Value; }
			set { Value = value; }
		}
		#endregion

		#region Enumerations

		public enum InternalTypes
		{
			Undefined,

			MoreExpressionStart,

			MoreExpressionEnd
		}
		#endregion
	}
}
