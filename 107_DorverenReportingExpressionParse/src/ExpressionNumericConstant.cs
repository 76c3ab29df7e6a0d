using System;

namespace Dorveren.Reporting.ExpressionParser
{
	/// <summary>
	/// Summary description for ExpressionNumericConstant.
	/// </summary>
	public class ExpressionNumericConstant : ExpressionElement
	{
		/// <summary>
		/// Default constructor for Expression Numeric Constant.  Constructs terminating point with default values.
		/// </summary>
		public ExpressionNumericConstant() : base()
		{
			this.Type = ExpressionElement.ElementTypes.NumericConstant;
			// Without a value given the constant holds the integer zero, not a decimal zero, so
			// code that unboxes Value as decimal would fail on it.
			this.Value = 0;
			this.Locked = true;
		}
		
		/// <summary>
		/// Alternate constructor for Expression Numeric Constant.  Constructs an object that holds a decimal value.
		/// </summary>
		public ExpressionNumericConstant(decimal constantValue) : base()
		{
			this.Type = ExpressionElement.ElementTypes.NumericConstant;
			this.Value = constantValue;
			this.Locked = true;
		}
	}
}
