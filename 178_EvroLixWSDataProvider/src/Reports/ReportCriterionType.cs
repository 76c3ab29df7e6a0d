/*
 * Criterion kinds, logical operators, and the delegate type that tests a ReportCriterion against
 * an argument.
 */
using QuateTo.Tools.Xml;

namespace EvroLix.WSDataProvider.Reports
{
  public delegate bool ReportCriterionExecutor(ReportCriterion criterion, object arg);

	public enum ReportCriterionType
	{
		Variable,
    VariableValue
	}

  public enum Operator
  {
    And,
    Or,
    Contains,
  }
}
