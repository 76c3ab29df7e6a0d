using System;

namespace Ixritra.PM
{
	/// <summary>
	/// Interface for setting up a variable in an expression.
	/// </summary>
	public class ExpressionVariable : ExpressionElement
	{
		private string _name;

		#region Constructors
		/// <summary>
		/// Starts unnamed and unlocked, with no value and no minimum or maximum constraint. Type
		/// marks it as a variable.
		/// </summary>
		public ExpressionVariable()
		{
			_name = null;
			Value = null;
			Locked = false;
			MinConstraint = null;
			MaxConstraint = null;
			Type = ElementTypes.Variable;
		}	
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the Name of the variable
		/// </summary>
		public string Name
		{
			get { return _name; }
			set { _name = value;}
		}	
		#endregion
	}
}
