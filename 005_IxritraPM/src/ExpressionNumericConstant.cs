using System;

namespace Ixritra.PM
{
	/// <summary>
	/// An ExpressionElement that contains a numeric value. Numeric values are stored in System.Decimals.
	/// </summary>
	public class ExpressionNumericConstant : ExpressionElement
	{
		/// <summary>
		/// A new instance of ExpressionNumericConstant.
		/// </summary>
		public ExpressionNumericConstant()
		{
			Type = ElementTypes.NumericConstant;
			// The literal 0 is boxed as an int, not a decimal, so code that unboxes Value directly
			// as decimal would fail for this default.
			Value = 0;
			Locked = true;
		}


		/// <summary>
		/// A new instance of ExpressionNumericConstant.
		/// </summary>
		/// <param name="constantValue">The constant value. A System.Decimal.</param>
		public ExpressionNumericConstant(decimal constantValue)
		{
			Type = ElementTypes.NumericConstant;
			// Boxed as a decimal, unlike the parameterless constructor's default.
			Value = constantValue;
			Locked = true;
		}
	}
}
