/*
 * Defines the native OLAP data source layer: a spreading base that picks which writeback commands
 * it accepts and fixes rounding on the commands it prepares, read-only member property metadata,
 * an abstract database holding shared connection state, and a native database built on a driver
 * connection. AleaNativeDatabase wraps one connection for its lifetime and reads catalogs, cubes
 * and unassigned dimensions from schema rowsets. Callers set ConnectionString before Connect, and
 * the cube and dimension reads need a live connection. Many query, cell and transaction members
 * return fixed null, false or pass-through results.
 */
namespace EltaNor.DatabaseObjectModel.Olap {
	using System;
	using System.Collections;
	using System.Collections.Generic;

	/// <summary>
	/// Spreading base whose subclasses accept only some writeback commands (IsSupported) and turn
	/// the prepared commands into rounded ones (PrepareFinalCommand).
	/// </summary>
	internal abstract class DorverenSpreading : Spreading {
		protected DorverenSpreading( OlapDatabase _database ) : base( _database ) { }

		/// <summary>
		/// Adds a source tuple, a rounding flag and a precision to the base command. They start as
		/// null, false and 0 until they are set.
		/// </summary>
		internal class DorverenWritebackCommand : DatasourceSpecificWritebackCommand {
			bool rounding;
			int precision;
			IList<string> sourceTuple;

			/// <summary>
			/// Protected, so only derived command types can be constructed. The three extra fields
			/// are not taken here and must be assigned through the properties.
			/// </summary>
			protected DorverenWritebackCommand(
				string cubeName,
				IList<string> destinationTuple,
				EltaNor.DatabaseInterfaces.Writeback.WritebackCommand originalCommand )
				: base( cubeName, destinationTuple, originalCommand ) { }

			public IList<string> SourceTuple { get { return sourceTuple; } set { sourceTuple = value; } }

			/// <summary>
			/// Use rounding
			/// </summary>
			public bool Rounding { get { return rounding; } set { rounding = value; } }

			/// <summary>
			/// Precision
			/// </summary>
			public int Precision { get { return precision; } set { precision = value; } }
		}

		/// <summary>
		/// Traced cases: AssistedEven distribution gives false whatever the type. Any type other
		/// than Copy gives true. A Copy command gives true only with Copying distribution, so Copy
		/// with any other distribution gives false.
		/// </summary>
		protected override bool IsSupported( EltaNor.DatabaseInterfaces.Writeback.WritebackCommand command ) {
			if( command.Distribution == EltaNor.DatabaseInterfaces.Writeback.WritebackDistribution.AssistedEven )
				return false;

			if( command.Type != EltaNor.DatabaseInterfaces.Writeback.WritebackType.Copy
				|| command.Distribution == EltaNor.DatabaseInterfaces.Writeback.WritebackDistribution.Copying )
				return true;

			return false;
		}

		/// <summary>
		/// The cast throws when the command is not a DorverenWritebackCommand. Fixed values overwrite
		/// any precision or rounding set earlier, and preparation always reports success.
		/// </summary>
		protected override bool PrepareFinalCommand( DatasourceSpecificWritebackCommand command ) {
			DorverenWritebackCommand c = (DorverenWritebackCommand)command;
			c.Precision = 6;

			c.Rounding = true;

			return true;
		}
	}

	/// <summary>
	/// Untyped ArrayList collection, so it does not restrict its elements to MemberProperty
	/// instances.
	/// </summary>
	internal class MemberProperties : ArrayList, IMemberProperties
	{
	}

	/// <summary>
	/// Metadata for one member property, fixed at construction and exposed only through getters.
	/// </summary>
	internal class MemberProperty : OlapObject, IMemberProperty
	{

		protected MemberPropertyType m_propertyType;
		protected Int64 m_maxLength;
		protected Int64 m_maxBytes;
		protected Int32 m_scale;
		protected Int32 m_precision;
		protected Type m_dataTypeOfProperty;

		/// <summary>
		/// constructor
		/// </summary>
		public MemberProperty(
			String uniqueName,
			String caption,
			String description,
			Type typeIn,
			Int64 maxLength,
			Int64 maxBytes,
			Int32 precision,
			Int32 scale,
			MemberPropertyType memberPropertyType ) : base( uniqueName, caption, description )
		{
			// Arguments are stored as given without validation. The parameter order is precision
			// then scale, so callers must not swap them.
			m_dataTypeOfProperty = typeIn;
			m_maxLength = maxLength;
			m_maxBytes = maxBytes;
			m_precision = precision;
			m_scale = scale;
			m_propertyType = memberPropertyType;
		}	// constructor

