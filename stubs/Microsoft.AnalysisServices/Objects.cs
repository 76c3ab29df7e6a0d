// Stand-in for Analysis Management Objects (Microsoft.AnalysisServices): the major objects and their parts,
// as plain data; only Server.Connect, Update, Process and the session trace would reach a server.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;

namespace Microsoft.AnalysisServices
{
	public class Server : MajorObject
	{
		public string ConnectionString { get; private set; }
		public DatabaseCollection Databases { get; } = new DatabaseCollection();
		public SessionTrace SessionTrace { get; } = new SessionTrace();
		/// <summary>
		/// This is always false here, because Connect always throws; in AMO it reports whether the
		/// connection to the server is open.
		/// </summary>
		public bool Connected { get { return false; } }
		public void Connect(string connectionString) { ConnectionString = connectionString; throw NoServer.Error(); }
		public void Disconnect() { }
		public void Disconnect(bool endSession) { }
		public void CancelCommand() { throw NoServer.Error(); }
	}

	public class SessionTrace
	{
		public event TraceEventHandler OnEvent;
		public bool IsStarted { get { return false; } }
		public void Start() { throw NoServer.Error(); }
		public void Stop() { }
	}

	public class Database : ProcessableMajorObject
	{
		public CubeCollection Cubes { get; } = new CubeCollection();
		public RoleCollection Roles { get; } = new RoleCollection();
		public DimensionCollection Dimensions { get; } = new DimensionCollection();
		public DatabasePermissionCollection DatabasePermissions { get; } = new DatabasePermissionCollection();
		public DataSourceCollection DataSources { get; } = new DataSourceCollection();
		public DataSourceViewCollection DataSourceViews { get; } = new DataSourceViewCollection();
	}
	public class DatabaseCollection : ModelComponentCollection<Database> { }

	public class DataSource : MajorObject
	{
		public string ConnectionString { get; set; }
		public DataSourcePermissionCollection DataSourcePermissions { get; } = new DataSourcePermissionCollection();
	}
	public class DataSourceCollection : ModelComponentCollection<DataSource> { }

	public class DataSourceView : MajorObject
	{
		public DataSet Schema { get; set; }
		public string DataSourceID { get; set; }
		/// <summary>
		/// This is a plain property that stays null unless it is assigned, and nothing ties it to
		/// DataSourceID; in AMO the data source view's DataSource is looked up among the database's
		/// data sources by DataSourceID.
		/// </summary>
		public DataSource DataSource { get; set; }
	}
	public class DataSourceViewCollection : ModelComponentCollection<DataSourceView> { }

	public class Cube : ProcessableMajorObject
	{
		public CubePermissionCollection CubePermissions { get; } = new CubePermissionCollection();
		public MeasureGroupCollection MeasureGroups { get; } = new MeasureGroupCollection();
		public MdxScriptCollection MdxScripts { get; } = new MdxScriptCollection();
		public CubeDimensionCollection Dimensions { get; } = new CubeDimensionCollection();
		public PerspectiveCollection Perspectives { get; } = new PerspectiveCollection();
		public TranslationCollection Translations { get; } = new TranslationCollection();
		public DataSource DataSource { get; set; }
		public DataSourceView DataSourceView { get; set; }
		public string DefaultMeasure { get; set; }
		public ScriptErrorHandlingMode ScriptErrorHandlingMode { get; set; }
		public DataSourceViewBinding Source { get; set; }
		public StorageMode StorageMode { get; set; }
		/// <summary>
		/// MemberwiseClone makes a shallow copy, so the clone shares every get-only collection with
		/// the original (MeasureGroups, Dimensions, Perspectives, Annotations and the rest), and an
		/// item added to one shows in the other; AMO's Clone copies the child objects instead.
		/// </summary>
		public Cube Clone() { return (Cube)MemberwiseClone(); }
	}
	public class CubeCollection : ModelComponentCollection<Cube> { }

	public class CubeDimension : ModelComponent
	{
		public string DimensionID { get; set; }
		/// <summary>
		/// This is a plain property that stays null unless it is assigned, and nothing links it to
		/// DimensionID; in AMO the cube dimension's Dimension is found in the database's dimensions
		/// by DimensionID.
		/// </summary>
		public Dimension Dimension { get; set; }
		public HierarchyUniqueNameStyle HierarchyUniqueNameStyle { get; set; }
	}
	public class CubeDimensionCollection : ModelComponentCollection<CubeDimension>
	{
		public CubeDimension Add(string dimensionID, string name, string id) { return Added(new CubeDimension { DimensionID = dimensionID, Name = name, ID = id }); }
	}

