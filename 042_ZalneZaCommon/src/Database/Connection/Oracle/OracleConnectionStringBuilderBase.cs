/*
 * Oracle-specific layer shared by the ADO, OLE DB and ODBC builders: typed accessors read and
 * write through the subclass's key map, which this class casts to the Oracle interface. Subclasses
 * supply the data source type, the DbConnectionStringBuilder and the key map. Output is adjusted
 * here before the base writes it.
 */
using ZalneZa.Common.Database.Connection.Internal;
using ZalneZa.Common.Database.Oracle;
using System.Data.Common;
using DataSourceDescriptionBase = ZalneZa.Common.Database.Connection.DataSourceDescriptionBase;

namespace ZalneZa.Common.Database.Connection.Oracle
{
	internal abstract class OracleConnectionStringBuilderBase : ConnectionStringBuilderBase, IOracleConnectionStringBuilder
	{
		protected OracleConnectionStringBuilderBase(OracleConnectionStringBuilderBase other)
			: base(other)
		{
		}

		protected OracleConnectionStringBuilderBase()
		{
		}

		public sealed override ProviderType ProviderType
		{
			get {return ProviderType.Oracle; }
		}

		public int DecrPoolSize
		{
			get { return GetValue<int>(OracleProperties.DecrPoolSize, "DecrPoolSize"); }
			set { SetValue(OracleProperties.DecrPoolSize, value, "DecrPoolSize"); }
		}

		public int IncrPoolSize
		{
			get { return GetValue<int>(OracleProperties.IncrPoolSize, "IncrPoolSize"); }
			set { SetValue(OracleProperties.IncrPoolSize, value, "IncrPoolSize"); }
		}

		public OracleDbaPrivilege DbaPrivilege
		{
			get { return OracleDbaPrivilege.Default; }
			set {  }
		}

		/// <summary>
		/// Hides the base property so reads and writes go through the Oracle map's Persist Security
		/// Info entry.
		/// </summary>
		public new bool PersistSecurityInfo
		{
			get { return GetValue<bool>(OracleProperties.PersistSecurityInfo, "PersistSecurityInfo"); }
			set { SetValue(OracleProperties.PersistSecurityInfo, value, "PersistSecurityInfo"); }
		}

		public new OracleDataSourceDescription DataSource
		{
			get { return (OracleDataSourceDescription)base.DataSource; }
		}

		/// <summary>
		/// Uses an as cast, so a copy that is not an Oracle builder comes back as null instead of
		/// throwing.
		/// </summary>
		public new IOracleConnectionStringBuilder DeepCopy()
		{
			return base.DeepCopy() as IOracleConnectionStringBuilder;
		}

		protected sealed override DataSourceDescriptionBase CreateDataSource(string dataSource)
		{
			return new OracleDataSourceDescription();
		}

		protected override void CoerceOutput(DbConnectionStringBuilder builder)
		{
			// Any DBA Privilege key is dropped from the output before the base writes the rest.
			if (ContainsProperty(builder, OracleProperties.DbaPrivilege))
			{
				RemoveProperty(builder, OracleProperties.DbaPrivilege);
			}

			// The ADO map leaves Provider Unsupported. The ODBC DRIVER key and the OLE DB Provider
			// key get the driver name from ConnectionStrings here.
			if (Properties.Provider != ConnectionProperty.Unsupported)
			{
				SetValue(builder, Properties.Provider, ConnectionStrings.GetProviderDriverName(DataSourceType, ProviderType, false), Properties.Provider.Name);
			}

			base.CoerceOutput(builder);
		}


		private IOracleConnectionProperties OracleProperties
		{
			get { return (IOracleConnectionProperties)Properties; }
		}
	}
}