		/// <summary>
		/// Reports the MemberProperty kind so that generic OlapObject code can tell this object
		/// apart from other model objects.
		/// </summary>
		public override OlapObjectType Type { get { return OlapObjectType.MemberProperty; } }

		public Type DataType { get { return m_dataTypeOfProperty; } }

		public MemberPropertyType PropertyType { get { return m_propertyType; } }
		public Int64 MaximumLength { get { return m_maxLength; } }
		public Int64 MaximumBytes { get { return m_maxBytes; } }
		public Int32 Precision { get { return m_precision; } }
		public Int32 NumericScale { get { return m_scale; } }

	}	// class MemberProperty

}	// namespace 

namespace EltaNor.DatabaseObjectModel {
	using System;
	using System.Collections.Generic;
	using EltaNor.Common;

	using EltaNor.DatabaseObjectModel.Olap;
	using EltaNor.DatabaseInterfaces;

	/// <summary>
	/// Holds the state that every concrete database shares: owning factory, name, connection
	/// string, descriptor and last login time. Derived classes implement connection handling and
	/// disposal.
	/// </summary>
	internal abstract class Database : IDatabase, IDisposable {
		protected DatabaseFactory factory;
		protected Boolean disposed;
		protected String name;

		protected ConnectionString connectionString;

		protected DateTime lastLoginTime;

		protected Boolean reconnecting;

		protected DatabaseDescriptor descriptor;

		private IMemberProperties intrinsicMemberProperties;

		public Database( DatabaseFactory _factory, string _name ) {
			factory = _factory;
			name = _name;
			// Starts as construction time so that LastLoginTime has a value before any Connect.
			// Derived Connect implementations may restamp it.
			lastLoginTime = DateTime.Now;
		}

		public String Name { get { return name; } }

		public DatabaseDescriptor Descriptor { get { return descriptor; } }

		/// <summary>
		/// A null or empty value is ignored and the previous string is kept, so this property
		/// cannot clear a connection string once it is set.
		/// </summary>
		public ConnectionString ConnectionString { set { if ( value == null || value.IsEmpty ) { return; } connectionString = value; } get { return connectionString; } }

		public Boolean Reconnecting { set { reconnecting = value; } get { return reconnecting; } }

		/// <summary>
		/// Returns the unique name of the current catalog.
		/// </summary>
		public virtual string CatalogName { get { return null; } }

		/// <summary>
		/// Returns the names of the all the catalogs.
		/// </summary>
		public virtual System.Collections.Generic.List<CatalogDescriptor> CatalogNames { get { return null; } }

		/// <summary>
		/// Computed from the descriptor on first read and cached after that, so later descriptor
		/// changes do not affect it. If GetItems returns null, the next read calls it again.
		/// </summary>
		public IMemberProperties IntrinsicMemberProperties {
			get {
				if( intrinsicMemberProperties == null )
					intrinsicMemberProperties = IntrinsicMemberPropertiesStorage.GetItems( descriptor );
				return intrinsicMemberProperties;
			}
		}

		public DateTime LastLoginTime { get { return lastLoginTime; } }

		/// <summary>
		/// Delegates to the factory, which therefore must be set for Root and the logging calls
		/// below to work.
		/// </summary>
		public IObjectModelRoot Root { get { return factory.Root; } }

		/// <summary>
		/// Is database connected.
		/// </summary>
		public abstract bool IsConnected { get; }

		public abstract bool Connect();

		public abstract bool Disconnect();

		/// <summary>
		/// Dispose
		/// </summary>
		public abstract void Dispose();
	}

}

namespace EltaNor.DatabaseObjectModel.AleaNative {
	using System;
	using System.Collections.Generic;

	using EltaNor.Common;

	using EltaNor.DatabaseInterfaces;
	using EltaNor.DatabaseInterfaces.ODBO;
	using EltaNor.DatabaseInterfaces.AleaNative;

	using EltaNor.DatabaseObjectModel.Olap;
	using EltaNor.DatabaseObjectModel.Relational;

	/// <summary>
	/// Native OLAP database that wraps a single driver connection. It answers metadata reads
	/// through schema rowsets and returns fixed results for the other IDatabase operations.
	/// </summary>
	internal class AleaNativeDatabase : Database, IAleaNativeDatabase {
		private IAleaNativeConnection connection;

