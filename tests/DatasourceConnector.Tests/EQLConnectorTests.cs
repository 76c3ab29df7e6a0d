/*
 * Loads the connector assembly by name and builds the connector only through reflection. It then
 * checks that connecting to a service address where nothing listens ends in an
 * InvalidOperationException whose message names the service address and the view.
 */
using System;
using System.Reflection;
using Xunit;

namespace DatasourceConnector.Tests
{
	public class EQLConnectorTests
	{
		[Fact]
		public void ConnectorLoadedByNameReportsAnAbsentDecisionServer()
		{
			// The MPC driver loads the assembly and creates the connector through reflection.
			Assembly assembly = Assembly.Load("DatasourceConnector");
			Type type = assembly.GetType("Ixritra.PM.Database.EQLConnector");
			Assert.NotNull(type);
			// DeclaredOnly together with Public and NonPublic reaches the type's own members
			// whatever their access, but nothing inherited.
			BindingFlags flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			// InvokeMember with CreateInstance calls the constructor that takes a single string.
			object connector = type.InvokeMember(type.Name, BindingFlags.CreateInstance | flags, null, null, new object[] { "ANONYMOUS" });

			// No Decision server listens on this machine's port 9.
			string connectionString = "datasource=Planning;uname=planner;pw=secret;dbuname=dw;dbpw=dw;view=Budget;dwebserviceurl=http://localhost:9/DWebService.asmx";
			// An exception thrown inside a reflected call arrives wrapped in
			// TargetInvocationException, so the real error is its InnerException.
			TargetInvocationException error = Assert.Throws<TargetInvocationException>(
				() => type.InvokeMember("Connect", BindingFlags.InvokeMethod | flags, null, connector, new object[] { connectionString }));

			Assert.IsType<InvalidOperationException>(error.InnerException);
			// StartsWith compares exactly, spaces included, and the view name in the message comes
			// from the view key of the connection string.
			Assert.StartsWith("Error connecting to datasource. DWebService =  http://localhost:9/DWebService.asmx View = Budget;", error.InnerException.Message);
		}
	}
}
