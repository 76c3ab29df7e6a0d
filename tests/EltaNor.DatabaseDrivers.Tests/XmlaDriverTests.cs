/*
 * Checks the XMLA driver's requests against a local XmlaEndpoint, which answers from a dictionary
 * of canned replies keyed by request type or statement and records every request it receives.
 * Connect fills in the discover rowsets for one catalog with one cube, creates the database
 * through the factory and connects it. The first test then compares the recorded SOAP requests
 * with their expected order, properties and session ids. The second checks that an error carried
 * in an answer reaches the root's message stack.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseInterfaces.ODBO;
using EltaNor.DatabaseObjectModel;
using EltaNor.DatabaseObjectModel.Olap;
using Xunit;

namespace DatabaseDriversTests
{
	/// <summary>
	/// The class shares the ClientRoot collection, so xUnit never runs it alongside the driver load
	/// tests.
	/// </summary>
	[Collection("ClientRoot")]
	public class XmlaDriverTests
	{
		/// <summary>
		/// Builds a one-row XMLA rowset whose inline schema declares a single string column; for
		/// example, Rowset("CUBE_NAME", "Sales") gives one row whose CUBE_NAME is Sales. The value
		/// is not escaped, so it must be valid XML text.
		/// </summary>
		private static string Rowset(string column, string value)
		{
			return "<root xmlns=\"urn:schemas-microsoft-com:xml-analysis:rowset\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">"
				+ "<xsd:schema><xsd:complexType name=\"row\"><xsd:sequence><xsd:element name=\"" + column + "\" type=\"xsd:string\"/></xsd:sequence></xsd:complexType></xsd:schema>"
				+ "<row><" + column + ">" + value + "</" + column + "></row></root>";
		}

		/// <summary>
		/// Returns the inner text of the first node the XPath matches, or null when nothing
		/// matches; the prefixes are resolved through the endpoint's namespace table.
		/// </summary>
		private static string Text(XmlDocument request, string path)
		{
			XmlNode node = request.SelectSingleNode(path, XmlaEndpoint.Namespaces(request));
			return node == null ? null : node.InnerText;
		}

		// The rowsets a data source with the catalog Adventure Works and the cube Sales answers,
		// and the database connected to it through the factory.
		private static IOlapDatabase Connect(XmlaEndpoint endpoint, Dictionary<string, string> rowsets, ClientRoot root, DatabaseFactory factory)
		{
			// The data source's URL is the endpoint's own, and its DataSourceInfo comes back in
			// the properties of the cube probe, as the first test checks.
			rowsets["DISCOVER_DATASOURCES"] = "<root xmlns=\"urn:schemas-microsoft-com:xml-analysis:rowset\"><row><DataSourceName>Local</DataSourceName>"
				+ "<URL>" + endpoint.Url + "</URL><DataSourceInfo>Provider=Test</DataSourceInfo><ProviderName>Test</ProviderName></row></root>";
			rowsets["DBSCHEMA_CATALOGS"] = Rowset("CATALOG_NAME", "Adventure Works");
			rowsets["MDSCHEMA_CUBES"] = Rowset("CUBE_NAME", "Sales");
			rowsets["DISCOVER_PROPERTIES"] = "<root xmlns=\"urn:schemas-microsoft-com:xml-analysis:rowset\"><row><PropertyName>ProviderVersion</PropertyName><Value>10.0</Value></row></root>";

			// The database made by the factory has no connection until the connection string below
			// is set.
			IOlapDatabase db = factory.CreateOlapDatabase(ProviderType.XmlA, ProviderDriver.Xmla, Guid.NewGuid(), "Sales", "Adventure Works");
			db.ConnectionString = new ConnectionString("Provider=XMLA;Data Source=" + endpoint.Url + ";Initial Catalog=Adventure Works")
			{
				DataSource = endpoint.Url,
				InitialCatalog = "Adventure Works",
				ProviderType = ProviderType.XmlA,
				// Mono's CredentialCache takes no default credentials for Negotiate, which the
				// driver adds for a user and password.
				AuthenticationMode = ConnectionString.Authentication.Windows
			};

			// On failure, the assertion message joins the root's messages so they show why the
			// connection failed.
			Assert.True(db.Connect(), string.Join("; ", root.MessageStack.Select(m => m.Text)));
			return db;
		}

		[Fact]
		public void XmlaDatabaseSendsItsDiscoverAndExecuteRequestsInItsSession()
		{
			Dictionary<string, string> rowsets = new Dictionary<string, string>();
			List<XmlDocument> requests;
			using (XmlaEndpoint endpoint = new XmlaEndpoint(rowsets))
			using (ClientRoot root = new ClientRoot())
			using (DatabaseFactory factory = new DatabaseFactory(root, null))
			{
				IOlapDatabase db = Connect(endpoint, rowsets, root, factory);
				Assert.True(db.ExecuteQueryNoResult("CREATE SET [Sales].[Top] AS {[Product].[Bikes]}"));
				// The cell is addressed by one member per dimension, and the value written is
				// 12.5.
				Assert.True(((IDBDataAccess)db).WriteSingleCell("Sales", new List<string> { "[Time].[2010]", "[Product].[Bikes]" }, DBValue.FromObject(12.5)));
				db.Disconnect();
				// Requests is read inside the using block, before the endpoint is disposed.
				requests = endpoint.Requests;
			}

			// What the driver wrote, in order: the data sources, their catalogs, the session, the
			// cube probe, the server's properties, the statement, the write-back and the session's end.
			Assert.Equal(8, requests.Count);
			// Execute requests have no RequestType, so their entries are null: the session start,
			// the statement, the write-back and the session end.
			Assert.Equal(new[] { "DISCOVER_DATASOURCES", "DBSCHEMA_CATALOGS", null, "MDSCHEMA_CUBES", "DISCOVER_PROPERTIES", null, null, null },
				requests.Select(r => Text(r, "//x:Discover/x:RequestType")).ToArray());

			// Index 3 is the cube probe, the first discover request sent within the session.
			XmlDocument cubes = requests[3];
			Assert.Equal("Adventure Works", Text(cubes, "//x:Discover/x:Restrictions/x:RestrictionList/x:CATALOG_NAME"));
			Assert.Equal("Provider=Test", Text(cubes, "//x:Discover/x:Properties/x:PropertyList/x:DataSourceInfo"));
			Assert.Equal("Adventure Works", Text(cubes, "//x:Discover/x:Properties/x:PropertyList/x:Catalog"));
			Assert.Equal("Tabular", Text(cubes, "//x:Discover/x:Properties/x:PropertyList/x:Format"));
			// The cube probe carries the session id S1, and the statement and the session end
			// below carry the same id.
			Assert.Equal("S1", cubes.SelectSingleNode("/s:Envelope/s:Header/x:Session/@SessionId", XmlaEndpoint.Namespaces(cubes)).Value);

			XmlDocument statement = requests[5];
			Assert.Equal("CREATE SET [Sales].[Top] AS {[Product].[Bikes]}", Text(statement, "//x:Execute/x:Command/x:Statement"));
			Assert.Equal("Multidimensional", Text(statement, "//x:Execute/x:Properties/x:PropertyList/x:Format"));
			Assert.Equal("S1", statement.SelectSingleNode("/s:Envelope/s:Header/x:Session/@SessionId", XmlaEndpoint.Namespaces(statement)).Value);

			// WriteCells is matched without a prefix, so it is looked for in no namespace, and its
			// Cube attribute must be Sales.
			XmlNode writeCells = requests[6].SelectSingleNode("//x:Execute/x:Command/WriteCells[@Cube='Sales']", XmlaEndpoint.Namespaces(requests[6]));
			Assert.NotNull(writeCells);
			// The cell's children, in order, are the two members and the value, and the value is
			// written with a point.
			Assert.Equal("[Time].[2010]|[Product].[Bikes]|12.5", string.Join("|", writeCells.SelectNodes("Cell/*").Cast<XmlNode>().Select(n => n.InnerText)));

			Assert.Equal("S1", requests[7].SelectSingleNode("/s:Envelope/s:Header/x:EndSession/@SessionId", XmlaEndpoint.Namespaces(requests[7])).Value);
		}

		[Fact]
		public void ErrorTheXmlaResultCarriesFailsTheStatementWithItsDescription()
		{
			Dictionary<string, string> rowsets = new Dictionary<string, string>();
			// Keyed by the statement text, this answer carries an XMLA exception message in place
			// of a result.
			rowsets["DROP SET [Sales].[Top]"] = "<root xmlns=\"urn:schemas-microsoft-com:xml-analysis:empty\"><Messages xmlns=\"urn:schemas-microsoft-com:xml-analysis:exception\">"
				+ "<Error ErrorCode=\"3238658057\" Description=\"The set [Top] was not found.\"/></Messages></root>";
			using (XmlaEndpoint endpoint = new XmlaEndpoint(rowsets))
			using (ClientRoot root = new ClientRoot())
			using (DatabaseFactory factory = new DatabaseFactory(root, null))
			{
				IOlapDatabase db = Connect(endpoint, rowsets, root, factory);
				// The error in the answer makes the call return false, and the error's Description
				// becomes the message text on the stack.
				Assert.False(db.ExecuteQueryNoResult("DROP SET [Sales].[Top]"));
				Assert.Contains(root.MessageStack, m => m.Text == "The set [Top] was not found.");
			}
		}
	}
}
