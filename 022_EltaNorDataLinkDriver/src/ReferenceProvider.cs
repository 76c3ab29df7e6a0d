/*
 * Resolves a reference name by turning it into a formula and evaluating it with the root's formula
 * parser and evaluator, against the context object set through ContextObject.
 */
using System;
using Agora.CommonUI;
using EltaNor.Common;

namespace EltaNor.DataLinkDriver
{
    [CLSCompliant(false)]
    public class ReferenceProvider : CommonUIReferenceProvider
    {
    	private readonly IFormulaEvaluator _formulaEvaluator;
        private readonly IFormulaParser _formulaParser;
        private IContextObject _contextObject;

        public ReferenceProvider(IFormulaEvaluator formulaEvaluator, IFormulaParser formulaParser)
		{
            _formulaEvaluator = formulaEvaluator;
            _formulaParser = formulaParser;
		}

		public IContextObject ContextObject
        {
            set
            {
                _contextObject = value;
            }
        }

        public override CommonUIReference GetReference(string name)
		{
			// The name is prefixed with "=" before conversion, so "A" becomes "=A". A null or
			// empty unique name means the reference is unknown, and null is returned.
			string formula = _formulaParser.ToUniqueName("=" + name, _contextObject);
			if (!string.IsNullOrEmpty(formula))
			{
				CommonUIReference uiReference = new CommonUIReference(name);

				uiReference.Value = _formulaEvaluator.Calculate(formula, _contextObject);
				
				return uiReference;
			}
			else
				return null;
		}
    }
}
