using System;

namespace Dorveren.Reporting.ExpressionParser
{
	/// <summary>
	/// Summary description for ExpressionVariable.
	/// </summary>
	public class ExpressionVariable : ExpressionElement
	{
		[System.CLSCompliant(false)] protected string _name;

		/// <summary>
		/// Default constructor for Expression Variable.  Constructs default object with asigned values.
		/// </summary>
		public ExpressionVariable() : base()
		{
			// A new variable has no name, value or bounds and can be changed, unlike constants,
			// which start locked.
			this._name = null;
			this.Value = null;
			this.Locked = false;
			this.MinConstraint = null;
			this.MaxConstraint = null;
			this.Type = ExpressionElement.ElementTypes.Variable;
		}

		/// <summary>
		/// This is the property accessor for the Name property (read/write) of this variable.
		/// </summary>
		public string Name
		{
			get
			{
				return(this._name);
			}
			set
			{
				this._name = value;
			}
		}
	}
}
