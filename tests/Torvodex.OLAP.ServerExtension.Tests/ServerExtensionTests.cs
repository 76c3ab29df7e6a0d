using Torvodex.OLAP.ServerExtension;
using Xunit;

namespace Torvodex.OLAP.ServerExtension.Tests
{
	public class ServerExtensionTests
	{
		[Fact]
		public void RegularExpressionEvaluatorMatchesIgnoringCaseAndRefusesABadPattern()
		{
			IMISRegularExpressionEvaluator evaluator = new CRegularExpressionEvaluator();

			Assert.True(evaluator.FitsToFilter("Sales 2024", "^sales \\d{4}$"));
			Assert.False(evaluator.FitsToFilter("Budget", "^sales"));
			// A malformed expression is no match rather than an error to the server.
			Assert.False(evaluator.FitsToFilter("Sales", "(sales"));
		}

		[Fact]
		public void WildcardSearchMatchesAnyMaskOfTheListOnTheWholeValue()
		{
			IMISWildcardSearch search = new CMISWildcardSearch();

			Assert.True(search.FitsToFilter("Q1-Actual", "Q*-Plan; q?-act*"));
			Assert.False(search.FitsToFilter("Q1-Actual-Old", "Q*-Plan;*-Actual"));
			Assert.False(search.FitsToFilter("Q1", null));
		}

		[Fact]
		public void TheSingleCharacterWildcardStandsForExactlyOneCharacter()
		{
			IMISWildcardSearch search = new CMISWildcardSearch();

			Assert.True(search.FitsToFilter("Q1-Actual", "Q?-Actual"));
			Assert.False(search.FitsToFilter("Q-Actual", "Q?-Actual"));
		}
	}
}
