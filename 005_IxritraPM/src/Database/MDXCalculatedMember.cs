/*
 * Extends MDXMember with an evaluator and a solve order, two values it stores and returns through
 * plain properties without any checks.
 */
namespace Ixritra.PM.Database
{
    public class MDXCalculatedMember : MDXMember
    {
				#region Private
				private MDXEvaluator _evaluator;
				/// <summary>
				/// Stays 0 until SolveOrder is set, and any int is accepted, including negative
				/// numbers.
				/// </summary>
				private int _solveOrder;
				#endregion

        #region Construtors
        public MDXCalculatedMember()
        {
        }
        #endregion

        #region Properties
        public MDXEvaluator Evaluator
        {
            get
            {
                return _evaluator;
            }
            set
            {
                _evaluator = value;
            }
        }

	      public int SolveOrder
		    {
			    get { return _solveOrder; }
			    set { _solveOrder = value; }
		    }
		    #endregion
    }
}
