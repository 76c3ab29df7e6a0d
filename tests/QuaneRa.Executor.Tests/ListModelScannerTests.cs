using QuaneRa.Executor.ListObjectModel;
using Xunit;

namespace QuaneRaExecutorTests
{
	public class ListModelScannerTests
	{
		// XmlEnable is only the XML view of Enable and is marked Ignore, so a formula enable state
		// is collected once, through Enable.
		[Fact]
		public void IgnoredPropertyIsNotScanned()
		{
			StructureSelection selection = new StructureSelection { Enable = "=[Show]" };
			Assert.Single(selection.GetScanner(false, null).Formulas);
		}
	}
}