		public AleaNativeDatabase( DatabaseFactory _factory, Guid id, String _name, EltaNor.DatabaseInterfaces.IDatabaseDriver driver ) : base( _factory, _name ) {
			// The as-cast yields null when the driver returns some other connection type. The
			// constructor then throws, so connection is never null afterwards and members
			// dereference it without checks.
			connection = driver.CreateConnection( id, _name ) as IAleaNativeConnection;
			if( connection == null ) {
				throw new InvalidOperationException( "Failed to create connection" );
			}
			// The descriptor is fixed to OLAP, Alea and an unknown server version, and it is what
			// IntrinsicMemberProperties later resolves from.
			descriptor = new DatabaseDescriptor( ProviderType.Olap, ProviderDriver.Alea, ServerVersion.Unknown );
		}

		/// <summary>
		/// See <seealso cref="IAleaNativeDatabase.SpreadingHelper"/>.
		/// </summary>
		public ISpreading SpreadingHelper {
			// Always null, so callers must cope with having no spreading helper.
			get {
				return null;
			}
		}

		/// <summary>
		/// See <seealso cref="ISingleDatabase"/>.
		/// </summary>
		public override Boolean IsConnected {
			get {
				// Forwarded to the connection. Cubes, EventAgentState, UnassignedDimensions and
				// Disconnect gate on this value.
				return connection.IsConnected;
			}
		}

		/// <summary>
		/// Returns certificate fingerprint.
		/// </summary>
		public string CertificateFingerprint {
			get { return null; }
		}

		/// <summary>
		/// Returns the names of the all the catalogs.
		/// </summary>
		public override List<CatalogDescriptor> CatalogNames {
			get {
				// Returns null when there is no connection string. It returns an empty list when
				// the schema read fails or yields no rows. It does not check IsConnected first.
				if( connectionString == null || connectionString.IsEmpty )
					return null;

				// Restricts the catalog rowset to CATALOG_NAME equal to the data source. Each
				// returned row's first column, together with the data source, becomes a
				// descriptor.
				string[] restrictions = new string[] { "CATALOG_NAME" };
				string[] restrictionValues = new string[] { connectionString.DataSource };
				List<CatalogDescriptor> result = new List<CatalogDescriptor>();
				ISchemaRows rowset;
				if( connection.GetSchemaMetaData( OlapSchemaType.DBSchema_Catalogs, restrictions, restrictionValues, out rowset ) ) {
					foreach( ISchemaRow row in rowset )
						result.Add( new CatalogDescriptor( row[ 0 ], connectionString.DataSource ) );
				}
				return result;
			}
		}

		/// <summary>
		/// Always reads 0, and the setter discards assigned values.
		/// </summary>
		public int RowsetGranularity {
			get { return 0; }
			set { }
		}

		public ICubes Cubes {
			get {
				// When disconnected, a warning is logged and null returned. When connected but the
				// schema read fails, an empty collection is returned instead.
				if( !IsConnected ) {
					factory.Root.ApplicationLog.Warning( LogId.DatabaseModelException, "Cannot obtain cubes - not connected." );
					return null;
				}
				// No restriction values are passed with this array. The row indices used below
				// follow its order: 0 name, 1 caption, 2 description, 3 type.
				string[] restrictions = new string[] { 
					"CUBE_NAME", 
					"CUBE_CAPTION",
					"DESCRIPTION",
					"CUBE_TYPE"
					};
				ISchemaRows cubesRowSchema;
				AleaCubes cubes = new AleaCubes();
				if( connection.GetSchemaMetaData( OlapSchemaType.DBSchema_Cubes, restrictions, null, out cubesRowSchema ) ) {
					Olap.CubeType type;
					AleaCube aleaCube;
					foreach( ISchemaRow cubeRowSchema in cubesRowSchema ) {
						// Case-insensitive match on the type column. For example "user" maps to
						// Data, "SYSTEM" to AleaSystem, and any unlisted text to Unknown.
						if( string.Compare( "CubeAccessControl", cubeRowSchema[ 3 ], true ) == 0 )
							type = Olap.CubeType.AleaCubeAccess;
						else if( string.Compare( "DimensionAccessControl", cubeRowSchema[ 3 ], true ) == 0 )
							type = Olap.CubeType.AleaDimensionAccess;
						else if( string.Compare( "System", cubeRowSchema[ 3 ], true ) == 0 )
							type = Olap.CubeType.AleaSystem;
						else if( string.Compare( "User", cubeRowSchema[ 3 ], true ) == 0 )
							type = Olap.CubeType.Data;
						else
							type = Olap.CubeType.Unknown;

						aleaCube = new AleaCube( this, cubeRowSchema[ 0 ], cubeRowSchema[ 1 ], cubeRowSchema[ 2 ], type );
						// Cubes are keyed by their unique name in the returned collection.
						cubes.Add( aleaCube.UniqueName, aleaCube );
					}
				}
				return cubes;
			}
		}