	public class Dimension : ProcessableMajorObject
	{
		public DimensionPermissionCollection DimensionPermissions { get; } = new DimensionPermissionCollection();
		public DimensionAttributeCollection Attributes { get; } = new DimensionAttributeCollection();
		public HierarchyCollection Hierarchies { get; } = new HierarchyCollection();
		public TranslationCollection Translations { get; } = new TranslationCollection();
		public bool IsParentChild { get; set; }
		public string AttributeAllMemberName { get; set; }
		public DataSourceViewBinding Source { get; set; }
		public DimensionType Type { get; set; }
		public bool WriteEnabled { get; set; }
	}
	public class DimensionCollection : ModelComponentCollection<Dimension> { }

	public class DimensionAttribute : ModelComponent
	{
		public AttributeRelationshipCollection AttributeRelationships { get; } = new AttributeRelationshipCollection();
		public DataItemCollection KeyColumns { get; } = new DataItemCollection();
		public AttributeTranslationCollection Translations { get; } = new AttributeTranslationCollection();
		public DataItem NameColumn { get; set; }
		public DataItem UnaryOperatorColumn { get; set; }
		public DataItem CustomRollupColumn { get; set; }
		public DataItem CustomRollupPropertiesColumn { get; set; }
		public bool AttributeHierarchyVisible { get; set; }
		public bool AttributeHierarchyEnabled { get; set; }
		public bool IsAggregatable { get; set; }
		public bool MemberNamesUnique { get; set; }
		public AttributeUsage Usage { get; set; }
		public AttributeType Type { get; set; }
		public OrderBy OrderBy { get; set; }
		public string OrderByAttributeID { get; set; }
		public string NamingTemplate { get; set; }
		public MembersWithData MembersWithData { get; set; }
		public RootIfValue RootMemberIf { get; set; }
		public DiscretizationMethod DiscretizationMethod { get; set; }
	}
	public class DimensionAttributeCollection : ModelComponentCollection<DimensionAttribute> { }

	public class AttributeRelationship : ModelComponent
	{
		public string AttributeID { get; set; }
		public bool Visible { get; set; } = true;
	}
	public class AttributeRelationshipCollection : ModelComponentCollection<AttributeRelationship> { }

	public class Hierarchy : ModelComponent
	{
		public LevelCollection Levels { get; } = new LevelCollection();
		public MemberKeysUnique MemberKeysUnique { get; set; }
		public bool AllowDuplicateNames { get; set; }
		public string AllMemberName { get; set; }
	}
	public class HierarchyCollection : ModelComponentCollection<Hierarchy> { }

	public class Level : ModelComponent
	{
		public string SourceAttributeID { get; set; }
		public HideIfValue HideMemberIf { get; set; }
	}
	public class LevelCollection : ModelComponentCollection<Level> { }

	public class DataItem
	{
		public DataItem() { }
		public DataItem(string tableID, string columnID, OleDbType dataType)
		{
			Source = new ColumnBinding(tableID, columnID);
			DataType = dataType;
		}
		public DataItem(string tableID, string columnID, OleDbType dataType, int dataSize) : this(tableID, columnID, dataType)
		{
			DataSize = dataSize;
		}
		public Binding Source { get; set; }
		public OleDbType DataType { get; set; }
		public int DataSize { get; set; } = -1;
	}
	public class DataItemCollection : List<DataItem>
	{
		public new DataItem Add(DataItem item) { base.Add(item); return item; }
		public DataItem Add(string tableID, string columnID, OleDbType dataType) { return Add(new DataItem(tableID, columnID, dataType)); }
		public DataItem Add(string tableID, string columnID, OleDbType dataType, int dataSize) { return Add(new DataItem(tableID, columnID, dataType, dataSize)); }
	}

