/*
 * Checks that DatabaseFactory loads each driver assembly by name and creates its database object.
 * It also checks that a planning database whose web service is unreachable fails to connect and
 * leaves a message on the root's stack. Each test opens a ClientRoot and a factory in using
 * blocks, so both are disposed afterwards.
 */
using System;
using System.Collections.Specialized;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseInterfaces.Relational;
using EltaNor.DatabaseObjectModel;
using EltaNor.DatabaseObjectModel.Olap;
using Xunit;

namespace DatabaseDriversTests
{
	// One ZalneZa application context (and its log client) at a time.
	[Collection("ClientRoot")]
	public class DriverLoadTests
	{
		// The host's part: the relational driver works through the bridge the client gives it.
		private sealed class HostBridge : IDatabaseDriverBridge, IRelationalConnectionBridge
		{
			/// <summary>
			/// Every connection gets this same bridge, whose calls all report success and list no
			/// tables or views, so no real server is needed.
			/// </summary>
			public IDatabaseConnectionBridge BridgeConnection(IDatabaseConnection connection) { return this; }
			public bool Connect(string connectionString) { return true; }
			public bool Disconnect() { return true; }
			public StringCollection GetTables() { return new StringCollection(); }
			public StringCollection GetViews() { return new StringCollection(); }
			public bool Close() { return true; }
		}

		[Fact]
		public void FactoryLoadsEachDriverByNameAndCreatesItsDatabase()
		{
			using (ClientRoot root = new ClientRoot())
			using (DatabaseFactory factory = new DatabaseFactory(root, new HostBridge()))
			{
				// Each call names a different driver; a null from any one of them fails the test.
				Assert.NotNull(factory.CreateRelationalDatabase(ProviderDriver.Oracle, Guid.NewGuid(), "Ledger"));
				Assert.NotNull(factory.CreateBISDatabase(Guid.NewGuid(), "Reports"));
				Assert.NotNull(factory.CreateAleaDatabase(ProviderDriver.Alea, Guid.NewGuid(), "Budget", "Planning"));
				Assert.NotNull(factory.CreateDataLinkDatabase(Guid.NewGuid(), "Orders"));
				Assert.NotNull(factory.CreateOlapDatabase(ProviderType.XmlA, ProviderDriver.Xmla, Guid.NewGuid(), "Sales", "Adventure Works"));
				Assert.NotNull(factory.CreateOlapDatabase(ProviderType.PrismaPlatform, ProviderDriver.Native, Guid.NewGuid(), "Plan", "Planning"));
				// An empty message stack shows that none of the driver loads reported an error.
				Assert.Empty(root.MessageStack);
			}
		}

		[Fact]
		public void MpcDatabaseReachesTheAbsentDecisionServerThroughTheConnectorItLoads()
		{
			using (ClientRoot root = new ClientRoot())
			using (DatabaseFactory factory = new DatabaseFactory(root, null))
			{
				IOlapDatabase db = factory.CreateOlapDatabase(ProviderType.PrismaPlatform, ProviderDriver.Native, Guid.NewGuid(), "Plan", "Planning");
				// No Decision server listens on this machine's port 9.
				db.ConnectionString = new ConnectionString("datasource=Planning;uname=planner;pw=secret;dbuname=dw;dbpw=dw;view=Budget;dwebserviceurl=http://localhost:9/DWebService.asmx");

				// When the service does not answer, Connect returns false instead of throwing, and
				// IsConnected stays false.
				Assert.False(db.Connect());
				Assert.False(db.IsConnected);
				// The message begins with the service URL and the view, both taken from the
				// connection string.
				Assert.Contains(root.MessageStack, m => m.Text.StartsWith("Error connecting to datasource. DWebService =  http://localhost:9/DWebService.asmx View = Budget;"));
			}
		}
	}
}
