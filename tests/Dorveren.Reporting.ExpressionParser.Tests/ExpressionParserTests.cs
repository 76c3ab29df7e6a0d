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
	}
}
