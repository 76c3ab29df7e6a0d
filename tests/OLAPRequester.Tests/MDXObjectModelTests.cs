/*
 * Tests the MDX object model and the cellset schema. Sets are built from members and combined by
 * cross join, union and except; name-indexed collections must keep their name index right after an
 * indexer set or RemoveAt; tuple equivalence depends on member order. Level and Member build
 * minimal object graphs: a dimension, a hierarchy with the same unique name, one level, and
 * members named from the hierarchy. Read loads cellset XML while validating it against the schema
 * stored in the requester assembly's resources, so a schema error surfaces as an exception from
 * the load.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Resources;
using System.Xml;
using System.Xml.Schema;
using Ixritra.PM.Database;
using Xunit;

namespace OLAPRequester.Tests
{
	public class MDXObjectModelTests
	{
		/// <summary>
		/// The unique name is the hierarchy's unique name plus the bracketed name: "[Year]" and
		/// "2024" give "[Year].[2024]". ParentLevel links the member back to its level and
		/// hierarchy.
		/// </summary>
		private static MDXMember Member(MDXLevel level, string name)
		{
			MDXMember member = new MDXMember();
			member.Name = name;
			member.UniqueName = level.ParentHierarchy.UniqueName + ".[" + name + "]";
			member.ParentLevel = level;
			return member;
		}

		/// <summary>
		/// Each call builds a new dimension and hierarchy, so two calls with the same name give
		/// distinct objects with equal unique names.
		/// </summary>
		private static MDXLevel Level(string dimension)
		{
			MDXDimension dim = new MDXDimension();
			dim.UniqueName = "[" + dimension + "]";
			MDXHierarchy hierarchy = new MDXHierarchy();
			hierarchy.UniqueName = dim.UniqueName;
			hierarchy.ParentDimension = dim;
			MDXLevel level = new MDXLevel();
			level.UniqueName = dim.UniqueName + ".[Level 01]";
			level.ParentHierarchy = hierarchy;
			return level;
		}

		[Fact]
		public void SetsOfTuplesAndMembersCombine()
		{
			MDXLevel years = Level("Year");
			MDXLevel accounts = Level("Account");
			MDXMember y2024 = Member(years, "2024");
			MDXMember y2025 = Member(years, "2025");
			MDXMember sales = Member(accounts, "Sales");

			MDXSet yearSet = new MDXSet(new List<MDXMember> { y2024, y2025 });
			MDXSet accountSet = new MDXSet(new List<MDXMember> { sales });
			// Each year is paired with each account: 2 × 1 = 2 tuples over 2 hierarchies.
			MDXSet grid = MDXSet.CrossJoin(yearSet, accountSet);

			Assert.Equal(2, grid.Hierarchies.Count);
			Assert.Equal(2, grid.Tuples.Count);
			// Tuple 1 holds the second year, with members in the order of the input sets.
			Assert.Equal("([Year].[2025], [Account].[Sales])", grid.Tuples[1].ToString());
			// "[account]" matches "[Account]", so the dimension check ignores case.
			Assert.True(grid.ContainsDimension("[account]"));

			// With false as the last argument, 2025 is not added a second time, so {2024, 2025}
			// stays at 2 tuples.
			MDXSet union = yearSet.Union(new MDXSet(new List<MDXMember> { y2025 }), false);
			Assert.Equal(2, union.Tuples.Count);
			// Removing 2024 leaves one tuple whose member is the same 2025 object.
			MDXSet rest = yearSet.Except(new MDXSet(new List<MDXMember> { y2024 }), false);
			Assert.Single(rest.Tuples);
			Assert.Same(y2025, rest.Tuples[0].Members[0]);

			// Cross joining a set with itself would repeat the Year hierarchy, which is refused.
			Assert.Throws<ArgumentException>(() => MDXSet.CrossJoin(yearSet, yearSet));
		}

		/// <summary>
		/// The template holds one axis with one member and an empty slicer axis; string.Format puts
		/// the cell data at {0}, and no other braces appear in it.
		/// </summary>
		private const string Cellset =
			"<root xmlns=\"urn:schemas-microsoft-com:xml-analysis:mddataset\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">" +
			"<OlapInfo><AxesInfo><AxisInfo name=\"Axis0\"><HierarchyInfo name=\"[Year]\"><UName name=\"[Year].[MEMBER_UNIQUE_NAME]\"/></HierarchyInfo></AxisInfo>" +
			"<AxisInfo name=\"SlicerAxis\"/></AxesInfo><CellInfo><Value name=\"VALUE\"/></CellInfo></OlapInfo>" +
			"<Axes><Axis name=\"Axis0\"><Tuples><Tuple><Member Hierarchy=\"[Year]\"><UName>[Year].[2024]</UName><Caption>2024</Caption></Member></Tuple></Tuples></Axis>" +
			"<Axis name=\"SlicerAxis\"><Tuples/></Axis></Axes>" +
			"{0}</root>";

		/// <summary>
		/// Returns the text of each Cell's Value in document order, or an empty list when there is
		/// none.
		/// </summary>
		private static List<string> Read(string cellset)
		{
			// The schema is read from the assembly's resources as the evaluator reads it.
			ResourceManager resources = new ResourceManager("OLAPRequester.Resources", typeof(IOLAPRequester).Assembly);
			string schema = resources.GetString("cellsetXmlSchema");
			XmlReaderSettings settings = new XmlReaderSettings();
			settings.ValidationType = ValidationType.Schema;
			settings.Schemas.Add(XmlSchema.Read(new StringReader(schema), null));
			XmlDocument document = new XmlDocument();
			using (XmlReader reader = XmlReader.Create(new StringReader(cellset), settings))
			{
				document.Load(reader);
			}
			XmlNamespaceManager ns = new XmlNamespaceManager(document.NameTable);
			// The elements are in a default namespace, so the XPath needs a prefix bound to it or
			// it matches nothing.
			ns.AddNamespace("md", "urn:schemas-microsoft-com:xml-analysis:mddataset");
			List<string> values = new List<string>();
			foreach (XmlNode value in document.SelectNodes("/md:root/md:CellData/md:Cell/md:Value", ns))
			{
				values.Add(value.InnerText);
			}
			return values;
		}

		[Fact]
		public void CellsetIsReadAgainstItsSchema()
		{
			List<string> values = Read(string.Format(Cellset,
				"<CellData><Cell CellOrdinal=\"0\"><Value xsi:type=\"xsd:double\">1250.5</Value></Cell></CellData>"));
			Assert.Equal(new[] { "1250.5" }, values);

			// A cellset without its cell data is refused.
			Assert.Throws<XmlSchemaValidationException>(() => Read(string.Format(Cellset, string.Empty)));
		}

		[Fact]
		public void NameIndexesFollowSetAndRemoveAt()
		{
			MDXDimensionCollection dims = new MDXDimensionCollection();
			dims.Add(Level("Year").ParentHierarchy.ParentDimension);
			dims.Add(Level("Account").ParentHierarchy.ParentDimension);
			// Setting through the indexer must update the name index: Entity is found at 0 and
			// Year is gone.
			dims[0] = Level("Entity").ParentHierarchy.ParentDimension;
			Assert.Equal(0, dims.IndexOf("[Entity]"));
			Assert.False(dims.Contains("[Year]"));
			// After RemoveAt the removed dimension's name must be gone from the index too.
			dims.RemoveAt(1);
			Assert.False(dims.Contains("[Account]"));

			MDXHierarchyCollection hierarchies = new MDXHierarchyCollection();
			hierarchies.Add(Level("Year").ParentHierarchy);
			hierarchies.Add(Level("Account").ParentHierarchy);
			MDXHierarchy entity = Level("Entity").ParentHierarchy;
			hierarchies[0] = entity;
			// Looking up a hierarchy by name gives null for an absent name rather than throwing.
			Assert.Same(entity, hierarchies["[Entity]"]);
			Assert.Null(hierarchies["[Year]"]);
			hierarchies.RemoveAt(1);
			Assert.Null(hierarchies["[Account]"]);

			MDXLevel years = Level("Year");
			MDXMemberCollection members = new MDXMemberCollection();
			members.Add(Member(years, "2024"));
			members.Add(Member(years, "2025"));
			// The member collection is indexed by unique name, so "[Year].[2026]" is found at 0
			// after the replacement.
			members[0] = Member(years, "2026");
			Assert.Equal(0, members.IndexOf("[Year].[2026]"));
			Assert.False(members.Contains("[Year].[2024]"));
			members.RemoveAt(1);
			Assert.False(members.Contains("[Year].[2025]"));
		}

		[Fact]
		public void TuplesInOtherOrderAreNotEquivalent()
		{
			MDXMember y2024 = Member(Level("Year"), "2024");
			MDXMember sales = Member(Level("Account"), "Sales");
			MDXTuple first = new MDXTuple();
			first.Members.AddRange(new[] { y2024, sales });
			MDXTuple second = new MDXTuple();
			second.Members.AddRange(new[] { sales, y2024 });

			// The members are the same but their order differs, so the comparison is by position.
			Assert.False(MDXTuple.TuplesAreEquivalent(first, second));
		}
	}
}
