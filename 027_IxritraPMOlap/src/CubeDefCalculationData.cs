using System;

namespace Ixritra.PM.Olap
{
	/// <summary>
	/// Calculation Info
	/// </summary>
	public class CubeDefCalculationData
	{
		#region Data Member

        /// <summary>
        /// Holds name for the calculation
        /// </summary>
        private String _name = String.Empty;

        /// <summary>
        /// Holds description for the calculation
        /// </summary>
        private String _description = String.Empty;

        /// <summary>
        /// Holds type of the calculation i.e. MDX or Other
        /// </summary>
        private CalculationType _type = CalculationType.Other;

        /// <summary>
        /// Holds execution order for the calculation w.r.t other calculations
        /// </summary>
        private Int32 _order = -1;

        /// <summary>
        /// Holds the calculation text
        /// </summary>
        private String _calculationText = String.Empty;

        /// <summary>
        /// Holds the target of the S-2 calc
        /// </summary>
        private string _target = string.Empty;

		#endregion


        /// <summary>
        /// Gets or Sets the calculation name
        /// </summary>
        public String Name
		{
			// Calculation entry. Order starts at -1 and Type at CalculationType.Other, so an unset
			// order can be told apart from an explicit 0.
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
        /// Gets or Sets the calculation description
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
        /// Gets or Sets the type of the calculation
        /// </summary>
        public CalculationType Type
        {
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
        /// Gets or Sets the execution order of the calculation
        /// </summary>
        public Int32 Order
		{
			// A value of -1 means no order has been assigned. Nothing here checks that orders are
			// unique across a cube.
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
        /// Gets or Sets the calculation text (can be MDX, VB script)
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
				return _calculationText;
			}
			set
			{
				_calculationText = value;
			}
		}

        /// <summary>
        /// Gets or Sets the target of a S-2 calculation
        /// </summary>
        public string Target
        {
            // The target starts as an empty string, not null.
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