	public static class OleDbTypeConverter
	{
		public static OleDbType GetRestrictedOleDbType(Type type)
		{
			switch (Type.GetTypeCode(type))
			{
				case TypeCode.Boolean: return OleDbType.Boolean;
				case TypeCode.Byte: return OleDbType.UnsignedTinyInt;
				case TypeCode.Int16: return OleDbType.SmallInt;
				case TypeCode.Int32: return OleDbType.Integer;
				case TypeCode.Int64: return OleDbType.BigInt;
				case TypeCode.Single: return OleDbType.Single;
				case TypeCode.Double: return OleDbType.Double;
				case TypeCode.Decimal: return OleDbType.Currency;
				case TypeCode.DateTime: return OleDbType.Date;
				default: return OleDbType.WChar;
			}
		}
	}

	public class MeasureGroup : ProcessableMajorObject
	{
		public PartitionCollection Partitions { get; } = new PartitionCollection();
		public AggregationDesignCollection AggregationDesigns { get; } = new AggregationDesignCollection();
		public MeasureCollection Measures { get; } = new MeasureCollection();
		public MeasureGroupDimensionCollection Dimensions { get; } = new MeasureGroupDimensionCollection();
		public StorageMode StorageMode { get; set; }
		public ProcessingMode ProcessingMode { get; set; }
	}
	public class MeasureGroupCollection : ModelComponentCollection<MeasureGroup> { }

	public class Measure : ModelComponent
	{
		public AggregationFunction AggregateFunction { get; set; }
		public bool Visible { get; set; }
		public DataItem Source { get; set; }
	}
	public class MeasureCollection : ModelComponentCollection<Measure> { }

	public class MeasureGroupDimension : ModelComponent
	{
		public string CubeDimensionID { get; set; }
	}
	public class RegularMeasureGroupDimension : MeasureGroupDimension
	{
		public RegularMeasureGroupDimension() { }
		public RegularMeasureGroupDimension(string cubeDimensionID) { CubeDimensionID = cubeDimensionID; }
		public MeasureGroupAttributeCollection Attributes { get; } = new MeasureGroupAttributeCollection();
	}
	public class MeasureGroupDimensionCollection : List<MeasureGroupDimension>
	{
		public new MeasureGroupDimension Add(MeasureGroupDimension item) { base.Add(item); return item; }
	}

	public class MeasureGroupAttribute
	{
		public string AttributeID { get; set; }
		public MeasureGroupAttributeType Type { get; set; }
		public DataItemCollection KeyColumns { get; } = new DataItemCollection();
	}
	public class MeasureGroupAttributeCollection : List<MeasureGroupAttribute>
	{
		public MeasureGroupAttribute Add(string attributeID) { MeasureGroupAttribute a = new MeasureGroupAttribute { AttributeID = attributeID }; base.Add(a); return a; }
	}

	public class AggregationDesign : MajorObject { }
	public class AggregationDesignCollection : ModelComponentCollection<AggregationDesign> { }

	public class Partition : ProcessableMajorObject
	{
		public Partition() { }
		public Partition(string name) { Name = name; ID = name; }
		public PartitionType Type { get; set; }
		public StorageMode StorageMode { get; set; }
		public ProcessingMode ProcessingMode { get; set; }
		public TabularBinding Source { get; set; }
		/// <summary>
		/// This is a shallow copy, as with Cube.Clone, so the clone shares Source and Annotations
		/// with the original partition, unlike AMO's Clone, which copies them.
		/// </summary>
		public Partition Clone() { return (Partition)MemberwiseClone(); }
		public void Process(ProcessType processType, Binding source) { throw NoServer.Error(); }
	}
	public class PartitionCollection : ModelComponentCollection<Partition> { }

	public abstract class Binding
	{
		public Binding Clone() { return (Binding)MemberwiseClone(); }
	}
	public class ColumnBinding : Binding
	{
		public ColumnBinding(string tableID, string columnID) { TableID = tableID; ColumnID = columnID; }
		public string TableID { get; set; }
		public string ColumnID { get; set; }
	}
	public class DataSourceViewBinding : Binding
	{
		public DataSourceViewBinding(string dataSourceViewID) { DataSourceViewID = dataSourceViewID; }
		public string DataSourceViewID { get; set; }
	}
	public abstract class TabularBinding : Binding
	{
		public new TabularBinding Clone() { return (TabularBinding)MemberwiseClone(); }
	}
	public class TableBinding : TabularBinding
	{
		public TableBinding(string dataSourceID, string dbSchemaName, string dbTableName)
		{
			DataSourceID = dataSourceID; DbSchemaName = dbSchemaName; DbTableName = dbTableName;
		}
		public string DataSourceID { get; set; }
		public string DbSchemaName { get; set; }
		public string DbTableName { get; set; }
	}
	public class QueryBinding : TabularBinding
	{
		public QueryBinding(string dataSourceID, string queryDefinition) { DataSourceID = dataSourceID; QueryDefinition = queryDefinition; }
		public string DataSourceID { get; set; }
		public string QueryDefinition { get; set; }
	}

