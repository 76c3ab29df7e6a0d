using System;

namespace Ixritra.PM.Olap
{
	/// <summary>
	/// Stores information about a calculation
	/// </summary>
	public class CalculationInfo
	{
		/// <summary>
		/// Holds name for the calculation
		/// </summary>
		private String _name = String.Empty;

		/// <summary>
		/// Holds description for the calculation
		/// </summary>
		private String _description = String.Empty;

		/// <summary>
		/// Holds name of the cube in which this calculation is defined
		/// </summary>
		private String _cubeName = String.Empty;

		/// <summary>
		/// Holds execution order for the calculation w.r.t other calculations
		/// </summary>
		private Int32 _order = 0;

		/// <summary>
		/// Holds type of the calculation i.e. MDX or Other
		/// </summary>
		private CalculationType _type;

		/// <summary>
		/// Holds type of the calculation (in string format)
		/// </summary>
		private string _stringType;

		/// <summary>
		/// Holds text of calculation
		/// </summary>
		private string _calcString;

		/// <summary>
		/// Holds the target of the calc. For a M-calc it is "Measures".  For a
		/// D-calc it is empty.
		/// </summary>
		private string _target;

		/// <summary>
		/// Name of the calculation.
		/// </summary>
		public String Name
		{
			// A plain holder with no validation. Name defaults to empty, while StringType,
			// CalculationText and Target default to null.
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}

		/// <summary>
		/// Description of the calculation.
		/// </summary>
		public string Description
		{
			get
			{
				return _description;
			}
			set
			{
				_description = value;
			}
		}

		/// <summary>
		/// Name of the cube in which the calculation is defined.
		/// </summary>
		public String CubeName
		{
			get
			{
				return _cubeName;
			}
			set
			{
				_cubeName = value;
			}
		}

		/// <summary>
		/// Execution order of the calculation.
		/// </summary>
		public Int32 Order
		{
			// Order defaults to 0 here, whereas CubeDefCalculationData starts at -1. Copying
			// between the two types therefore needs an explicit value.
			get
			{
				return _order;
			}
			set
			{
				_order = value;
			}
		}

		/// <summary>
		/// Type of the calculation.
		/// </summary>
		public CalculationType Type
		{
			// Type is left at the enum's zero value unless set. CubeDefCalculationData instead
			// starts at CalculationType.Other.
			get
			{
				return _type;
			}
			set
			{
				_type = value;
			}
		}

		/// <summary>
		/// Gets / Sets type of the calculation (in string format)
		/// </summary>
		public string StringType
		{
			// StringType is stored separately from Type, and nothing here keeps the two in step.
			get
			{
				return _stringType;
			}
			set
			{
				_stringType = value;
			}
		}

		/// <summary>
		/// Gets or Sets text of calculation (can be MDX, VB script)
		/// </summary>
		/// <remarks>
		/// <para>
		/// Each calculation is defined with the command CREATE CALCULATION. The syntax is:
		/// </para>
		/// <para>
		///	CREATE [DIMENSION] CALCULATION &lt;calcname&gt; USING &lt;calc-exp&gt; [&lt;options&gt;] ;
		/// </para>
		/// <para>
		/// &lt;calc-exp&gt; can be:
		/// </para>
		/// <para>
		///	&lt;mdx-value-expression&gt;, where &lt;mdx-value-expression&gt; can be anything
		///	that an MDX value expression can be in Analysis Services terms
		/// </para>
		/// </remarks>
		public string CalculationText
		{
			get
			{
				return _calcString;
			}
			set
			{
				_calcString = value;
			}
		}

		/// <summary>
		/// Gets or Sets the target of S-2 calculations.
		/// </summary>
		public string Target
		{
			// The target defaults to null here but to an empty string in CubeDefCalculationData.
			// Callers that compare against empty must allow for both.
			get
			{
				return _target;
			}
			set
			{
				_target = value;
			}
		}
	}
}
