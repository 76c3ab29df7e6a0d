/*
 * Defines the XML shape of a client list. ClientListModel is the root element and owns optional
 * nested holders for filters, sorting, member properties, data space, manual members, named levels
 * and data hierarchies; each holder is a plain get/set class that XmlSerializer maps to child
 * elements. Serialize writes the whole object graph to a string, and Deserialize rebuilds it from
 * an XmlTextReader; both wrap serializer failures in InvalidOperationException. Construction sets
 * Version to "2" and installs a SortingData whose Type is "4". XmlSerializer builds objects
 * through the parameterless constructor, so those defaults survive deserialization whenever the
 * XML lacks the matching element. InvertedHierarchy is derived from Sorting.Type rather than
 * stored.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;


namespace QuaneRa.Executor.ListObjectModel
{
	/// <remarks/>
	[XmlRoot("ClientList")]
	public class ClientListModel : ListModel
	{
		/// <summary>
		/// Reference-typed fields left null are skipped by XmlSerializer, so an unset alias, cube,
		/// dimension or hierarchy produces no element at all.
		/// </summary>
		private TypedString alias = null;
		private TypedString cube = null;
		private TypedString dimension = null;
		private TypedString hierarchy = null;
		/// <summary>
		/// Value-typed fields such as this flag and listType are always written, because the
		/// serializer has no null state to skip for them.
		/// </summary>
		private bool manualList = false;
		private ListObjType listType = ListObjType.Elements;
		private TypedBool hideDuplicateMembers = null;
		private TypedBool hideChildInvisibleParent = null;
		private MemberPropertiesData properties = null;
		/// <summary>
		/// The collections start null, so their wrapper elements are absent until a caller assigns
		/// a list; an assigned empty list is written as an empty wrapper element.
		/// </summary>
		private List<TypedString> namedLevels = null;
		private List<ManualMemberData> manualMembers = null;
		private FiltersData filters = null;
		private List<DataHierarchyData> dataHierarchies = null;
		private SortingData sorting = null;
		private DataSpaceData dataSpace = null;

		/// <remarks/>
		public ClientListModel()
		{
			this.Version = "2";
			this.listType = ListObjType.Elements;
			// InvertedHierarchy dereferences Sorting.Type without a null check, so a fresh model
			// must carry both. With Type "4", which is neither "3" nor "5", a new model reports
			// InvertedHierarchy as false.
			this.sorting = new SortingData();
			this.sorting.Type = new TypedString("4");
		}

		/// <remarks/>
		[ListProperty(ListPropertyValueType.Alias)]
		public TypedString Alias
		{
			get{ return alias; }
			set{ alias = value; }
		}

		/// <remarks/>
		[ListProperty(ListPropertyValueType.Cube)]
		public TypedString CubeUName
		{
			get{ return cube; }
			set{ cube = value; }
		}

		/// <remarks/>
		[ListProperty(ListPropertyValueType.Dimension)]
		public TypedString DimensionUName
		{
			get{ return dimension; }
			set{ dimension = value; }
		}

		/// <remarks/>
		[ListProperty(ListPropertyValueType.Hierarchy)]
		public TypedString HierarchyUName
		{
			get{ return hierarchy; }
			set{ hierarchy = value; }
		}

		/// <remarks/>
		public bool IsManualList
		{
			get{ return manualList; }
			set{ manualList = value; }
		}

		/// <remarks/>
		public ListObjType ListObjectType
		{
			get{ return listType; }
			set{ listType = value; }
		}

		/// <remarks/>
		public TypedBool HideDuplicateMembers
		{
			get
			{ 
				// Lazily creates a false TypedBool on first read and stores it, so callers never
				// see null. The serializer also reads through this getter, so a
				// HideDuplicateMembers element holding false is written even when nothing was ever
				// assigned.
				if (hideDuplicateMembers == null)
				{
					hideDuplicateMembers = new TypedBool(false);
				}
				return hideDuplicateMembers;
			}
			set{ hideDuplicateMembers = value; }
		}

		/// <remarks/>
		public TypedBool HideChildrenOfInvisibleParent
		{
			get
			{ 
				// Uses the same lazy false default as HideDuplicateMembers, with the same effect
				// that the element always appears in serialized output.
				if (hideChildInvisibleParent == null)
				{
					hideChildInvisibleParent = new TypedBool(false);
				}
				return hideChildInvisibleParent;
			}
			set{ hideChildInvisibleParent = value; }
		}

		/// <remarks/>
		[XmlIgnore]
		public bool InvertedHierarchy
		{
			get
			{
				// True only when the sort type is a plain value (ValueType.Value) equal to "3" or
				// "5"; for example Type "5" gives true, while "4" or any non-Value type gives
				// false. Sorting and Sorting.Type must be non-null. That holds after construction,
				// unless a caller or a Sorting element without Type replaces them. Being
				// [XmlIgnore] and get-only, this value is never persisted.
				if ((sorting.Type.Type == ValueType.Value) &&
					((sorting.Type.Value == "3") || (sorting.Type.Value == "5")))
					return true;
				return false;
			}
		}

		/// <remarks/>
		public MemberPropertiesData MemberProperties
		{
			get{ return properties; }
			set{ properties = value; }
		}

		/// <remarks/>
		[XmlArray]
		[XmlArrayItem("Level")]
		public List<TypedString> NamedLevels
		{
			// Serialized as a NamedLevels element wrapping one Level element per entry, so two
			// levels give a NamedLevels element with two Level children.
			get{ return namedLevels; }
			set{ namedLevels = value; }
		}

		/// <remarks/>
		[XmlArray]
		[XmlArrayItem("Member")]
		public List<ManualMemberData> ManualMembers
		{
			// Each ManualMemberData entry is written as a Member element inside a ManualMembers
			// wrapper.
			get{ return manualMembers; }
			set{ manualMembers = value; }
		}
		
		/// <remarks/>
		public FiltersData Filters
		{
			get{ return filters; }
			set{ filters = value; }
		}

		/// <remarks/>
		[XmlArray]
		[XmlArrayItem("Hierarchy")]
		public List<DataHierarchyData> DataHierarchies
		{
			// Entries appear as Hierarchy elements inside a DataHierarchies wrapper.
			get{ return dataHierarchies; }
			set{ dataHierarchies = value; }
		}
		
		/// <remarks/>
		public SortingData Sorting
		{
			// Assigning null, or a SortingData whose Type is null, makes InvertedHierarchy throw
			// when it is read.
			get{ return sorting; }
			set{ sorting = value; }
		}

		/// <remarks/>
		public DataSpaceData DataSpace
		{
			get{ return dataSpace; }
			set{ dataSpace = value; }
		}

		/// <remarks/>
		public override string Serialize()
		{
			// A StringWriter collects the XML, so the resulting string declares the StringWriter's
			// utf-16 encoding.
			TextWriter writer = new StringWriter();
			try
			{
				// A new XmlSerializer is built for ClientListModel on each call. Any failure while
				// writing, including the serializer's own InvalidOperationException, is rethrown
				// as an InvalidOperationException with a fixed message and the original as inner
				// exception.
				XmlSerializer serializer = new XmlSerializer(typeof(ClientListModel));
				serializer.Serialize(writer, this);
			}
			catch (Exception ex)
			{
				throw new InvalidOperationException("Client list serialization failed.", ex);
			}//catch ex
			return writer.ToString();
		}

		/// <remarks/>
		internal static ClientListModel Deserialize(XmlTextReader reader)
		{
			// Stays null only if the serializer returns an object that is not a ClientListModel; a
			// malformed document or an unexpected root element instead raises an exception that is
			// rewrapped below.
			ClientListModel model = null;
			try
			{
				XmlSerializer serializer = new XmlSerializer(typeof(ClientListModel));
				model = serializer.Deserialize(reader) as ClientListModel;
			}
			catch (Exception ex)
			{
				throw new InvalidOperationException("Client list deserialization failed.", ex);
			}//catch ex
			return model;
		}//Deserialize
	}


	/// <remarks/>
	public class DataFilterData
	{
		/// <summary>
		/// Plain holder serialized as DimensionNumber, DimensionUName and MemberUName elements.
		/// FiltersData uses it for both its data filters and its value-sort filters.
		/// </summary>
		private int number;
		private TypedString dimension;
		private TypedString member;

		/// <remarks/>
		public int DimensionNumber
		{
			get{ return number; }
			set{ number = value; }
		}

		/// <remarks/>
		[ListProperty(ListPropertyValueType.DataFilterDimension)]
		public TypedString DimensionUName
		{
			get{ return dimension; }
			set{ dimension = value; }
		}

		/// <remarks/>
		[ListProperty(ListPropertyValueType.DataFilterMember)]
		public TypedString MemberUName
		{
			get{ return member; }
			set{ member = value; }
		}
	}//DataFilterData


	/// <remarks/>
	public class DataHierarchyData
	{
		/// <summary>
		/// Number, caption and unique name of one data hierarchy, listed under
		/// ClientListModel.DataHierarchies.
		/// </summary>
		private int number;
		private TypedString caption;
		private TypedString uname;

		/// <remarks/>
		public int Number
		{
			get{ return number; }
			set{ number = value; }
		}

		/// <remarks/>
		public TypedString Caption
		{
			get{ return caption; }
			set{ caption = value; }
		}

		/// <remarks/>
		public TypedString UniqueName
		{
			get{ return uname; }
			set{ uname = value; }
		}
	}//DataHierarchyData


	/// <remarks/>
	public class DataSpaceData
	{
		/// <summary>
		/// Fields without an access modifier are private by default, so these behave like the
		/// explicitly private indexDimension; unset ones are omitted from XML.
		/// </summary>
		TypedString operator1 = null;
		TypedString operator2 = null;
		TypedString compare1 = null;
		TypedString compare2 = null;
		TypedString existingCells = null;
		TypedString rootMembers = null;
		TypedString valueFunction = null;
		TypedString cubeTF = null;
		TypedString cubeDF = null;
		TypedString enabledTF;
		TypedString enabledDF;
		/// <summary>
		/// As an int, DataFilterDimIndex is always written, with 0 when never set.
		/// </summary>
		private int indexDimension;


		/// <remarks/>
		public TypedString Operator1
		{
			get{ return operator1; }
			set{ operator1 = value; }
		}

		/// <remarks/>
		public TypedString Operator2
		{
			get{ return operator2; }
			set{ operator2 = value; }
		}

		/// <remarks/>
		public TypedString CompareWith1
		{
			get{ return compare1; }
			set{ compare1 = value; }
		}

		/// <remarks/>
		public TypedString CompareWith2
		{
			get{ return compare2; }
			set{ compare2 = value; }
		}

		/// <remarks/>
		public TypedString JustExistingCells
		{
			get{ return existingCells; }
			set{ existingCells = value; }
		}

		/// <remarks/>
		public TypedString JustRootMembers
		{
			get{ return rootMembers; }
			set{ rootMembers = value; }
		}

		/// <remarks/>
		public TypedString ValueFunction
		{
			get{ return valueFunction; }
			set{ valueFunction = value; }
		}

		/// <remarks/>
		public TypedString TextFilterCube
		{
			get{ return cubeTF; }
			set{ cubeTF = value; }
		}

		/// <remarks/>
		public TypedString TextFilterEnabled
		{
			get{ return enabledTF; }
			set{ enabledTF = value; }
		}

		/// <remarks/>
		public TypedString DataFilterEnabled
		{
			get{ return enabledDF; }
			set{ enabledDF = value; }
		}
		public int DataFilterDimIndex
		{
			get{ return indexDimension; }
			set{ indexDimension = value; }
		}

		/// <remarks/>
		[ListProperty(ListPropertyValueType.DataFilterCube)]
		public TypedString DataFilterCube
		{
			get{ return cubeDF; }
			set{ cubeDF = value; }
		}
	}//DataSpaceData


	/// <remarks/>
	public class FiltersData
	{
		/// <summary>
		/// Filter sections nested under ClientListModel.Filters; each stays null, and absent from
		/// XML, until assigned.
		/// </summary>
		private StructureFilterData filterS;
		private ORTextFilterData filterT;
		/// <summary>
		/// Both lists hold DataFilterData and differ only in element names: DataFilters with Filter
		/// items versus ValueSortFilters with ValueSortFilter items.
		/// </summary>
		private List<DataFilterData> filterD;
		private List<DataFilterData> filterV;

		/// <remarks/>
		public StructureFilterData StructureFilter
		{
			get{ return filterS; }
			set{ filterS = value; }
		}

		/// <remarks/>
		public ORTextFilterData TextFilters
		{
			get{ return filterT; }
			set{ filterT = value; }
		}

		/// <remarks/>
		[XmlArray]
		[XmlArrayItem("Filter")]
		public List<DataFilterData> DataFilters
		{
			get{ return filterD; }
			set{ filterD = value; }
		}

		/// <remarks/>
		[XmlArray]
		[XmlArrayItem("ValueSortFilter")]
		public List<DataFilterData> ValueSortFilters
		{
			get{ return filterV; }
			set{ filterV = value; }
		}
	}//FiltersData


	/// <remarks/>
	public class ManualMemberData
	{
		private string name;
		/// <summary>
		/// Serialized as an Origins element with one Origin text element per string.
		/// </summary>
		private List<string> origins;

		/// <remarks/>
		public string Name
		{
			get{ return name; }
			set{ name = value;}
		}

		/// <remarks/>
		[XmlArray]
		[XmlArrayItem("Origin")]
		public List<string> Origins
		{
			get{ return origins; }
			set{ origins = value; }
		}
	}//ManualMemberData


	/// <remarks/>
	public class AttributeSourceData
	{
		/// <summary>
		/// One attribute source; MemberPropertiesData holds up to three of these as Attribute1 to
		/// Attribute3.
		/// </summary>
		private TypedString field = null;
		private TypedString enabled = null;
		private TypedString cube = null;

		/// <remarks/>
		public TypedString Field
		{
			get{ return field; }
			set{ field = value; }
		}

		/// <remarks/>
		public TypedString Enabled
		{
			get{ return enabled; }
			set{ enabled = value; }
		}

		/// <remarks/>
		[ListProperty(ListPropertyValueType.Cube)]
		public TypedString Cube
		{
			get{ return cube; }
			set{ cube = value; }
		}
	}//AttributeSourceData


	/// <remarks/>
	public class MemberPropertiesData
	{
		AttributeSourceData attribute1 = null;
		AttributeSourceData attribute2 = null;
		AttributeSourceData attribute3 = null;

		/// <remarks/>
		public AttributeSourceData Attribute1
		{
			get{ return attribute1; }
			set{ attribute1 = value; }
		}

		/// <remarks/>
		public AttributeSourceData Attribute2
		{
			get{ return attribute2; }
			set{ attribute2 = value; }
		}

		/// <remarks/>
		public AttributeSourceData Attribute3
		{
			get{ return attribute3; }
			set{ attribute3 = value; }
		}
	}//MemberPropertiesData


	/// <remarks/>
	public class RollingListData
	{
		/// <summary>
		/// Settings of a rolling subset, nested under StructureFilterData.Subset.
		/// </summary>
		private TypedString enabled;
		private TypedString member;
		private TypedString start;
		private TypedString end;
		private TypedString wrap;
		private TypedString includeParents;
		private TypedString includeChildren;

		/// <remarks/>
		public TypedString Enabled
		{
			get{ return enabled; }
			set{ enabled = value; }
		}

		/// <remarks/>
		[ListProperty(ListPropertyValueType.Member)]
		public TypedString BaseMember
		{
			get{ return member; }
			set{ member = value; }
		}

		/// <remarks/>
		public TypedString RangeStart
		{
			get{ return start; }
			set{ start = value; }
		}

		/// <remarks/>
		public TypedString RangeEnd
		{
			get{ return end; }
			set{ end = value; }
		}

		/// <remarks/>
		public TypedString WrapAround
		{
			get{ return wrap; }
			set{ wrap = value; }
		}

		/// <remarks/>
		public TypedString IncludeParents
		{
			get{ return includeParents; }
			set{ includeParents = value; }
		}

		/// <remarks/>
		public TypedString IncludeChildren
		{
			get{ return includeChildren; }
			set{ includeChildren = value; }
		}
	}//RollingListData


	/// <remarks/>
	public class SortingData
	{
		/// <summary>
		/// type is the field InvertedHierarchy inspects; ClientListModel's constructor presets it
		/// to "4".
		/// </summary>
		private TypedString type;
		private TypedString function;
		private TypedString sortBy;
		private TypedString cubeField;
		private TypedString attribute;
		private TypedString ascending;
		private TypedString rootMembers;
		private TypedString duplicityAlias;
		private TypedString duplicityIndex;
		private TypedString dataFilterType;
		
		/// <remarks/>
		public TypedString Type
		{
			get{ return type; }
			set{ type = value; }
		}

		/// <remarks/>
		public TypedString Function
		{
			get{ return function; }
			set{ function = value; }
		}

		/// <remarks/>
		public TypedString SortBy
		{
			get{ return sortBy; }
			set{ sortBy = value; }
		}

		/// <remarks/>
		public TypedString CubeField
		{
			get{ return cubeField; }
			set{ cubeField = value; }
		}

		/// <remarks/>
		[ListProperty(ListPropertyValueType.MemberProperty)]
		public TypedString MemberProperty
		{
			get{ return attribute; }
			set{ attribute = value; }
		}

		/// <remarks/>
		public TypedString Ascending
		{
			get{ return ascending; }
			set{ ascending = value; }
		}

		/// <remarks/>
		public TypedString JustRootMembers
		{
			get{ return rootMembers; }
			set{ rootMembers = value; }
		}

		/// <remarks/>
		public TypedString AliasDuplicity
		{
			get{ return duplicityAlias; }
			set{ duplicityAlias = value; }
		}

		/// <remarks/>
		public TypedString IndexDuplicity
		{
			get{ return duplicityIndex; }
			set{ duplicityIndex = value; }
		}

		/// <remarks/>
		public TypedString DataFilterType
		{
			get{ return dataFilterType; }
			set{ dataFilterType = value; }
		}
	}//SortingData


	/// <remarks/>
	public class StructureFilterData
	{
		/// <summary>
		/// Structure filter settings reached through FiltersData.StructureFilter; its Subset nests
		/// a RollingListData.
		/// </summary>
		private TypedString number;
		private TypedString function;
		private TypedString calced;
		private TypedString maxLevel;
		private TypedString minLevel;
		private TypedString levelType;
		private TypedString childMember;
		private TypedString childFilterType;
		private TypedString extraFilter;
		private RollingListData subset;

		/// <remarks/>
		public TypedString SortNumber
		{
			get{ return number; }
			set{ number = value; }
		}

		/// <remarks/>
		public TypedString SortFunction
		{
			get{ return function; }
			set{ function = value; }
		}

		/// <remarks/>
		public TypedString Calced
		{
			get{ return calced; }
			set{ calced = value; }
		}

		/// <remarks/>
		public TypedString LevelMax
		{
			get{ return maxLevel; }
			set{ maxLevel = value; }
		}

		/// <remarks/>
		public TypedString LevelMin
		{
			get{ return minLevel; }
			set{ minLevel = value; }
		}

		/// <remarks/>
		public TypedString LevelType
		{
			get{ return levelType; }
			set{ levelType = value; }
		}

		/// <remarks/>
		[ListProperty(ListPropertyValueType.Member)]
		public TypedString ChildMember
		{
			get{ return childMember; }
			set{ childMember = value; }
		}

		/// <remarks/>
		public TypedString ChildMemberFilterType
		{
			get{ return childFilterType; }
			set{ childFilterType = value; }
		}

		/// <remarks/>
		public TypedString ExtraFilter
		{
			get{ return extraFilter; }
			set{ extraFilter = value; }
		}

		/// <remarks/>
		public RollingListData Subset
		{
			get{ return subset; }
			set{ subset = value; }
		}
	}
}
