using System.Collections.Generic;

namespace EltaNor.Common
{
    /// <summary>
    /// Parses an engine's singular formula or a list of formulas
    /// to its localized notation according to the current language
    // settings, or to its persistent notation which means that the formula
    /// is saved in its database representation that takes no account of
    /// the language properties of the system.
    /// </summary>
    public interface IFormulaParser
    {
        // Translates a formula to its persistent notation in the specified namespace.
        string ToUniqueName(string formula, IContextObject context);

        // Translates a formula to its persistent notation in the specified namespace.
        List<string> ToUniqueName(List<string> formulas, IContextObject context);

        // Translates a formula to its localized notation in the specified namespace.
        string ToCaption(string formula, IContextObject context);

        // Translates a list of formulas to their localized notations in the specified namespace.
        List<string> ToCaption(List<string> formulas, IContextObject context);

        /// <summary>
        /// This translates formulas held inside arbitrary elements. getFormulaMethod reads each one
        /// and setCaptionMethod writes its localized text back.
        /// </summary>
        void ToCaption<T>(
            IEnumerable<T> elements, IContextObject context,
            GetFormula<T> getFormulaMethod, SetCaption<T> setCaptionMethod);

        // Parses a formula to its localized notation in the specified namespace.
        IFormula ParseCaption(string formula, IContextObject context);

        // Parses a formula to its persistent notation in the specified namespace.
        IFormula ParseUniqueName(string formula, IContextObject context);
    }
}
