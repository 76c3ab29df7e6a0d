using System.Collections.Generic;

namespace EltaNor.Common
{
    /// <summary>
    /// Evaluates a single formula or a list of formulas
    /// </summary>
    public interface IFormulaEvaluator
    {
        // Calculates the given single formula in the specified namespace.
        string Calculate(string formula, IContextObject context);

        // Calculates a list of formulas in the specified namespace
        // and returns a list of their values
        List<string> Calculate(List<string> formulas, IContextObject context);

        // the selections must be computed by now !
        // we need a remote copy of the context objects to provide evaluation.
        // to support distributed calculation, no waiting for completion of the background tasks is done in this method
        // please make sure that each needed object (context, list, variable, etc) are computed before calling the remote calculator
       
        void PrepareSelections(IContextObject context, Dictionary<string, string> objectSelections);

        // Fix variable references in a list for RT APIs
        // XML columns of datatables needs custom processing in RT APIs
        object FixVariablesInList(object list, IContextObject context);
    }
}
