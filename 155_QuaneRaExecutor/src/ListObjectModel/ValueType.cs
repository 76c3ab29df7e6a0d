/*
 * Defines the XML-serializable list model: the query list container, server list settings, sets,
 * sorting criteria, subsets, custom MDX and dataspaces, along with a helper that detects edits to
 * a model. Most typed settings are exposed twice. An [XmlIgnore] property lazily creates the
 * default value, so reads never see null. An Xml-prefixed twin returns null when the value is a
 * plain Value equal to that default, so XmlSerializer leaves the element out. Both properties
 * share one field, so a missing element deserializes to null and the default reappears on first
 * read. The edit detector serializes a model, normalizes the text and compares hashes of that
 * text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using EltaNor.DatabaseObjectModel.Olap;
using ValueType = QuaneRa.Executor.ListObjectModel.ValueType;

namespace QuaneRa.Executor.ListObjectModel
{
    /// <summary>
    /// This class holds list of queries that are executed one after another and then result from all of these queries is being joined together
    /// </summary>
    public sealed class ListQueries
    {
    	/// <summary>
    	/// Initializes a new instance of the <see cref="ListQueries"/> class.
    	/// </summary>
    	public ListQueries()
    	{
    		// Starts with an empty list rather than null, so Queries can be enumerated or added to
    		// right after construction.
    		Queries = new GenericList<ListQuery>();
    	}
    	
    	#region Properties

    	/// <summary>
        /// Queries for the list in format as was defined for <see cref="ListQuery"/> class
        /// </summary>
        [XmlElement("Query")]
        public GenericList<ListQuery> Queries { get; set; }

    	#endregion
    }
	
    #region ModelHasher
    /// <summary>
    /// Keeps a model together with a hash of its normalized XML, taken when Value is set or Update
    /// is called. IsModified compares that baseline against a freshly computed hash.
    /// </summary>
    public sealed class HashedListModel<T> where T : ListModel
    {
        /// <summary>
        /// ServerListModel's untagged SimpleSet property serializes as this element when the set is
        /// empty. Removing it lets a model with an empty set hash like one whose set is null.
        /// </summary>
        const string EMPTY_SIMPLE_SET_STR = "<SimpleSet />";
        /// <summary>
        /// Baseline hash from the last Value assignment or Update. It is 0 for a null model or an
        /// empty serialization.
        /// </summary>
        int _hash;
        /// <summary>
        /// Latches once a difference is seen. Only Value assignment and Update clear it.
        /// </summary>
        bool _modified;

        public T Value
        {
            get { return _model; }
            // Assigning a model makes its current state the new baseline, so a freshly set model
            // never reports as modified.
            set
            {
                _model = value;
                UpdateListModelHash();
            }
        }

        /// <summary>
        /// Returns 0 for a null model or an empty serialization. Otherwise it returns the string
        /// hash of the unified XML, so two models compare equal whenever their unified text
        /// matches.
        /// </summary>
        static int GetListModelHash(T model)
        {
            int hash = 0;
            if (model != null)
            {
                string modelStr = model.Serialize();
                if (!string.IsNullOrEmpty(modelStr))
                {
                    hash = UnifyListModelStr(modelStr).GetHashCode();
                }
            }
            return hash;
        }

        void UpdateListModelHash()
        {
            _hash = GetListModelHash(_model);
            _modified = false;
        }

        T _model = null;

        /// <summary>
        /// Produces the text that gets hashed. It removes one empty SimpleSet element and drops
        /// every whitespace character, including whitespace inside values, so "a b" and "ab" hash
        /// alike. It also skips everything up to and including the third '&lt;', which excludes the
        /// XML declaration and the root start tag with its attributes, such as Version.
        /// </summary>
        static string UnifyListModelStr(string listModelStr)
        {
            StringBuilder sb = new StringBuilder();
            int startIndex = listModelStr.IndexOf(EMPTY_SIMPLE_SET_STR);
            int level = 0;//for xml tag < 
            // Only the first occurrence is removed, and only when it is found past position 0.
            // IndexOf returns -1 when the element is absent.
            if (startIndex > 0)
                listModelStr = listModelStr.Remove(startIndex, EMPTY_SIMPLE_SET_STR.Length);
            foreach (char ch in listModelStr)
            {
                if (!char.IsWhiteSpace(ch)) //appending not white space characters
                {
                    // Trace for `<?xml version="1.0"?><ServerList
                    // Version="6"><Alias>x</Alias></ServerList>`: the first '<' sets level to 1,
                    // the root's '<' sets it to 2 and Alias's '<' sets it to 3. The output is
                    // `Alias>x</Alias></ServerList>`.
                    if (level > 2) sb.Append(ch); // xml with <Lis >, <List Version
                    else if (ch == '<') level++;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// While the flag is false, each call reserializes and rehashes the model. Once a
        /// difference is found, the flag stays true even if the model is later edited back to its
        /// baseline.
        /// </summary>
        public bool IsModified()
        {
            if (!_modified)
                _modified = _hash != GetListModelHash(_model); //set new property modified if hash values are different
            
            return _modified;
        }

        /// <summary>
        /// Accepts the model's current state as unchanged, for example after it has been saved.
        /// </summary>
        public void Update()
        {
            UpdateListModelHash();
        }
    }
    #endregion

    /// <summary>
    /// Sorting settings for a set. Enable defaults to true and BreakHierarchy defaults to false.
    /// The criteria list keeps its deserialized order.
    /// </summary>
    public class Sorting
    {
        TypedBool enable, breakHierarchy;
        GenericList<Criteria> criterias;

        /// <summary>
        /// The lazily created default is stored in the field, so later reads and XmlEnable see the
        /// same instance.
        /// </summary>
        [XmlIgnore]
        public TypedBool Enable
        {
            get
            {
                if (enable == null)
                    enable = new TypedBool(true);
                return enable;
            }
            set { enable = value; }
        }

        /// <summary>
        /// Writes nothing for a plain true value. A false value or a formula is written as an
        /// Enable element.
        /// </summary>
        [XmlElement("Enable")]
        [ListProperty(ListPropertyValueType.Ignore)]
        public TypedBool XmlEnable
        {
            get
            {
                if (enable != null && enable.Type == QuaneRa.Executor.ListObjectModel.ValueType.Value && enable.Value)
                    return null;
                return enable;
            }
            set { enable = value; }
        }

        [XmlIgnore]
        public TypedBool BreakHierarchy
        {
            get
            {
                if (breakHierarchy == null)
                    breakHierarchy = new TypedBool(false);
                return breakHierarchy;
            }
            set { breakHierarchy = value; }
        }

        /// <summary>
        /// Writes nothing for a plain false value, which is the BreakHierarchy default.
        /// </summary>
        [XmlElement("BreakHierarchy")]
        [ListProperty(ListPropertyValueType.Ignore)]
        public TypedBool XmlBreakHirerchy
        {
            get
            {
                if (breakHierarchy != null && breakHierarchy.Type == QuaneRa.Executor.ListObjectModel.ValueType.Value && !breakHierarchy.Value)
                    return null;
                return breakHierarchy;
            }
            set { breakHierarchy = value; }
        }

        [XmlElement("Criteria", typeof(Criteria))]
        public GenericList<Criteria> Criterias
        {
            get { return criterias; }
            set { criterias = value; }
        }

        /// <summary>
        /// Returns true only when sorting is enabled and at least one enabled criterion either has
        /// a cut-off whose name is not "None" or sorts by Custom or Value. A null or empty criteria
        /// list gives false. The loop runs from last to first, but the order does not change the
        /// result.
        /// </summary>
        public bool ContainsValueSort()
        {
            if (Enable == false)
                return false;
            if (Criterias == null || Criterias.Count == 0)
                return false;
            for (int i = Criterias.Count - 1; i >= 0; --i)
            {
                Criteria cr = Criterias[i];
                if (cr.Enable)
                {
                    // A null CutOffType counts as having no cut-off.
                    if (cr.CutOffType != null && cr.CutOffType.Value.ToString().CompareTo("None") != 0) 
                        return true;
                    if (cr.SortBy == SortBy.Custom || cr.SortBy == SortBy.Value) 
                        return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// One sort criterion. Enable defaults to true, Order to ASC and Type to String, each following
    /// the same pair-of-properties pattern as Sorting.
    /// </summary>
    public class Criteria : IDeepCopyObject<Criteria>
    {
        TypedBool enable;
        SortBy sortBy;
        TypedSortOrder order;
        TypedDataType type;
        MemberProperty memberProperty;
        TypedCutOffType cutOffType;
        TypedString cutOffValue;
        Dataspace dataspace;
        TypedString customMDX;

        [XmlIgnore]
        public TypedBool Enable
        {
            get
            {
                if (enable == null)
                    enable = new TypedBool(true);
                return enable;
            }
            set { enable = value; }
        }

        [ListProperty(ListPropertyValueType.Ignore)]
        [XmlElement("Enable")]
        public TypedBool XmlEnable
        {
            get
            {
                if (enable != null && enable.Type == QuaneRa.Executor.ListObjectModel.ValueType.Value && enable.Value)
                    return null;
                return enable;
            }
            set
            {
                enable = value;
            }
        }

        [XmlElement("SortBy")]
        public SortBy SortBy
        {
            get { return sortBy; }
            set { sortBy = value; }
        }

        [XmlIgnore]
        public TypedSortOrder Order
        {
            get
            {
                if (order == null)
                    order = new TypedSortOrder(SortOrder.ASC);
                return order;
            }
            set { order = value; }
        }

        [XmlElement("Order")]
        [ListProperty(ListPropertyValueType.Ignore)]
        public TypedSortOrder XmlOrder
        {
            get
            {
                // The default ascending order is omitted from the XML. A descending order or a
                // formula is written out.
                if (order != null && order.Type == QuaneRa.Executor.ListObjectModel.ValueType.Value && (SortOrder)order.Value == SortOrder.ASC)
                    return null;
                return order;
            }
            set { order = value; }
        }

        [XmlIgnore]
        public TypedDataType Type
        {
            get 
            { 
                if (type == null)
                    type = new TypedDataType(DataType.String);
                return type; 
            }
            set { type = value; }
        }

        [XmlElement("Type")]
        [ListProperty(ListPropertyValueType.Ignore)]
        public TypedDataType XmlType
        {
            get
            {
                // A plain String data type is omitted from the XML. Any other type or a formula is
                // written.
                if (type != null && type.Type == QuaneRa.Executor.ListObjectModel.ValueType.Value && (DataType)type.Value == DataType.String)
                    return null;
                return type;
            }
            set { type = value; }
        }

        [XmlElement("MemberProperty")]
        public MemberProperty MemberProperty
        {
            get { return memberProperty; }
            set { memberProperty = value; }
        }

        [XmlElement("CutOffType")]
        public TypedCutOffType CutOffType
        {
            get { return cutOffType; }
            set { cutOffType = value; }
        }

        /// <summary>
        /// Stored as a TypedString but tagged as a number for the list property metadata.
        /// </summary>
        [XmlElement("CutOffValue")]
        [ListProperty(ListPropertyValueType.Number)]
        public TypedString CutOffValue
        {
            get { return cutOffValue; }
            set { cutOffValue = value; }
        }

        [XmlElement("Dataspace")]
        public Dataspace Dataspace
        {
            get { return dataspace; }
            set { dataspace = value; }
        }

        [XmlElement("CustomMDX")]
        public TypedString CustomMDX
        {
            get { return customMDX; }
            set { customMDX = value; }
        }

        public Criteria DeepCopy()
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }

    /// <summary>
    /// Server-side list definition serialized with the root element "ServerList". Hierarchized and
    /// Distinct default to true. InvertHierarchy, SecureForDrillDown and TryToRestoreHierarchy
    /// default to false.
    /// </summary>
    [XmlRoot("ServerList")]
    public class ServerListModel : ListModel
    {
        TypedString alias, cubeUName, dimensionUName, hierarchyUName;
        TypedBool hierarchized, invertHierarchy, distinct, secureForDrillDown, tryToRestoreHierarchy;
        TypedString parameters;

        Set simpleSet;
        MemberProperties memberProperties;
        VisualTotals visualTotals;
        
        /// <summary>
        /// Untagged public read/write property, so XmlSerializer writes it as a Cacheable element.
        /// It starts as true.
        /// </summary>
        bool cacheable = true;

        public ServerListModel()
        {
            // Stamps the format version into the base model. The hasher skips the root start tag
            // that carries it.
            Version = "6";
        }

        [XmlElement("Alias")]
        [ListProperty(ListPropertyValueType.Alias)]
        public TypedString Alias
        {
            get { return alias; }
            set { alias = value; }
        }

        [XmlElement("CubeUName")]
        [ListProperty(ListPropertyValueType.Cube)]
        public TypedString CubeUName
        {
            get { return cubeUName; }
            set { cubeUName = value; }
        }

        [ListProperty(ListPropertyValueType.Dimension)]
        [XmlElement("DimensionUName")]
        public TypedString DimensionUName
        {
            get { return dimensionUName; }
            set { dimensionUName = value; }
        }

        [XmlElement("HierarchyUName")]
        [ListProperty(ListPropertyValueType.Hierarchy)]
        public TypedString HierarchyUName
        {
            get { return hierarchyUName; }
            set { hierarchyUName = value; }
        }

        [XmlIgnore]
        public TypedBool Hierarchized
        {
            get
            {
                if (hierarchized == null)
                    hierarchized = new TypedBool(true);
                return hierarchized;
            }
            set { hierarchized = value; }
        }

        [ListProperty(ListPropertyValueType.Ignore)]
        [XmlElement("Hierarchized")]
        public TypedBool XmlHierarchized
        {
            get
            {
                if (hierarchized != null && hierarchized.Type == QuaneRa.Executor.ListObjectModel.ValueType.Value && hierarchized.Value)
                    return null;
                return hierarchized;
            }
            set { hierarchized = value; }
        }

        public bool Cacheable
        {
            get { return cacheable; }
            set { cacheable = value; }
        }

        [XmlIgnore]
        public TypedBool InvertHierarchy
        {
            get
            {
                if (invertHierarchy == null)
                    invertHierarchy = new TypedBool(false);
                return invertHierarchy;
            }
            set { invertHierarchy = value; }
        }

        [XmlElement("InvertHierarchy")]
        [ListProperty(ListPropertyValueType.Ignore)]
        public TypedBool XmlInvertHierarchy
        {
            get
            {
                if (invertHierarchy != null && invertHierarchy.Type == QuaneRa.Executor.ListObjectModel.ValueType.Value && !invertHierarchy.Value)
                    return null;
                return invertHierarchy;
            }
            set { invertHierarchy = value; }
        }

        [XmlIgnore]
        public TypedBool Distinct
        {
            get
            {
                if (distinct == null)
                    distinct = new TypedBool(true);
                return distinct;
            }
            set { distinct = value; }
        }

        [XmlElement("Distinct")]
        [ListProperty(ListPropertyValueType.Ignore)]
        public TypedBool XmlDistinct
        {
            get
            {
                if (distinct != null && distinct.Type == QuaneRa.Executor.ListObjectModel.ValueType.Value && distinct.Value)
                    return null;
                return distinct;
            }
            set { distinct = value; }
        }

        [XmlIgnore]
        public TypedBool SecureForDrillDown
        {
            get
            {
                if (secureForDrillDown == null)
                    secureForDrillDown = new TypedBool(false);
                return secureForDrillDown;
            }
            set { secureForDrillDown = value; }
        }

        [XmlElement("SecureForDrillDown")]
        [ListProperty(ListPropertyValueType.Ignore)]
        public TypedBool XmlSecureForDrillDown
        {
            get
            {
                if (secureForDrillDown != null && secureForDrillDown.Type == QuaneRa.Executor.ListObjectModel.ValueType.Value && !secureForDrillDown.Value)
                    return null;
                return secureForDrillDown;
            }
            set { secureForDrillDown = value; }
        }

        [XmlIgnore]
        public TypedBool TryToRestoreHierarchy
        {
            get
            {
                if (tryToRestoreHierarchy == null)
                    tryToRestoreHierarchy = new TypedBool(false);
                return tryToRestoreHierarchy;
            }
            set { tryToRestoreHierarchy = value; }
        }

        [ListProperty(ListPropertyValueType.Ignore)]
        [XmlElement("TryToRestoreHierarchy")]
        public TypedBool XmlTryToRestoreHierarchy
        {
            get
            {
                if (tryToRestoreHierarchy != null && tryToRestoreHierarchy.Type == QuaneRa.Executor.ListObjectModel.ValueType.Value && !tryToRestoreHierarchy.Value)
                    return null;
                return tryToRestoreHierarchy;
            }
            set { tryToRestoreHierarchy = value; }
        }

        [XmlElement("Parameters")]
        public TypedString Parameters
        {
            get { return parameters; }
            set { parameters = value; }
        }

        /// <summary>
        /// Untagged, so it serializes as a SimpleSet element. An empty set produces exactly the
        /// text the hasher removes.
        /// </summary>
        public Set SimpleSet
        {
            get { return simpleSet; }
            set { simpleSet = value; }
        }

        [XmlElement("MemberProperties")]
        public MemberProperties MemberProperties
        {
            get { return memberProperties;}
            set { memberProperties = value;}
        }


        [XmlElement("VisualTotals")]
        public VisualTotals VisualTotals
        {
            get {return visualTotals;}
            set { visualTotals = value; }
        }

        /// <summary>
        /// Builds a new XmlSerializer on each call and writes to a StringWriter. Any failure is
        /// rethrown as InvalidOperationException with the original exception as the inner
        /// exception.
        /// </summary>
        public override string Serialize()
        {
            TextWriter textWriter = new StringWriter();
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(ServerListModel));
                serializer.Serialize(textWriter, this);
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException("Server list serialization failed.", ex);
            }
            return textWriter.ToString();
        }

        /// <summary>
        /// Clears the reader's XmlResolver before reading, so external resources referenced by the
        /// XML are not fetched. Failures are wrapped the same way as in Serialize.
        /// </summary>
        internal static ServerListModel Deserialize(XmlTextReader reader)
        {
            ServerListModel result = null;
            try
            {
                reader.XmlResolver = null;
                XmlSerializer serializer = new XmlSerializer(typeof(ServerListModel));
                result = serializer.Deserialize(reader) as ServerListModel;
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException("Server list deserialization failed.", ex);
            }
            return result;
        }
    }

    /// <summary>
    /// Base for set definitions. It carries an optional Comment attribute.
    /// </summary>
    public class SetBase
    {
        private string comment;

        [XmlAttribute("Comment")]
        public string Comment
        {
            get { return comment; }
            set { comment = value; }
        }
    }

    /// <summary>
    /// One set definition. The UName is an attribute, and the child parts are elements.
    /// ComplexFilter is stored under the element name "Filters".
    /// </summary>
    public class Set : SetBase
    {
        private string setUName;
        private StructureSelection structureSelection;
        private ComplexFilter complexFilter;
        private Sorting sorting;
        private Subset subset;
        private CustomMDX customMDX;

        [XmlAttribute("UName")]
        public string SetUName
        {
            get { return setUName; }
            set { setUName = value; }
        }

        [XmlElement("StructureSelection")]
        public StructureSelection StructureSelection
        {
            get { return structureSelection; }
            set { structureSelection = value; }
        }

        [XmlElement("Filters")]
        public ComplexFilter ComplexFilter
        {
            get { return complexFilter; }
            set { complexFilter = value; }
        }

        [XmlElement("Sorting")]
        public Sorting Sorting
        {
            get { return sorting; }
            set { sorting = value; }
        }

        [XmlElement("Subset")]
        public Subset Subset
        {
            get { return subset; }
            set { subset = value; }
        }

        [XmlElement("CustomMDX")]
        public CustomMDX CustomMDX
        {
            get { return customMDX; }
            set { customMDX = value; }
        }

    }

    /// <summary>
    /// Subset limits for a set. The member name is exposed through a metadata-tagged property and a
    /// separate property used only for XML.
    /// </summary>
    public class Subset
    {
        TypedString memberUName;
        TypedString start, count, head, tail;

        [ListProperty(ListPropertyValueType.Member)]
        [XmlIgnore]
        public TypedString MemberUName
        {
            get { return memberUName; }
            set { memberUName = value; }
        }

        /// <summary>
        /// Writes no MemberUName element when the value is null or reports IsEmpty.
        /// </summary>
        [ListProperty(ListPropertyValueType.Ignore)]
        [XmlElement("MemberUName")]
        public TypedString XmlMemberUName
        {
            get
            {
                if (memberUName == null)
                    return null;
                if (memberUName.IsEmpty)
                    return null;
                return memberUName;
            }
            set { memberUName = value; }
        }

        [XmlElement("Start")]
        public TypedString Start
        {
            get { return start; }
            set { start = value; }
        }

        [ListProperty(ListPropertyValueType.Number)]
        [XmlElement("Count")]
        public TypedString Count
        {
            get { return count; }
            set { count = value; }
        }

        [XmlElement("Head")]
        public TypedString Head
        {
            get { return head; }
            set { head = value; }
        }

        [XmlElement("Tail")]
        public TypedString Tail
        {
            get { return tail; }
            set { tail = value; }
        }
    }

    public class CustomMDX
    {
        TypedCustomMDXType type;
        TypedString mDX;

        [XmlElement("Type")]
        public TypedCustomMDXType Type
        {
            get { return type; }
            set { type = value; }
        }

        [XmlElement("MDX")]
        public TypedString MDX
        {
            // Never returns null. A missing value reads as a TypedString built from an empty
            // string, so serialization always emits an MDX element.
            get { return mDX == null ? (TypedString)"" : mDX; }
            set { mDX = value; }
        }
    }

	/// <summary>
	/// Supplies plain Dataspace and Dimension instances through IDataspaceFactory.
	/// </summary>
	public class DefaultDataspaceFactory : IDataspaceFactory
	{
		public Dataspace CreateNewDataspace()
		{
			return new Dataspace();
		}

		public Dimension CreateNewDimension()
		{
			return new Dimension();
		}
	}

    public class Dataspace
    {
		#region Private members

    	private AggregationFunction aggregationFunction;
        private GenericList<Dimension> dimensions;

    	#endregion

		#region Public properties
		
		public AggregationFunction AggregationFunction
        {
            get { return aggregationFunction; }
            set { aggregationFunction = value; }
        }

        [XmlElement("Dimension", typeof(Dimension))]
        public GenericList<Dimension> Dimensions
        {
            get { return dimensions; }
            set { dimensions = value; }
        }

		#endregion Public properties

		#region Public methods
		
		/// <summary>
		/// The aggregation function is an enum and is copied by value. The dimension list is
		/// deep-copied when present, and a null list stays null.
		/// </summary>
		public Dataspace DeepCopy()
		{
			Dataspace dimClone = new Dataspace();
			dimClone.aggregationFunction = aggregationFunction; // enum
			if(dimensions != null)
				dimClone.dimensions = dimensions.DeepCopy();

			return dimClone;
		}

		/// <summary>
		/// Requires Dimensions to have been assigned first. The class never creates the list
		/// itself.
		/// </summary>
		public virtual void AddDimension(Dimension dimension)
		{
			dimensions.Add(dimension);
		}

		public virtual void RemoveDimension(Dimension dimension)
		{
			dimensions.Remove(dimension);
		}
    	#endregion
    }

	/// <summary>
	/// One dimension entry in a dataspace: its names, members, ranges and an optional list
	/// reference.
	/// </summary>
	public class Dimension : IDeepCopyObject<Dimension>
    {
		#region Private members

    	private TypedString dimensionUName;
        private TypedString hierarchyUName;
        private GenericList<TypedString> members;
        private TypedDimensionEntryType entryType;
        private GenericList<Range> ranges;
        private TypedString listUName;
    	
		#endregion

		#region Public members
		
		[ListProperty(ListPropertyValueType.DataspaceDimension)]
        public virtual TypedString DimensionUName
        {
            get { return dimensionUName; }
            set { dimensionUName = value; }
        }

        [ListProperty(ListPropertyValueType.DataspaceHierarchy)]
        public virtual TypedString HierarchyUName
        {
            get { return hierarchyUName; }
            set { hierarchyUName = value; }
        }

        [ListProperty(ListPropertyValueType.DataspaceMember)]
        [XmlArrayItem("MemberUName")]
        public GenericList<TypedString> Members
        {
            get { return members; }
            set { members = value; }
        }

        /// <summary>
        /// When no entry type has been set, it derives one and caches it. The result is Set if
        /// either the dimension or hierarchy name is missing or is a formula, and Element
        /// otherwise. For example, a plain dimension name with a formula hierarchy gives Set.
        /// Because the result is cached, later name changes do not re-derive it.
        /// </summary>
        public TypedDimensionEntryType EntryType
        {
            get 
            {
                if (entryType == null)
                {
                	bool hasSet = false;
					if (dimensionUName == null || dimensionUName.Type == ValueType.Formula)
					{
						hasSet = true;
					}
					if (hierarchyUName == null || hierarchyUName.Type == ValueType.Formula)
					{
						hasSet = true;
					}
					if (hasSet)
					{
						entryType = new TypedDimensionEntryType(DimensionEntryType.Set);
					}
					else
					{
						entryType = new TypedDimensionEntryType(DimensionEntryType.Element);
					}
				}
                return entryType; 
            }
            set { entryType = value; }
        }

        [XmlArrayItem("Range")]
        public GenericList<Range> Ranges
        {
            get { return ranges; }
            set { ranges = value; }
        }

        [ListProperty(ListPropertyValueType.List)]
        public TypedString ListUName
        {
            get { return listUName; }
            set { listUName = value; }
        }
		#endregion

		#region Public methods
		/// <summary>
		/// EntryType is carried over as it is, so an explicitly set or deserialized value is kept.
		/// </summary>
		public Dimension DeepCopy()
		{
			// Null fields stay null in the copy, and each present name or list is copied through
			// its own DeepCopy. The entryType field is assigned directly, so both objects share
			// that instance. A never-derived type is left null, and the copy derives it from its
			// own names.
			Dimension dimClone = new Dimension();
			// TypedString
			if(dimensionUName != null)
				dimClone.dimensionUName = dimensionUName.DeepCopy();
			if(hierarchyUName != null)
				dimClone.hierarchyUName = hierarchyUName.DeepCopy();
			if(listUName != null)
				dimClone.listUName = listUName.DeepCopy();

			// GenericList
			if(members != null)
				dimClone.members = members.DeepCopy();

			// all enums are without type
			dimClone.entryType = entryType;

			// GenericList
			if(ranges != null)
				dimClone.ranges = ranges.DeepCopy();

			return dimClone;
		}
		#endregion
    }
}
