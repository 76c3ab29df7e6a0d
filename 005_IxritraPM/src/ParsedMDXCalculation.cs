/*
 * Holds one parsed calculation as plain settable data: a name, its expression text, a solve order
 * and a list of RPN expression elements. Nothing here validates these values or links them to one
 * another.
 */
using System.Collections.Generic;

namespace Ixritra.PM
{
	public class ParsedMDXCalculation
	{
		private string _name;
		private string _expression;
		private int _solveOrder;
		private List<ExpressionElement> _rpnList;

	  public ParsedMDXCalculation() {}

		#region Properties

		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public string Expression
		{
			get { return _expression; }
			set { _expression = value; }
		}

		public int SolveOrder
		{
			get { return _solveOrder; }
			set { _solveOrder = value; }
		}

		public List<ExpressionElement> RpnList
		{
			get { return _rpnList; }
			set { _rpnList = value; }
		}
		#endregion
	}
}
