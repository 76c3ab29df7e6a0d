/*
 * Describes one operator or named function in a parsed expression: its enum id, display label,
 * priority, required parameter count and whether it is written as a function. Its parameter
 * elements are kept in a list that AddParameterObject or InsertParameterObject creates on first
 * use. SetParameterObject and GetParameterObject need that list to already hold the requested
 * slot. New operators are unlocked and typed as Operator.
 */
namespace Ixritra.PM
{
	using System.Collections.Generic;


	public class ExpressionOperator : ExpressionElement
	{
		#region Members
		private Expression.SupportedOperators _id;
		private string _label;
		private int _priority;
		private int _paramCount;
		private bool _isFunction;
		/// <summary>
		/// Stays null until the first add or insert, and ClearParameterObjects empties it without
		/// releasing it.
		/// </summary>
		private List<ExpressionElement> _paramObjects;
		private object _solveGoal;
		private string _subExpressionSourceVariable;
		#endregion

		#region Constructors
		/// <summary>
		/// Leaves the label, goal and source variable name null and the parameter list unallocated.
		/// </summary>
		public ExpressionOperator()
		{
			_id = Expression.SupportedOperators.Undefined;
			_priority = 0;
			_paramCount = 0;
			_isFunction = false;
			Locked = false;
      Type = ElementTypes.Operator;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="id">(enum), unique id for the operator/function</param>
		/// <param name="label">(string), human-readable display string</param>
		/// <param name="priority">(int), sort order for priorities in execution</param>
		/// <param name="pcount">(int), number of parameters the operator requires</param>
		/// <param name="isfunc">
		///   (bool), flag determining whether the operator is represented by a named function
		/// </param>
		public ExpressionOperator(Expression.SupportedOperators id, string label, int priority, int pcount, bool isfunc)
		{
			_id = id;
			_label = label;
			_priority = priority;
			_paramCount = pcount;
			_isFunction = isfunc;
			Locked  = false;
		  Type = ElementTypes.Operator;
		}
		#endregion

		#region Properties
		public Expression.SupportedOperators ID
		{
			get { return _id; }
			set { _id = value; }
		}

		public string Label
		{
			get { return _label; }
			set { _label = value; }
		}

		public int Priority
		{
			get { return _priority; }
			set { _priority = value; }
		}

		/// <summary>
		/// Only the declared arity: it is not tied to how many parameter objects are stored.
		/// ReplaceStringsWithReferences reads up to this count through GetParameterObject, so the
		/// list must be at least this long.
		/// </summary>
		public int ParameterCount
		{
			get { return _paramCount; }

			set { _paramCount = value; }
		}

		public bool IsFunction
		{
			get { return _isFunction; }

			set { _isFunction = value; }
		}
		
		public object Goal
		{
			get { return _solveGoal; }
			set { _solveGoal = value; }
		}
		
		public string SubExpressionSourceVariableName
		{
			get { return _subExpressionSourceVariable; }
			set { _subExpressionSourceVariable = value; }
		}
		#endregion

		#region Member Access
		public void AddParameterObject(ExpressionElement ee)
		{
			if (_paramObjects == null)
			{
				_paramObjects = new List<ExpressionElement>();
			}
			_paramObjects.Add(ee);
		}
		
		public void InsertParameterObject(int index, ExpressionElement ee)
		{
			if (_paramObjects == null)
			{
				_paramObjects = new List<ExpressionElement>();
			}
			// List.Insert accepts 0 through Count, so with two stored parameters index 2 appends
			// and index 3 throws.
			_paramObjects.Insert(index,ee);
		}

		public void SetParameterObject(int paramNumber, ExpressionElement ee)
		{
			// Replacing needs an existing slot, so calling this before any parameter is added
			// throws.
			if (_paramObjects == null)
			{
				throw new System.ArgumentNullException("_paramObjects");
			}
			// With two stored parameters, 1 replaces the second and 2 throws here; a negative
			// index passes this check and the list indexer throws instead.
			if (paramNumber >= _paramObjects.Count)
			{
				throw new System.ArgumentOutOfRangeException("paramNumber", paramNumber, "Value can't be greater than the existing param count.");
			}
			_paramObjects[paramNumber] = ee;
		}	

		public ExpressionElement GetParameterObject(int paramNumber)
		{
			// After ClearParameterObjects the list exists but is empty, so any index fails the
			// count check below.
			if (_paramObjects == null)
			{
				throw new System.ArgumentNullException("_paramObjects");
			}
			if (paramNumber >= _paramObjects.Count)
			{
				throw new System.ArgumentOutOfRangeException("paramNumber", paramNumber, "Value can't be greater than the existing param count.");
			}
			ExpressionElement rc = _paramObjects[paramNumber];
			return rc;
		}

	  public void ClearParameterObjects()
		{
			if (_paramObjects != null)
			{
				_paramObjects.Clear();
			}
		}
		#endregion
	}
}
