using System;
using System.Data.OleDb;
using System.Runtime.InteropServices;
namespace Ixritra.PM.Planning
{
	// An older copy of the internal Dimension stays out of the build; the built copy stands in Dimension.cs.
#if OLDER_DIMENSION_COPY
	/// <summary>
	/// Base description of a model dimension: id, type code, name, shape, backing table and column,
	/// plus the connection and schema used to query it.
	/// </summary>
	internal class Dimension
	{
		protected int _dimId;
		protected string _dimType;
		protected string _dimName;
		protected string _dimShape;
		protected string _dimTable;
		protected string _dimColName; 
		protected OleDbConnection _connection;
		protected string _schema;
		
		/// <summary>
		/// The connection is stored, not opened or owned; the caller keeps it open and disposes it.
		/// </summary>
		public Dimension(OleDbConnection connection, int dimId, string dimType, string dimName, string dimShape, string dimTable, string dimColName,string schema)
		{
			_dimId          = dimId;
			_dimType        = dimType; 
			_dimName        = dimName;
			_dimShape       = dimShape;
			_dimTable       = dimTable;
			_dimColName     = dimColName; 
			_connection     = connection;

			_schema        = schema;
		}
		public int DimId 
		{
			get
			{ 
				return _dimId; 
			}
		}
		public string DimType 
		{
			get
			{
				return _dimType;
			}
		}
		public string DimName 
		{
			get 
			{
				return _dimName;
			}
		}
		public string DimShape 
		{
			get 
			{ 
				return _dimShape;
			}
		}
		public string DimTable 
		{
			get 
			{
				return _dimTable;
			}
		}
		public string DimColName 
		{
			get 
			{
				return _dimColName;
			}
		}
		public OleDbConnection Connection
		{
			get 
			{
				return _connection;
			}
		}
	}

#endif

	//constants for the dimension types
	public struct DimensionTypeValues
	{
		/// <summary>
		/// These codes are matched against the dim_type column, so the strings must equal the
		/// stored values exactly, spelling included.
		/// </summary>
		public const string Period                  = "PERIOD";
		public const string Year                    = "YEAR";
		public const string ExchangeRate            = "EXCHANGRATE";
		public const string Schedule                = "SCHEDULE";
		public const string Currency                = "CURRENCY";
		public const string OrganizationStructure   = "ORGANIZATIONSTRUCTURE";
		public const string Version                 = "VERSION";
		public const string ExchangeRateSet         = "EXCHANGERATESET";
		public const string AccumulationMethod      = "ACCUMULATIONMETHOD";
		public const string Category                = "CATEGORY";
		public const string AdjuestedState		    = "ADJUSTEDSTATE";
	}
	public struct DimensionShapeValue
	{
		/// <summary>
		/// One-letter codes stored in the dim_shape column.
		/// </summary>
		public const string Hierarchical = "H";
		public const string Flat         = "F";
	}
	/// <summary>
	/// COM interface -- defines the public members for COM interop
	/// </summary>
	public interface ITopDownSpreadInterop
	{
		/// <summary>
		/// Arrays cross COM as C-style arrays of wide strings; callers pass connection details and
		/// a fallback exchange rate here before spreading.
		/// </summary>
		int BeginTopDownSpread( [MarshalAs(UnmanagedType.LPArray, ArraySubType=UnmanagedType.LPWStr) ] string[] dimensions, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPWStr) ] string[] weightMembers, int spreadFlags, string DSN, string schema, string user, string password, string registryInfo, double defaultExchangeRate);
		/// <summary>
		/// Spreads realValue into the cell addressed by members, one member per dimension from
		/// BeginTopDownSpread.
		/// </summary>
		int SpreadCell([MarshalAs(UnmanagedType.LPArray, ArraySubType=UnmanagedType.LPWStr) ] string[] members, double realValue);
		/// <summary>
		/// Returns the text of the most recent message, for callers that only receive integer
		/// results.
		/// </summary>
		string GetLastMessage();
		void EndTopDownSpread();
	}
}