		public EltaNor.DatabaseInterfaces.AleaNative.EventAgentState EventAgentState {
			get {
				if( !IsConnected ) {
					factory.Root.ApplicationLog.Warning( LogId.DatabaseModelException, "Cannot obtain Alea EVA state - not connected." );
					// Returns Undefined without querying the connection when disconnected.
					return EventAgentState.Undefined;
				}
				return connection.EventAgentState;
			}
		}

		public IDimensions UnassignedDimensions {
			get {
				if( !IsConnected ) {
					factory.Root.ApplicationLog.Warning( LogId.DatabaseModelException, "Cannot obtain unassigned dimensions - not connected." );
					return null;
				}
				// Index 3 is read as Int32 and cast to DimensionType, and index 4 as Int64
				// cardinality. An integer outside the enum's named values still casts, yielding an
				// unnamed enum value.
				string[] restrictions = new string[] { 
					"DIMENSION_NAME", 
					"DIMENSION_CAPTION",
					"DESCRIPTION",
					"DIMENSION_TYPE",
					"DIMENSION_CARDINALITY"
					};
				ISchemaRows dimensions;
				AleaDimensions objDimensions = new AleaDimensions();
				if( connection.GetSchemaMetaData( OlapSchemaType.DBSchema_Dimensions, restrictions, null, out dimensions ) ) {
					AleaDimension aleaDimension;
					foreach( ISchemaRow row in dimensions ) {
						aleaDimension = new AleaDimension( this, row[ 0 ], row[ 1 ], row[ 2 ], (Olap.DimensionType)row.Int32( 3 ), row.Int64( 4 ) );
						objDimensions.Add( aleaDimension.UniqueName, aleaDimension );
					}
				}
				return objDimensions;
			}
		}


		/// <summary>
		/// Connects the database.
		/// </summary>
		public override Boolean Connect() {
			// Checks run in order: disposed, empty connection string, already connected. The
			// already-connected case returns true without restamping lastLoginTime.
			if( disposed ) {
				factory.Root.ApplicationLog.Warning( LogId.DatabaseModelException, "Trying to connect relational database while driver already disposed." );
				return false;
			}

			if( connectionString == null || connectionString.IsEmpty ) {
				factory.Root.ApplicationLog.Warning( LogId.DatabaseModelException, "Trying to connect relational database with empty connection string." );
				return false;
			}

			if( connection.IsConnected )
				return true;

			// Stamped before the attempt, so LastLoginTime changes even when connection.Connect
			// fails.
			lastLoginTime = DateTime.Now;

			return connection.Connect( connectionString );
		}

		/// <summary>
		/// Disconnects the database.
		/// </summary>
		public override Boolean Disconnect() {
			// Already disconnected counts as success, and the connection is not called.
			if( !IsConnected )
				return true;

			return connection.Disconnect();
		}

		public override void Dispose() {
			// The disposed flag makes repeat calls skip disposing the connection. After disposal,
			// Connect returns false.
			if( !disposed ) {
				connection.Dispose();
				disposed = true;
			}
			// Asks the runtime not to run a finalizer for this object.
			GC.SuppressFinalize( this );
		}

		#region Not supported

		/// <summary>
		/// Members in this region ignore their inputs and return null, false or unchanged inputs.
		/// Out parameters are set to null or Unknown.
		/// </summary>
		public IMemberDataReader ExecuteQuery( string query ) { return null; }

		public IMemberDataReader ExecuteQuery( string query, CalcProperties prop ) { return null; }

		public bool ExecuteUpdateQuery( string query ) { return false; }

		public bool ExecuteQueryNoResult( string query ) { return false; }

		public void PrepareSchemaQuery( OlapObjectType type, string cube, string attribute, out OlapSchemaType schema, out Restriction[] restrictions, out string[] columns ) {
			schema = OlapSchemaType.Unknown;
			restrictions = null;
			columns = null;
		}

