/*
 * Checks two things. First, the view executor turns a view over a served cube into MDX, and
 * executing that view sends the same MDX to the database. Second, swapping a row list with a
 * slicer moves each selection along with its server list. The first test fills a dictionary of
 * schema rowsets keyed by request type. The XmlaEndpoint answers each request from that
 * dictionary, so the database can connect and read the cube's dimensions, hierarchies and levels
 * before the executor runs. SalesView and List build the view from serialized ServerList XML,
 * Rowset writes the schema rowsets, and SwapDefinition builds a fresh definition for each swap
 * direction because a swap changes the objects it is given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DatabaseDriversTests;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseObjectModel;
using EltaNor.DatabaseObjectModel.Olap;
using EltaNor.ViewExecutor;
using EltaNor.ViewExecutor.ViewObjectModel;
using QuaneRa.Executor.ListObjectModel;
using Xunit;

namespace ViewExecutorTests
{
	public class ViewExecutorTests
	{
		/// <summary>
		/// Builds a list over the Sales cube whose selection is the children of the one member
		/// given. The three names are concatenated into the XML as they are, so they must not
		/// contain characters that are special in XML.
		/// </summary>
		private static DrilledList List(string dimension, string hierarchy, string member)
		{
			DrilledList list = new DrilledList();
			// The cast throws InvalidCastException if Deserialize returns a ListModel of another
			// kind.
			list.ServerList = (ServerListModel)ListModel.Deserialize(
				"<ServerList Version=\"6\"><Alias>Sales</Alias><CubeUName>Sales</CubeUName>" +
				"<DimensionUName>" + dimension + "</DimensionUName><HierarchyUName>" + hierarchy + "</HierarchyUName>" +
				"<SimpleSet><StructureSelection><Children><MemberUName>" + member + "</MemberUName></Children></StructureSelection></SimpleSet>" +
				"</ServerList>");
			return list;
		}

		/// <summary>
		/// Each call returns a new view: Product categories on rows and the Sales Amount measure on
		/// columns. The alias and cube name must match the cube row served in the first test, and
		/// the member names must match the served hierarchy rows.
		/// </summary>
		private static View SalesView()
		{
			View view = new View();
			view.ViewDefinition.Alias = "Sales";
			view.ViewDefinition.CubeUName = "Sales";
			Axis rows = new Axis { AxisType = AxisType.Rows };
			rows.DrilledLists.Add(List("[Product]", "[Product].[Category]", "[Product].[Category].[All]"));
			Axis columns = new Axis { AxisType = AxisType.Columns };
			columns.DrilledLists.Add(List("[Measures]", "[Measures]", "[Measures].[Sales Amount]"));
			view.ViewDefinition.Axes.Add(rows);
			view.ViewDefinition.Axes.Add(columns);
			return view;
		}

		// A schema rowset: the first array names the columns, each further one gives a row.
		private static string Rowset(string[] columns, params string[][] rows)
		{
			// Every column is declared as an xsd:string element of the row type, then each row
			// array becomes one row element. A row array needs at least as many entries as there
			// are columns, or row[i] throws; extra entries are ignored. For example, columns
			// CUBE_NAME and CUBE_TYPE with the row Sales, CUBE give
			// <row><CUBE_NAME>Sales</CUBE_NAME><CUBE_TYPE>CUBE</CUBE_TYPE></row>.
			string xml = "<root xmlns=\"urn:schemas-microsoft-com:xml-analysis:rowset\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"><xsd:schema><xsd:complexType name=\"row\"><xsd:sequence>"
				+ string.Concat(columns.Select(c => "<xsd:element name=\"" + c + "\" type=\"xsd:string\"/>")) + "</xsd:sequence></xsd:complexType></xsd:schema>";
			foreach (string[] row in rows)
				xml += "<row>" + string.Concat(columns.Select((c, i) => "<" + c + ">" + row[i] + "</" + c + ">")) + "</row>";
			return xml + "</root>";
		}

		[Fact]
		public void ViewBecomesMdxOverTheCubeAndRunsOnTheDatabase()
		{
			// The dictionary is filled only after the endpoint exists, because the data-source row
			// must carry endpoint.Url. The endpoint therefore has to look entries up when each
			// request arrives, and every entry must be in place before Connect.
			Dictionary<string, string> rowsets = new Dictionary<string, string>();
			using (XmlaEndpoint endpoint = new XmlaEndpoint(rowsets))
			using (ClientRoot root = new ClientRoot())
			using (DatabaseFactory factory = new DatabaseFactory(root, null))
			{
				// This rowset is written by hand without a schema. Its URL points back at the
				// endpoint itself.
				rowsets["DISCOVER_DATASOURCES"] = "<root xmlns=\"urn:schemas-microsoft-com:xml-analysis:rowset\"><row><DataSourceName>Local</DataSourceName>"
					+ "<URL>" + endpoint.Url + "</URL><DataSourceInfo>Provider=Test</DataSourceInfo><ProviderName>Test</ProviderName></row></root>";
				rowsets["DBSCHEMA_CATALOGS"] = Rowset(new[] { "CATALOG_NAME" }, new[] { "Adventure Works" });
				rowsets["MDSCHEMA_CUBES"] = Rowset(new[] { "CUBE_NAME", "CUBE_TYPE" }, new[] { "Sales", "CUBE" });
				rowsets["MDSCHEMA_DIMENSIONS"] = Rowset(new[] { "CUBE_NAME", "DIMENSION_UNIQUE_NAME", "DIMENSION_CAPTION", "DIMENSION_TYPE", "DEFAULT_HIERARCHY" },
					new[] { "Sales", "[Product]", "Product", "3", "[Product].[Category]" }, new[] { "Sales", "[Measures]", "Measures", "2", "[Measures]" });
				// The Measures hierarchy is served with an empty ALL_MEMBER, while
				// Product.Category has an All member that the row list then drills into.
				rowsets["MDSCHEMA_HIERARCHIES"] = Rowset(new[] { "CUBE_NAME", "DIMENSION_UNIQUE_NAME", "HIERARCHY_UNIQUE_NAME", "HIERARCHY_CAPTION", "ALL_MEMBER" },
					new[] { "Sales", "[Product]", "[Product].[Category]", "Category", "[Product].[Category].[All]" }, new[] { "Sales", "[Measures]", "[Measures]", "Measures", "" });
				// Product.Category gets two levels, (All) at number 0 and Category at number 1;
				// Measures gets a single level.
				rowsets["MDSCHEMA_LEVELS"] = Rowset(new[] { "CUBE_NAME", "DIMENSION_UNIQUE_NAME", "HIERARCHY_UNIQUE_NAME", "LEVEL_UNIQUE_NAME", "LEVEL_CAPTION", "LEVEL_NUMBER", "LEVEL_TYPE" },
					new[] { "Sales", "[Product]", "[Product].[Category]", "[Product].[Category].[(All)]", "(All)", "0", "1" },
					new[] { "Sales", "[Product]", "[Product].[Category]", "[Product].[Category].[Category]", "Category", "1", "0" },
					new[] { "Sales", "[Measures]", "[Measures]", "[Measures].[MeasuresLevel]", "MeasuresLevel", "0", "0" });
				rowsets["DISCOVER_PROPERTIES"] = "<root xmlns=\"urn:schemas-microsoft-com:xml-analysis:rowset\"><row><PropertyName>ProviderVersion</PropertyName><Value>10.0</Value></row></root>";
				IOlapDatabase db = factory.CreateOlapDatabase(ProviderType.XmlA, ProviderDriver.Xmla, Guid.NewGuid(), "Sales", "Adventure Works");
				// The endpoint URL is given twice, once in the raw string and once through the
				// DataSource property, so both forms point at the endpoint.
				db.ConnectionString = new ConnectionString("Provider=XMLA;Data Source=" + endpoint.Url + ";Initial Catalog=Adventure Works")
				{
					DataSource = endpoint.Url, InitialCatalog = "Adventure Works", ProviderType = ProviderType.XmlA,
					AuthenticationMode = ConnectionString.Authentication.Windows
				};
				// If Connect fails, the assertion message joins the texts on the root's message
				// stack, which shows why.
				Assert.True(db.Connect(), string.Join("; ", root.MessageStack.Select(m => m.Text)));

				// The client takes an executor for its root, turns the view into MDX over the cube's
				// metadata and has the database run it.
				IViewExecutor executor = ViewExecutorFactory.CreateViewExecutor(root);
				string mdx = executor.Transform(SalesView(), db, false, false);
				// These three assertions compare exact text, including the runs of spaces, so any
				// change to the generator's spacing or set naming breaks them.
				Assert.StartsWith("WITH   Set [__Product.Category_selection] as   '{ {[Product].[Category].[All].Children} }'", mdx);
				Assert.Contains("SET [____Columns] as' {[__Measures]} '   SET [____Rows] as' {[__Product.Category]} '", mdx);
				Assert.EndsWith(" SELECT [____Columns]  DIMENSION PROPERTIES PARENT_UNIQUE_NAME on columns, [____Rows]  DIMENSION PROPERTIES PARENT_UNIQUE_NAME on rows FROM  [Sales] CELL PROPERTIES value ", mdx);

				// Only a non-null result is checked here; the cells returned are not.
				Assert.NotNull(executor.Execute(SalesView(), db, false, false, false));
				// The endpoint's last request must be an Execute whose Statement text is exactly
				// the MDX that Transform produced. Namespaces supplies the x prefix the XPath
				// uses.
				System.Xml.XmlDocument sent = endpoint.Requests.Last();
				Assert.Equal(mdx, sent.SelectSingleNode("//x:Execute/x:Command/x:Statement", XmlaEndpoint.Namespaces(sent)).InnerText);
			}
		}

		[Fact]
		public void SwappingAListWithASlicerKeepsEachSelectionWithItsList()
		{
			DrilledList row;
			Slicer slicer;
			// Swapping from the row list takes the Date list and its 2004 selection onto the row,
			// and Bikes moves to the slicer.
			SwapDefinition(out row, out slicer).TranslateList(row.ServerList, slicer.ServerList, InsertMode.Swap, false);
			Assert.Equal("[Date].[Year]", row.ServerList.UName);
			Assert.Equal(new object[] { "[Date].[Year].[2004]" }, row.SelectedMembers.ToArray());
			Assert.Equal(new object[] { "[Product].[Category].[Bikes]" }, slicer.SelectedMembers.ToArray());

			// The reverse direction starts from a fresh definition, because the first swap already
			// changed row and slicer.
			SwapDefinition(out row, out slicer).TranslateList(slicer.ServerList, row.ServerList, InsertMode.Swap, false);
			Assert.Equal("[Product].[Category]", slicer.ServerList.UName);
			Assert.Equal(new object[] { "[Product].[Category].[Bikes]" }, slicer.SelectedMembers.ToArray());
			Assert.Equal(new object[] { "[Date].[Year].[2004]" }, row.SelectedMembers.ToArray());
		}

		/// <summary>
		/// Builds one rows axis holding a Product.Category list with Bikes selected, plus a
		/// Date.Year slicer with 2004 selected. The out parameters hand the same objects to the
		/// test so it can read them after the swap has changed them.
		/// </summary>
		private static ViewDefinition SwapDefinition(out DrilledList row, out Slicer slicer)
		{
			ViewDefinition definition = new ViewDefinition();
			row = new DrilledList { ServerList = new ServerListModel { UName = "[Product].[Category]" } };
			row.SelectedMembers.Add("[Product].[Category].[Bikes]");
			slicer = new Slicer { ServerList = new ServerListModel { UName = "[Date].[Year]" } };
			slicer.SelectedMembers.Add("[Date].[Year].[2004]");
			Axis rows = new Axis { AxisType = AxisType.Rows };
			rows.DrilledLists.Add(row);
			definition.Axes.Add(rows);
			definition.Slicers.Add(slicer);
			return definition;
		}
	}
}
