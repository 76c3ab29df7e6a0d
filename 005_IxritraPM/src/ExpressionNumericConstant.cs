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
			// The literal 0m is boxed as a decimal, so code can unbox Value directly
			// as decimal for this default.
			Value = 0m;
			Locked = true;
		}


		/// <summary>
		/// A new instance of ExpressionNumericConstant.
		/// </summary>
		/// <param name="constantValue">The constant value. A System.Decimal.</param>
		public ExpressionNumericConstant(decimal constantValue)
		{
			Type = ElementTypes.NumericConstant;
			// Boxed as a decimal, like the parameterless constructor's default.
			Value = constantValue;
			Locked = true;
		}
	}
}