	public class MdxScript : MajorObject
	{
		public CommandCollection Commands { get; } = new CommandCollection();
	}
	public class MdxScriptCollection : ModelComponentCollection<MdxScript> { }
	public class Command
	{
		public Command() { }
		public Command(string text) { Text = text; }
		public string Text { get; set; }
	}
	public class CommandCollection : List<Command>
	{
		public new Command Add(Command item) { base.Add(item); return item; }
	}

	public class Role : MajorObject
	{
		public RoleMemberCollection Members { get; } = new RoleMemberCollection();
	}
	public class RoleCollection : ModelComponentCollection<Role> { }
	public class RoleMember
	{
		public RoleMember() { }
		public RoleMember(string name) { Name = name; }
		public string Name { get; set; }
		public string Sid { get; set; }
	}
	public class RoleMemberCollection : List<RoleMember>
	{
		public new RoleMember Add(RoleMember item) { base.Add(item); return item; }
	}

	public abstract class Permission : MajorObject
	{
		public string RoleID { get; set; }
		/// <summary>
		/// Like CubeDimension.Dimension, this is only stored here: it stays null unless set and
		/// does not follow RoleID, whereas in AMO a permission's Role is looked up from RoleID in
		/// the database's roles.
		/// </summary>
		public Role Role { get; set; }
		public ReadAccess Read { get; set; }
		public WriteAccess Write { get; set; }
		public ReadDefinitionAccess ReadDefinition { get; set; }
		public bool Process { get; set; }
	}
	public class PermissionCollection<T> : ModelComponentCollection<T> where T : Permission, new()
	{
		public T FindByRole(string roleID) { foreach (T p in this) if (p.RoleID == roleID) return p; return null; }
		public T GetByRole(string roleID)
		{
			T p = FindByRole(roleID);
			if (p == null) throw new AmoException("No permission for the role '" + roleID + "'.");
			return p;
		}
		public T Add(string roleID, string name, string id) { return Added(new T { RoleID = roleID, Name = name, ID = id }); }
	}
	public class DatabasePermission : Permission
	{
		public bool Administer { get; set; }
	}
	public class DatabasePermissionCollection : PermissionCollection<DatabasePermission> { }
	public class DataSourcePermission : Permission { }
	public class DataSourcePermissionCollection : PermissionCollection<DataSourcePermission> { }
	public class DimensionPermission : Permission
	{
		public AttributePermissionCollection AttributePermissions { get; } = new AttributePermissionCollection();
	}
	public class DimensionPermissionCollection : PermissionCollection<DimensionPermission> { }
	public class CubePermission : Permission
	{
		public ReadSourceDataAccess ReadSourceData { get; set; }
		public CubeDimensionPermissionCollection DimensionPermissions { get; } = new CubeDimensionPermissionCollection();
		public CellPermissionCollection CellPermissions { get; } = new CellPermissionCollection();
	}
	public class CubePermissionCollection : PermissionCollection<CubePermission> { }
	public class CubeDimensionPermission
	{
		public string CubeDimensionID { get; set; }
		/// <summary>
		/// This too is only stored and is never resolved from CubeDimensionID; in AMO it is found
		/// through the cube's dimensions.
		/// </summary>
		public CubeDimension CubeDimension { get; set; }
		public ReadAccess Read { get; set; }
		public WriteAccess Write { get; set; }
		public AttributePermissionCollection AttributePermissions { get; } = new AttributePermissionCollection();
	}
	public class CubeDimensionPermissionCollection : List<CubeDimensionPermission>
	{
		public CubeDimensionPermission Find(string cubeDimensionID) { return Find(p => p.CubeDimensionID == cubeDimensionID); }
		public CubeDimensionPermission Add(string cubeDimensionID) { CubeDimensionPermission p = new CubeDimensionPermission { CubeDimensionID = cubeDimensionID }; base.Add(p); return p; }
	}
	public class AttributePermission
	{
		public AttributePermission() { }
		public string AttributeID { get; set; }
		public string AllowedSet { get; set; }
		public string DeniedSet { get; set; }
		public string DefaultMember { get; set; }
		public string VisualTotals { get; set; }
	}
	public class AttributePermissionCollection : List<AttributePermission>
	{
		public AttributePermission Find(string attributeID) { return Find(p => p.AttributeID == attributeID); }
		public new AttributePermission Add(AttributePermission item) { base.Add(item); return item; }
	}
	public class CellPermission
	{
		public CellPermissionAccess Access { get; set; }
		public string Expression { get; set; }
	}
	public class CellPermissionCollection : List<CellPermission>
	{
		public new CellPermission Add(CellPermission item) { base.Add(item); return item; }
	}

