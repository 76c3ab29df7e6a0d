using System;
using EltaNor.DatabaseInterfaces;
using QuaneRa.Executor;
using QuaneRa.Executor.ListObjectModel;
using QuaneRa.Executor.ListToMdx;
using Xunit;

namespace QuaneRaExecutorTests
{
	public class ListToMdxTests
	{
		const string ListXml =
			"<ServerList Version=\"6\">" +
			"<Alias>Sales</Alias><CubeUName>Adventure Works</CubeUName>" +
			"<DimensionUName>[Product]</DimensionUName><HierarchyUName>[Product].[Category]</HierarchyUName>" +
			"<SimpleSet><StructureSelection><Children><MemberUName>[Product].[Category].[All]</MemberUName></Children></StructureSelection></SimpleSet>" +
			"</ServerList>";

		// The statement the factory's server list transformer writes for the definition.
		static string Mdx(string listXml)
		{
			ServerListModel list = (ServerListModel)ListModel.Deserialize(listXml);
			IListTransformer transformer = new ListExecutorFactory(null, null).GetServerListTransformer(null);
			return transformer.GetMDXStatement(list, MdxFormat.Complete, new DatabaseDescriptor(ProviderType.AS, ServerVersion.AS2005));
		}

		// 192's lists and 197's view executor take the transformer from the factory and ask it for
		// the statement; the database is only asked for the cube's measures (none here).
		[Fact]
		public void ServerListDefinitionBecomesMdx()
		{
			string mdx = Mdx(ListXml);
			Assert.StartsWith("With   Set [__Product.Category_selection] as   '{ {[Product].[Category].[All].Children} }'", mdx);
			Assert.Contains("{ Distinct([__Product.Category_selection]) }", mdx);
			Assert.Contains("{Hierarchize([__Product.Category_main])}", mdx);
			Assert.EndsWith("Select   [__Product.Category] Dimension Properties PARENT_UNIQUE_NAME, CHILDREN_CARDINALITY, PARENT_LEVEL, MEMBER_TYPE on columns,   {} on rows From [Adventure Works]", mdx);
		}

		// A cube named with its brackets goes into the From clause as it is, not bracketed again.
		[Fact]
		public void BracketedCubeNameIsNotBracketedAgain()
		{
			Assert.EndsWith("{} on rows From [Adventure Works]", Mdx(ListXml.Replace("<CubeUName>Adventure Works</CubeUName>", "<CubeUName>[Adventure Works]</CubeUName>")));
		}

		// A definition that is empty, cut off or of no list kind is refused as the list model's
		// deserializer refuses it.
		[Fact]
		public void EmptyBrokenOrUnknownDefinitionsAreRefused()
		{
			Assert.Throws<System.Xml.XmlException>(() => ListModel.Deserialize(""));
			InvalidOperationException broken = Assert.Throws<InvalidOperationException>(
				() => ListModel.Deserialize("<ServerList Version=\"6\"><Alias>Sales</Alias><CubeUName>"));
			Assert.Equal("Server list deserialization failed.", broken.Message);
			Assert.Null(ListModel.Deserialize("<PickList><Alias>Sales</Alias></PickList>"));
		}
	}
}
