using System;

namespace Dorveren.Reporting.ExpressionParser
{

	/// <summary>
	/// Summary description for ExpressionStringConstant.
	/// </summary>
	public class ExpressionStringConstant:ExpressionElement
	{
		/// <summary>
		/// Default constructor for Expression Constant.  Constructs default object with default values.
		/// </summary>
		public ExpressionStringConstant(): base()
		{
			// String constants start locked; ReplaceStringsWithReferences may later swap them for
			// reference constants.
			this.Type = ExpressionElement.ElementTypes.StringConstant;
			this.Value = null;
			this.Locked = true;
		}

		/// <summary>
		/// Alternate constructor for Expression Constant.  Constructs object with the given string assigned to 'value'.
		/// </summary>
		/// <param name="constantValue">The value of the string constant.</param>
		public ExpressionStringConstant(string constantValue):base()
		{
			this.Type = ExpressionElement.ElementTypes.StringConstant;
			this.Value = constantValue;
			this.Locked = true;
		}
	}
}