	public class Perspective : MajorObject
	{
		public PerspectiveActionCollection Actions { get; } = new PerspectiveActionCollection();
		public PerspectiveCalculationCollection Calculations { get; } = new PerspectiveCalculationCollection();
		public PerspectiveDimensionCollection Dimensions { get; } = new PerspectiveDimensionCollection();
		public PerspectiveKpiCollection Kpis { get; } = new PerspectiveKpiCollection();
		public PerspectiveMeasureGroupCollection MeasureGroups { get; } = new PerspectiveMeasureGroupCollection();
		public TranslationCollection Translations { get; } = new TranslationCollection();
		public string DefaultMeasure { get; set; }
		/// <summary>
		/// This is a shallow copy, as with Cube.Clone: the clone shares Actions, Calculations,
		/// Dimensions, Kpis, MeasureGroups, Translations and Annotations with the original
		/// perspective, unlike AMO's Clone, which copies them.
		/// </summary>
		public Perspective Clone() { return (Perspective)MemberwiseClone(); }
	}
	public class PerspectiveCollection : ModelComponentCollection<Perspective> { }

	public class Annotation : ModelComponent { }
	public class AnnotationCollection : ModelComponentCollection<Annotation> { }
	public class Translation : ModelComponent
	{
		public int Language { get; set; }
		public string Caption { get; set; }
	}
	public class TranslationCollection : ModelComponentCollection<Translation>
	{
		public Translation Add(int language) { return Added(new Translation { Language = language }); }
	}
	public class AttributeTranslationCollection : ModelComponentCollection<AttributeTranslation>
	{
		public AttributeTranslation Add(int language) { return Added(new AttributeTranslation { Language = language }); }
	}
	public class AttributeTranslation : Translation
	{
		public DataItem CaptionColumn { get; set; }
	}
	public class PerspectiveAction : ModelComponent { }
	public class PerspectiveActionCollection : ModelComponentCollection<PerspectiveAction> { }
	public class PerspectiveCalculation : ModelComponent { }
	public class PerspectiveCalculationCollection : ModelComponentCollection<PerspectiveCalculation> { }
	public class PerspectiveDimension : ModelComponent { }
	public class PerspectiveDimensionCollection : ModelComponentCollection<PerspectiveDimension> { }
	public class PerspectiveKpi : ModelComponent { }
	public class PerspectiveKpiCollection : ModelComponentCollection<PerspectiveKpi> { }
	public class PerspectiveMeasureGroup : ModelComponent { }
	public class PerspectiveMeasureGroupCollection : ModelComponentCollection<PerspectiveMeasureGroup> { }

	public delegate void TraceEventHandler(object sender, TraceEventArgs e);
	public class TraceEventArgs : EventArgs
	{
		public TraceEventClass EventClass { get; set; }
		public TraceEventSubclass EventSubclass { get; set; }
		public string ObjectName { get; set; }
		public Type ObjectType { get; set; }
		public string TextData { get; set; }
		public long IntegerData { get; set; }
		public DateTime CurrentTime { get; set; }
		private readonly Dictionary<TraceColumn, string> _columns = new Dictionary<TraceColumn, string>();
		public string this[TraceColumn column]
		{
			get { string value; return _columns.TryGetValue(column, out value) ? value : null; }
			set { _columns[column] = value; }
		}
	}
}
