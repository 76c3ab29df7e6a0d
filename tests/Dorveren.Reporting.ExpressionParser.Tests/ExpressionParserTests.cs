using System;
using System.Collections.Generic;
using Dorveren.Reporting.ExpressionParser;
using EltaNor.DatabaseInterfaces.Writeback;
using Ixritra.PM;
using Xunit;

namespace ExpressionParserTests
{
	public class ExpressionParserTests
	{
		/// <summary>The formula loaded in one syntax, for the member given (none by default), and written out in another.</summary>
		private static string Translate(string formula, Expression.SyntaxTypes from, Expression.SyntaxTypes to, string currentMember = null)
		{
			Expression expression = new Expression();
			expression.CurrentMember = currentMember;
			expression.LoadExpression(formula, from);
			return expression.OutputExpression(to);
		}

		[Fact]
		public void ReportFormulaIsParsedEvaluatedAndTranslated()
		{
			Dictionary<string, decimal> cells = new Dictionary<string, decimal> { { "Sales", 100m }, { "Costs", 40m } };
			Expression expression = new Expression();
			// The report hands the values of the cells a formula names.
			expression.GetCellValue += (sender, e) => e.CellValue = cells[e.Address];
			expression.LoadExpression("(Sales - Costs) / 2", Expression.SyntaxTypes.MPC);

			Assert.Equal(30m, System.Convert.ToDecimal(new Evaluator(expression.GetExpressionElements()).Evaluate()));
			Assert.Equal("((Sales - Costs) / 2)", expression.OutputExpression(Expression.SyntaxTypes.MDX));
		}

		[Fact]
		public void MalformedFormulaIsReportedByTheParser()
		{
			Expression expression = new Expression();

			ArgumentException error = Assert.Throws<ArgumentException>(
				() => expression.LoadExpression("Sales Costs)", Expression.SyntaxTypes.MPC));
			Assert.Equal("Stack is empty handling a closing parenthesis.", error.Message);
		}

		[Fact]
		public void WritebackCommandIsParsedIntoItsCommand()
		{
			WritebackCommand command;
			string error = null;

			Assert.True(WritebackCommandParser.ParseAllowInvalid("&( >( -; 12.5; ; WBTouple([Time].[All Time];[Version].[Plan]) ); ?([Product].[A]) )", '.', out command, ref error), error);
			Assert.Equal(WritebackType.Alter, command.Type);
			Assert.Equal(WritebackDistribution.Copy, command.Distribution);
			Assert.Equal(WritebackValueType.Numeric, command.ValueType);
			Assert.Equal(-12.5, command.Value);
			Assert.Equal(new[] { "[Time].[All Time]", "[Version].[Plan]" }, command.SourceTuple);
			Assert.True(command.Reallocate);
			Assert.Equal(new[] { "[Product].[A]" }, command.ReallocateMembers);

			Assert.True(WritebackCommandParser.ParseAllowInvalid("#( @( +; 10; % ); No?() )", '.', out command, ref error), error);
			Assert.Equal(WritebackType.Allocate, command.Type);
			Assert.Equal(WritebackDistribution.Weighted, command.Distribution);
			Assert.Equal(WritebackValueType.Percentage, command.ValueType);
			Assert.False(command.Reallocate);

			Assert.False(WritebackCommandParser.ParseAllowInvalid("#( @( +; 10 ", '.', out command, ref error));
			Assert.Null(command);
		}

		[Fact]
		public void WritebackValueIsReadWithTheGivenDecimalSeparatorAndAnUnreadableValueFailsTheCommand()
		{
			WritebackCommand command;
			string error = null;

			Assert.True(WritebackCommandParser.ParseAllowInvalid("#( @( +; 12,5; % ); No?() )", ',', out command, ref error), error);
			Assert.Equal(12.5, command.Value);

			Assert.False(WritebackCommandParser.ParseAllowInvalid("#( @( +; twelve; % ); No?() )", '.', out command, ref error));
			Assert.Null(command);
		}

