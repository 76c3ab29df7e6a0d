/*
 * Checks that Expression parses a formula in one syntax (MDX, MPC or Alea) and writes it back out
 * in another, and that a loaded formula can be evaluated, solved for a target and goal-sought.
 * Cell values reach the expression only through the GetCellValue event, which each test wires to a
 * dictionary keyed by the address in the formula. Solved values come back through
 * CellValueChanged, and the dictionary is read only after CommitChanges. Each test subscribes its
 * handlers before LoadExpression and evaluates or solves after it. Parse errors surface from
 * LoadExpression as ArgumentException.
 */
using System;
using System.Collections.Generic;
using Ixritra.PM;
using Xunit;

namespace ExpressionParserTests
{
	public class ExpressionTests
	{
		[Fact]
		public void FormulasAreParsedAndTranslatedBetweenSyntaxes()
		{
			Expression mdx = new Expression();
			mdx.LoadExpression("[Account].[Sales] - [Account].[Costs]", Expression.SyntaxTypes.MDX);
			// Dotted MDX member references come out in MPC with colons and no spaces; in Alea the
			// member names are quoted and the formula ends with a semicolon.
			Assert.Equal("[Account]:[Sales]-[Account]:[Costs]", mdx.OutputExpression(Expression.SyntaxTypes.MPC));
			Assert.Equal("[Account:'Sales'] - [Account:'Costs'];", mdx.OutputExpression(Expression.SyntaxTypes.Alea));

			Expression mpc = new Expression();
			mpc.LoadExpression("[Sales] * 2 + [Costs]", Expression.SyntaxTypes.MPC);
			// MDX output puts every binary operation in parentheses, so precedence shows: the
			// multiplication is grouped first, giving (([Sales] * 2) + [Costs]).
			Assert.Equal("(([Sales] * 2) + [Costs])", mpc.OutputExpression(Expression.SyntaxTypes.MDX));

			Expression alea = new Expression();
			alea.LoadExpression("[Account:'Sales'] - [Account:'Costs'];", Expression.SyntaxTypes.Alea);
			// Each Alea cell reference also gets its own parentheses in the MDX output.
			Assert.Equal("(([Account].[Sales]) - ([Account].[Costs]))", alea.OutputExpression(Expression.SyntaxTypes.MDX));
		}

		[Fact]
		public void FormulaIsEvaluatedSolvedAndGoalSeeked()
		{
			Dictionary<string, decimal> cells = new Dictionary<string, decimal> { { "Sales", 100m }, { "Costs", 40m } };
			Expression expression = new Expression();
			// The program hands the values of the cells a formula names.
			expression.GetCellValue += (sender, e) => e.CellValue = cells[e.Address];
			// The cast expects CellValue to hold a decimal when a change is reported.
			expression.CellValueChanged += (sender, e) => cells[e.Address] = (decimal)e.CellValue;
			expression.LoadExpression("Sales - Costs", Expression.SyntaxTypes.MPC);

			// Sales 100 minus Costs 40 gives 60.
			Assert.Equal(60m, System.Convert.ToDecimal(expression.Evaluate()));

			decimal result;
			// The goal of 80 is reached by Solve and the result reports it; which cell changed is
			// not asserted, only the new difference.
			Assert.Equal(Expression.SolveStatus.GoalReachedBySolve, expression.Solve(80m, out result));
			Assert.Equal(80m, result);
			// Solved values are still pending here; CommitChanges raises CellValueChanged so the
			// dictionary takes them. Rounding to 6 places absorbs small decimal error from the
			// solve.
			expression.CommitChanges();
			Assert.Equal(80m, System.Math.Round(cells["Sales"] - cells["Costs"], 6));
			Assert.Equal(80m, System.Math.Round(System.Convert.ToDecimal(expression.Evaluate()), 6));

			// The variable list follows the order in which the names appear in the formula.
			Assert.Equal(new[] { "Sales", "Costs" }, expression.GetGoalSeekVariableList());
			// The returned status is not checked; only the result, rounded to 6 places, must reach
			// 30.
			expression.GoalSeek(30m, 50, out result);
			Assert.Equal(30m, System.Math.Round(result, 6));
		}

		[Fact]
		public void ProductIsSolvedAcrossSignsAndMinimisedToAStatus()
		{
			Dictionary<string, decimal> cells = new Dictionary<string, decimal> { { "Price", 4m }, { "Units", 5m } };
			Expression expression = new Expression();
			expression.GetCellValue += (sender, e) => e.CellValue = cells[e.Address];
			expression.LoadExpression("Price * Units", Expression.SyntaxTypes.MPC);

			// Both factors are free, and the goal has the other sign than the current product.
			decimal result;
			// The product is 4 × 5 = 20 and the goal is -80, so a factor has to change sign for
			// Solve to reach it.
			Assert.Equal(Expression.SolveStatus.GoalReachedBySolve, expression.Solve(-80m, out result));
			Assert.Equal(-80m, result);
			// No CellValueChanged handler is attached in this test, so the dictionary keeps 4 and
			// 5 whatever is pending.
			expression.ClearPendingChanges();

			// decimal.MinValue asks GoalSeek to minimise; the best found stays above it.
			Assert.Equal(Expression.SolveStatus.GoalMissedUnknown, expression.GoalSeek(decimal.MinValue, 5, out result));
		}

		[Fact]
		public void DoubleNegationAndDimensionsNamedLikeRuleModifiersAreParsed()
		{
			Dictionary<string, decimal> cells = new Dictionary<string, decimal> { { "Sales", 100m } };
			Expression mpc = new Expression();
			mpc.GetCellValue += (sender, e) => e.CellValue = cells[e.Address];
			// The two unary minuses cancel, so the value is Sales itself, 100.
			mpc.LoadExpression("- -Sales", Expression.SyntaxTypes.MPC);
			Assert.Equal(100m, System.Convert.ToDecimal(mpc.Evaluate()));

			// Costs and Budget begin with the letters of the C: and B: rule modifiers.
			Expression alea = new Expression();
			alea.LoadExpression("[Costs:'Rent'] - [Budget:'Rent'];", Expression.SyntaxTypes.Alea);
			// Both names survive as dimension names in the MDX output.
			Assert.Equal("(([Costs].[Rent]) - ([Budget].[Rent]))", alea.OutputExpression(Expression.SyntaxTypes.MDX));
		}

		[Fact]
		public void MalformedFormulaIsReportedByTheParser()
		{
			Expression expression = new Expression();

			// The closing parenthesis has no opening one before it, so the parser's stack is empty
			// when it meets it.
			ArgumentException error = Assert.Throws<ArgumentException>(
				() => expression.LoadExpression("Sales Costs)", Expression.SyntaxTypes.MPC));
			Assert.Equal("Stack is empty handling a closing parenthesis.", error.Message);
		}
	}
}