		public bool ExecuteSchemaQuery( OlapSchemaType schema, Restriction[] restrictions, string[] columns, string value, out string result ) {
			result = null;
			return false;
		}

		/// <summary>
		/// Uses the unique name itself as the caption. The list overload returns the same list
		/// instance it was given.
		/// </summary>
		public string GetCaptionForUniqueName( OlapObjectType type, string cube, string uniqueName ) { return uniqueName; }

		public System.Collections.Generic.List<string> GetCaptionForUniqueName( OlapObjectType type, string cube, System.Collections.Generic.List<string> uniqueNames ) {
			return uniqueNames;
		}

		/// <summary>
		/// Sets each element's caption to its own unique name through the two delegates, in
		/// enumeration order.
		/// </summary>
		public void GetCaptionForUniqueName<T>( OlapObjectType type, string cube, System.Collections.Generic.IEnumerable<T> elements, GetUniqueName<T> getUniqueName, SetCaption<T> setCaption ) {
			foreach( T element in elements )
				setCaption.Invoke( element, getUniqueName.Invoke( element ) );
		}

		/// <summary>
		/// Returns the member names list unchanged and ignores the attribute names.
		/// </summary>
		public List<string> GetAttributeForUniqueName( string cube, List<string> memberNames, List<string> attributeNames ) {
			return memberNames;
		}

		public string ValidateUniqueName( OlapObjectType type, string cube, string uniqueName ) { return null; }

		public IDataSet ExecuteDataSet( string query ) { return null; }

		public bool CanAddCalculatedMembers( string cube ) { return false; }

		public bool IsTransactionStarted { get { return false; } }
		/// <summary>
		/// No transaction is ever started, so IsTransactionStarted stays false and commit and abort
		/// report failure.
		/// </summary>
		public bool StartTransaction() { return false; }
		public bool CommitTransaction() { return false; }
		public bool AbortTransaction() { return false; }

		public bool ReadSingleCell( String cube, List<String> members, out object value, out string fmtValue, List<string> properties, out List<string> propertyValues ) {
			value = null;
			fmtValue = null;
			propertyValues = null;
			return false;
		}

		public bool WriteSingleCell( String cube, List<String> members, double value, List<string> weightMembers ) { return false; }

		public IOlapCellDataReader GetSliceCells( String cube, List<List<string>> members, List<string> cellProperties, ref Int32 cellCount ) { return null; }

		public Boolean ReadMultipleMemberGets( EltaNor.DatabaseInterfaces.MemberInfo.MemberGetParams memberGetParams ) { return false; }

		public bool ReadMemberProperties( string cube, List<string> members, List<string> properties, out List<List<string>> values ) { values = null; return false; }

		public bool PutCellNote( string cube, List<string> members, string sValue ) { sValue = null; return false; }

		public bool DeleteCellNote( string cube, List<string> members ) { return false; }

		public bool SetAttributeValue( string cube, string dim, string elementFor, string field, string valueToBeWritten ) { return false; }

		public bool RegisterCalculatedMember( string member, string cube, bool unregister ) { return false; }

		public bool CheckForCalculatedMembers( List<string> members, string cube ) { return false; }


		#endregion

		/// <summary>
		/// Both are no-ops, so refreshing or keeping the session alive has no effect on the
		/// connection.
		/// </summary>
		public void Refresh() { }
		public void KeepAlive() { }

		/// <summary>
		/// Exposes the same connection instance created in the constructor for the object's whole
		/// lifetime.
		/// </summary>
		public IAleaNativeConnection Connection {
			get { return connection; }
		}

		/// <summary>
		/// Throws on every call, so callers must use the other ReadSingleCell overload, which
		/// returns false.
		/// </summary>
		public CellProperties ReadSingleCell( string cubeName, IList<string> members, IList<string> propertyNames ) {
			throw new Exception( "Not implemented." );
		}

		/// <summary>
		/// Throws on every call regardless of the command text.
		/// </summary>
		public bool WriteCell( string xmlaCommand ) {
			throw new Exception( "Not implemented." );
		}

		/// <summary>
		/// Can execute on DM or Alea server optimized MDX functions?
		/// </summary>
		public bool CanExecuteOptimizedMDXFunctions() { return false; }

		/// <summary>
		/// Retrieves the property value of the current database (catalog).
		/// </summary>
		/// <param name="propertyName">The property name.</param>
		public string GetCatalogProperty( string propertyName ) { return null; }
	}

} // namespace EltaNor.DatabaseObjectModel.AleaNative