		[Fact]
		public void FormulasKeepTheirMeaningWhenTranslated()
		{
			Assert.Equal("=Sales-(Costs+Tax)", Translate("Sales - (Costs + Tax)", Expression.SyntaxTypes.MPC, Expression.SyntaxTypes.Excel));

			Assert.Equal("((([Product].CurrentMember IS [Product].[A]) OR ([Product].[A].Parent IS [Product].CurrentMember)) AND (Sales > 1))",
				Translate("iparentof([Product]:[A]) and Sales > 1", Expression.SyntaxTypes.MPC, Expression.SyntaxTypes.MDX));

			// A rule for a member assigns to it in both branches, and a single constant too.
			Assert.Equal(" if Sales>1 then [Total] = Sales; else [Total] = 3; endif",
				Translate("if Sales > 1 then Sales else 3 endif", Expression.SyntaxTypes.MPC, Expression.SyntaxTypes.MPC, "Total"));
			Assert.Equal("[Total] = 3", Translate("3", Expression.SyntaxTypes.MPC, Expression.SyntaxTypes.MPC, "Total"));

			Assert.Equal("([A].[B],[C].[D])", Translate("tuple([A]:[B], +[C]:[D])", Expression.SyntaxTypes.MPC, Expression.SyntaxTypes.MDX));

			// Comment markers inside a string or a member name are text.
			Assert.Equal("\"a//b\"+c", Translate("\"a//b\" + c // note", Expression.SyntaxTypes.MPC, Expression.SyntaxTypes.MPC));
			Assert.Equal("([Product].[A--B] + 1)", Translate("[Product].[A--B] + 1 -- note", Expression.SyntaxTypes.MDX, Expression.SyntaxTypes.MDX));
		}

		[Fact]
		public void TheRequestedSubstitutionModeIsUsedWithoutTheLogicFlag()
		{
			Expression expression = new Expression();
			expression.LoadExpression("Sales - Costs", Expression.SyntaxTypes.MPC);
			string[] paramList = null;

			Assert.Equal("({0} - {1})", new OutputMDX(expression.GetExpressionElements(), null, null).GenerateOutputString(Expression.SubstitutionModes.Variables, ref paramList));
			Assert.Equal(new[] { "Sales", "Costs" }, paramList);
		}

		[Fact]
		public void AnExcelCellFormulaInASumIsMeasuredAsAWhole()
		{
			// A1 holds a formula, so the sum read from that cell ends in A1's own last operator.
			Dictionary<string, object> cells = new Dictionary<string, object> { { "B1", 5m }, { "C1", 3m }, { "E1", 2m }, { "D1", 10m } };
			Expression expression = new Expression();
			expression.GetCellValue += (sender, e) => { if (e.Address == "A1") e.CellFormula = "B1 + C1 - E1"; else e.CellValue = cells[e.Address]; };
			expression.LoadExpression("A1 + D1", Expression.SyntaxTypes.Excel);

			// Doubling A1 (6) turns 16 into 22.
			Assert.Equal(16m, System.Convert.ToDecimal(expression.Evaluate()));
			Assert.Equal(0.375m, expression.EvaluateSensitivity(new[] { 2m })["A1"][0]);
		}

		[Fact]
		public void ASumOrDifferenceWithAnEmptyCellIsSolvedToTheGoal()
		{
			// The empty cell is the one the solve fills.
			foreach (var sheet in new[] { new { Formula = "Sales + Costs", Sales = (object)null, Costs = (object)40m }, new { Formula = "Sales - Costs", Sales = (object)100m, Costs = (object)null } })
			{
				Dictionary<string, object> cells = new Dictionary<string, object> { { "Sales", sheet.Sales }, { "Costs", sheet.Costs } };
				Expression expression = new Expression();
				expression.GetCellValue += (sender, e) => e.CellValue = cells[e.Address];
				expression.LoadExpression(sheet.Formula, Expression.SyntaxTypes.MPC);

				decimal result;
				Assert.Equal(Expression.SolveStatus.GoalReachedBySolve, expression.Solve(80m, out result));
				Assert.Equal(80m, result);
				Assert.Equal(80m, System.Convert.ToDecimal(expression.Evaluate()));
			}
		}
	}
}
