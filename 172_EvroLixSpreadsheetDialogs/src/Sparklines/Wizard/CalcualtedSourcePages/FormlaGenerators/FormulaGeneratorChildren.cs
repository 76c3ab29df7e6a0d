/*
 * Fills the inner MemberGetMulti call with the single property argument "Children" and ignores the
 * hierarchy and property passed in.
 */
using EvroLix.SpreadsheetDialogs.Sparklines.Model.DataspaceFillInfo;
using EvroLix.SpreadsheetDialogs.Sparklines.Model.DataspaceFillInfo.PropertyInfo;

namespace EvroLix.SpreadsheetDialogs.Sparklines.Wizard.CalcualtedSourcePages.FormlaGenerators
{
	class FormulaGeneratorChildren : FormulaGeneratorBase
	{
		protected static readonly string fsChildren = "Children";

		protected override void AppendMemberGetMultiProperties(Hierarchy hierrarchy, PropertyInfo property)
		{
			AppendStringElement(fsChildren);
		}
	}
}
