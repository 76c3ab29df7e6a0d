/*
 * Declares the calculations the application supplies to the forms: evaluating a formula in a
 * context, preparing selections, fixing variables in a list, computing client and relational lists
 * into member readers, and computing, reading and writing global lists and their selections. Every
 * list and formula call takes the context it is evaluated in.
 */
using System.Collections.Generic;
using EltaNor.Common;
using EltaNor.DatabaseObjectModel;
using QuaneRa.Executor;
using QuaneRa.Executor.ListObjectModel;
using Torvodex.Olap.ObjectModel;

namespace EvroLix.Application
{
    /// <summary>
    /// The native calculations: formulas, client and relational lists and the global list selections.
    /// </summary>
    public interface ICalculationCallback
    {
        string CalculateFormula(string formula, IContextObject context);
        /// <summary>
        /// Selections arrive as string pairs keyed by string; the dictionary is passed in and can
        /// be filled or read by the implementer.
        /// </summary>
        void PrepareSelections(IContextObject context, Dictionary<string, string> objectSelections);
        object FixVariablesInList(ListModel list, IContextObject context);
        IMemberDataReader CalculateClientList(ClientListModel listModel, CalculationParameters parameters, IContextObject context);
        IMemberDataReader CalculateRelationalList(ListModel listModel, CalculationParameters parameters, IContextObject context);
        void CalculateGlobalList(IList list);
        /// <summary>
        /// Getter and setter exchange a global list's selection as a single string.
        /// </summary>
        string GetGlobalListSelection(IGlobalList list);
        void SetGlobalListSelection(IGlobalList list, string selection);
    }
}
