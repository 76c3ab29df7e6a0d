/*
 * Formula generator for descendants: it writes the "Descendants" string element and a list
 * separator, then the named level's definition when the property is a DescendantsOnNamedLevel.
 */
using EvroLix.SpreadsheetDialogs.Sparklines.Model.DataspaceFillInfo;
using EvroLix.SpreadsheetDialogs.Sparklines.Model.DataspaceFillInfo.PropertyInfo;

namespace EvroLix.SpreadsheetDialogs.Sparklines.Wizard.CalcualtedSourcePages.FormlaGenerators
{
    internal class FormulaGeneratorDescendants : FormulaGeneratorBase
    {
        protected static readonly string fsDescendants = "Descendants";

        protected override void AppendMemberGetMultiProperties(Hierarchy hierrarchy, PropertyInfo property)
        {
            AppendStringElement(fsDescendants);
            _formula.Append(_listSeparator);

            DescendantsOnNamedLevel descendantsOnNamedLevel = property as DescendantsOnNamedLevel;
            // For any other property type the formula ends with the separator and has no level
            // argument.
            if (descendantsOnNamedLevel == null)
                return;

            AppendStringElement(descendantsOnNamedLevel.NamedLevel.Definition);
        }
    }
}
