using EvroLix.SpreadsheetDialogs.Sparklines.Model.DataspaceFillInfo.ElementsDefinition;

namespace EvroLix.SpreadsheetDialogs.Sparklines.Model.DataspaceFillInfo
{
  /// <summary>
  /// Used to provide user friendly text for ElementDefinition objects.
  /// Enables to use different stategies for the evaluation.
  /// </summary>
  internal interface IElementDefinitionEvaluator
  {
    /// <summary>
    /// Returns the display text for one element definition. Different implementations can produce
    /// the text in different ways.
    /// </summary>
    string Evaluate(ElementDefinition elemDef);
  }
}
