using System;
using Ixritra.PM.Planning;
using Xunit;

namespace Ixritra.PM.Planning.Tests
{
	// The planning tables (SQL Server or Oracle through OLE DB), Analysis Services and Alea are not on
	// these machines: a spread reaches the code's own error.
	public class TopDownSpreadTests
	{
		[Fact]
		public void SpreadWithoutItsServersReportsTheFailure()
		{
			// The COM entry point answers 1 and keeps the reason for GetLastMessage.
			TopDownSpreadInterop interop = new TopDownSpreadInterop();
			int result = interop.BeginTopDownSpread(new[] { "Period", "Schedule" }, null, 0, "PlanningDSN", "plan", "planner", "secret", null, 1.0);
			Assert.Equal(1, result);
			Assert.False(string.IsNullOrEmpty(interop.GetLastMessage()));

			// An Alea spread needs the model manager's settings before it connects.
			AleaTopDownSpread alea = new AleaTopDownSpread();
			alea.AleaXMLAServiceURL = "http://localhost:9/xmla";
			ApplicationException error = Assert.Throws<ApplicationException>(
				() => alea.BeginTopDownSpread("localhost", "Plan", "Budget", "planner", "secret", new[] { "Period" }));
			Assert.Equal("The registry key [SOFTWARE\\Ixritra\\ModelManagerService] is missing or cannot be accessed.", error.Message);
		}
	}
}
