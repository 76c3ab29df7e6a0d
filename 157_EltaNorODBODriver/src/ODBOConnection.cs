/*
 * Represents one OLE DB for OLAP connection owned by an ODBODriver. It keeps the connection's
 * identity, state flags, native interface pointer and optional bridge, and it answers metadata
 * questions such as catalog lists, restriction positions and type mapping. The driver creates it
 * through CreateConnection and may then attach a bridge with SetConnectionBridge. Errors are
 * raised through one ReportingExceptionBuilder built in the constructor from the driver's root;
 * readers and data sets for this connection reuse it through ExceptionBuilder. The explicit
 * dispose path goes through ReleaseConnection.
 */
using System;
using System.Collections.Generic;
using EltaNor.DatabaseInterfaces.ODBO;
using EltaNor.Common;
using System.Runtime.InteropServices;
using EltaNor.Common.Exceptions;
using System.Diagnostics;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseInterfaces.Metadata;
using EltaNor.DatabaseInterfaces.MemberInfo;
using EltaNor.DatabaseInterfaces.Query;
using EltaNor.DatabaseInterfaces.ODBO.OlapMetadata;
using System.Runtime.InteropServices.ComTypes;
using System.Runtime.ExceptionServices;
using System.Resources;
using EltaNor.Common.Tools;
using EltaNor.DatabaseInterfaces.CBinding;
using EltaNor.DatabaseInterfaces.CellReading;
using EltaNor.DatabaseInterfaces.MetadataResult;
using EltaNor.DatabaseInterfaces.Query.Exceptions;

namespace EltaNor.ODBODriver
{
    public partial class ODBOConnection : IODBOConnection
    {
        private IReportingExceptionBuilder m_pExceptions;
        /// <summary>
        /// Native interface block of the open connection; CloseSharedConnection sets it back to
        /// null.
        /// </summary>
        private unsafe ODBOConnectionPtrs* m_pIntfc;
        private ODBODriver m_pDriver;
        /// <summary>
        /// Optional bridge attached after construction. It stays null when the driver has no
        /// bridge, and the finalizer-path dispose drops it.
        /// </summary>
        private IODBOConnectionBridge m_pBridge;
        private DatabaseDescriptor m_descriptor;
        private Guid m_id;
        private string m_name;
        /// <summary>
        /// Returned as it is by GetServerVersion; the constructor leaves it null.
        /// </summary>
        private string m_dbmsVersion;
        private bool m_fCOMInitialized;
        private bool m_isConnected;
        private bool m_disposed;
        /// <summary>
        /// Reported by IsTransactionStarted; both the constructor and CloseSharedConnection reset
        /// it to false.
        /// </summary>
        private bool m_fIsInTransaction;
        private bool m_bUseTM1;


        /// <summary>
        /// Extracts a locale id from the full connection string. It tries the LocaleIdentifier= key
        /// first and falls back to the LCID= key when that key is absent or not a number. Keys
        /// match without regard to case, and -1 means none was found or the connection string is
        /// null.
        /// </summary>
        private int ParseLCID(ConnectionString pConnectionString)
        {
            if (pConnectionString == null)
            {
                return -1;
            }
            int nLcidStart;
            int lcid = -1;
            // The value starts right after the 17 characters of the key and runs to the next
            // semicolon, or to the end of the string when none follows. For example, in
            // Catalog=Sales;LocaleIdentifier=1033;Timeout=5 the text 1033 is cut out and parsed.
            nLcidStart = pConnectionString.FullString.IndexOf("localeidentifier=", StringComparison.InvariantCultureIgnoreCase);
            if (nLcidStart >= 0)
            {
                int nLcidEnd = pConnectionString.FullString.IndexOf(";", nLcidStart);
                if (nLcidEnd < 0)
                {
                    nLcidEnd = pConnectionString.FullString.Length;
                }
                // int.TryParse with default styles tolerates surrounding spaces, so
                // "LocaleIdentifier= 1033 " still yields 1033. On failure TryParse leaves 0 in
                // lcid, so lcid is put back to -1 to keep -1 as the not-found mark.
                if (!int.TryParse(pConnectionString.FullString.Substring(nLcidStart + 17, nLcidEnd - nLcidStart - 17), out lcid))
                {
                    lcid = -1;
                }
            }

            // Any parsed value, 0 included, wins over an LCID= key appearing later in the string.
            if (lcid != -1)
            {
                return lcid;
            }

            // Same cut as above with the 5-character key LCID=; for example, Lcid=1049 at the end
            // of the string gives 1049.
            nLcidStart = pConnectionString.FullString.IndexOf("lcid=", StringComparison.InvariantCultureIgnoreCase);
            if (nLcidStart >= 0)
            {
                int nLcidEnd = pConnectionString.FullString.IndexOf(";", nLcidStart);
                if (nLcidEnd < 0)
                {
                    nLcidEnd = pConnectionString.FullString.Length;
                }
                if (!int.TryParse(pConnectionString.FullString.Substring(nLcidStart + 5, nLcidEnd - nLcidStart - 5), out lcid))
                {
                    lcid = -1;
                }
            }

            // Still -1 if neither key was found or neither value parsed.
            return lcid;
        }
        /// <summary>
        /// pDriver must not be null, since its Root is read here to build the exception builder.
        /// Every flag starts false, and the bridge, interface pointer and descriptor start null
        /// until later calls set them.
        /// </summary>
        public unsafe ODBOConnection(ODBODriver pDriver, Guid id, string name)
        {
            m_pDriver = pDriver;
            m_pExceptions = new ReportingExceptionBuilder<DriverExceptionFactory>(
                m_pDriver.Root,
                new DriverExceptionFactory());
            m_id = id;
            m_name = name;
            m_isConnected = false;
            m_fCOMInitialized = false;
            m_fIsInTransaction = false;
            m_pBridge = null;
            m_pIntfc = null;
            m_bUseTM1 = false;
            m_descriptor = null;
        }

        /// <summary>
        /// The explicit path hands cleanup to ReleaseConnection. The finalizer path only drops the
        /// bridge reference through DisposeHandle and leaves the native pointer untouched.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool p)
        {
            if (p)
            {
                #region Dispose.Body
                ReleaseConnection();
                #endregion Dispose.Body
            }
            else
            {
                DisposeHandle();
            }
        }

        private void DisposeHandle()
        {
            m_pBridge = null;
        }

        public virtual EltaNor.DatabaseInterfaces.IDatabaseDriver Driver
        {
            get
            {
                return m_pDriver;
            }
        }

        public virtual Guid ID
        {
            get
            {
                return m_id;
            }
        }

        public virtual string Name
        {
            get
            {
                return m_name;
            }
        }

        public virtual bool IsConnected
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return m_isConnected;
            }
        }

        /// <summary>
        /// ODBODriver.CreateConnection passes the bridge through an as-cast, so this can receive
        /// null when the bridge is not an IODBOConnectionBridge.
        /// </summary>
        public void SetConnectionBridge(IODBOConnectionBridge pBridge)
        {
            m_pBridge = pBridge;
        }

        /// <summary>
        /// Asks GetSchemaMetaData for the catalogs schema rowset, restricted to the single column
        /// CATALOG_NAME. Each returned row becomes a CatalogDescriptor named by that column, with
        /// null as its second argument. The list stays empty when the call reports false or the
        /// rowset has no rows.
        /// </summary>
        public virtual List<CatalogDescriptor> GetCatalogsAndDataSources(ConnectionString connectionString)
        {
            List<CatalogDescriptor> result = new List<CatalogDescriptor>();
            ISchemaRows cDBCatalogs = null;
            cDBCatalogs = null;
            string[] columnsCatalog = new string[1];
            columnsCatalog[0] = "CATALOG_NAME";
            if (GetSchemaMetaData(OlapSchemaType.OLAP_CATALOGS, columnsCatalog, null, out cDBCatalogs))
            {
                int i = 0;
                if (i < cDBCatalogs.Count)
                {
                    do
                    {
                        ISchemaRow row = cDBCatalogs[i];
                        result.Add(new CatalogDescriptor(row[0], null));
                        i++;
                    }
                    while (i < cDBCatalogs.Count);
                }
            }
            return result;
        }

        /// <summary>
        /// Gives null unless m_dbmsVersion was set after construction.
        /// </summary>
        public virtual string GetServerVersion()
        {
            return m_dbmsVersion;
        }

        /// <summary>
        /// Translates a logical restriction column into its ordinal position for the given schema
        /// rowset. DB_NAME is 0 and DB_CATALOG is 2 wherever they are accepted, and no case yields
        /// 1. Any schema and column pair not listed throws with the same Wrong SCHEMA_TYPE message,
        /// even when only the column is wrong; for example, OLAP_CUBES with DB_LEVEL_NAME throws.
        /// </summary>
        public int GetColumnNumberForRestriction(OlapSchemaType schema, RestrictionColumnName column)
        {
            int result;
            switch (schema)
            {
                case OlapSchemaType.OLAP_CUBES:
                    switch (column)
                    {
                        case RestrictionColumnName.DB_NAME:
                            result = 0;
                            break;
                        case RestrictionColumnName.DB_CATALOG:
                            result = 2;
                            break;
                        default:
                            throw m_pExceptions.Create("ODBOConnection::GetColumnNumberForRestriction : Wrong SCHEMA_TYPE");
                    }
                    break;
                case OlapSchemaType.OLAP_DIMENSIONS:
                    switch (column)
                    {
                        case RestrictionColumnName.DB_NAME:
                            result = 0;
                            break;
                        case RestrictionColumnName.DB_CATALOG:
                            result = 2;
                            break;
                        // Dimension restrictions continue at 3 for the name and 4 for the unique
                        // name.
                        case RestrictionColumnName.DB_DIMENSION_NAME:
                            result = 3;
                            break;
                        case RestrictionColumnName.DB_DIMENSION_UNIQUE_NAME:
                            result = 4;
                            break;
                        default:
                            throw m_pExceptions.Create("ODBOConnection::GetColumnNumberForRestriction : Wrong SCHEMA_TYPE");
                    }
                    break;
                case OlapSchemaType.OLAP_HIERARCHIES:
                    switch (column)
                    {
                        case RestrictionColumnName.DB_NAME:
                            result = 0;
                            break;
                        case RestrictionColumnName.DB_CATALOG:
                            result = 2;
                            break;
                        // Hierarchies run dimension unique name, hierarchy name and hierarchy
                        // unique name from 3 to 5.
                        case RestrictionColumnName.DB_DIMENSION_UNIQUE_NAME:
                            result = 3;
                            break;
                        case RestrictionColumnName.DB_HIERARCHY_NAME:
                            result = 4;
                            break;
                        case RestrictionColumnName.DB_HIERARCHY_UNIQUE_NAME:
                            result = 5;
                            break;
                        default:
                            throw m_pExceptions.Create("ODBOConnection::GetColumnNumberForRestriction : Wrong SCHEMA_TYPE");
                    }
                    break;
                case OlapSchemaType.OLAP_LEVELS:
                    switch (column)
                    {
                        case RestrictionColumnName.DB_NAME:
                            result = 0;
                            break;
                        case RestrictionColumnName.DB_CATALOG:
                            result = 2;
                            break;
                        // Levels run dimension, hierarchy, level name and level unique name from 3
                        // to 6.
                        case RestrictionColumnName.DB_DIMENSION_UNIQUE_NAME:
                            result = 3;
                            break;
                        case RestrictionColumnName.DB_HIERARCHY_UNIQUE_NAME:
                            result = 4;
                            break;
                        case RestrictionColumnName.DB_LEVEL_NAME:
                            result = 5;
                            break;
                        case RestrictionColumnName.DB_LEVEL_UNIQUE_NAME:
                            result = 6;
                            break;
                        default:
                            throw m_pExceptions.Create("ODBOConnection::GetColumnNumberForRestriction : Wrong SCHEMA_TYPE");
                    }
                    break;
                case OlapSchemaType.OLAP_MEASURES:
                    switch (column)
                    {
                        case RestrictionColumnName.DB_NAME:
                            result = 0;
                            break;
                        case RestrictionColumnName.DB_CATALOG:
                            result = 2;
                            break;
                        case RestrictionColumnName.DB_MEASURE_NAME:
                            result = 3;
                            break;
                        case RestrictionColumnName.DB_MEASURE_UNIQUE_NAME:
                            result = 4;
                            break;
                        default:
                            throw m_pExceptions.Create("ODBOConnection::GetColumnNumberForRestriction : Wrong SCHEMA_TYPE");
                    }
                    break;
                case OlapSchemaType.OLAP_PROPERTIES:
                    switch (column)
                    {
                        case RestrictionColumnName.DB_NAME:
                            result = 0;
                            break;
                        case RestrictionColumnName.DB_CATALOG:
                            result = 2;
                            break;
                        case RestrictionColumnName.DB_DIMENSION_UNIQUE_NAME:
                            result = 3;
                            break;
                        case RestrictionColumnName.DB_HIERARCHY_UNIQUE_NAME:
                            result = 4;
                            break;
                        case RestrictionColumnName.DB_LEVEL_UNIQUE_NAME:
                            result = 5;
                            break;
                        // Property positions skip 6: level unique name is 5, property type is 7
                        // and property name is 8.
                        case RestrictionColumnName.DB_PROPERTY_TYPE:
                            result = 7;
                            break;
                        case RestrictionColumnName.DB_PROPERTY_NAME:
                            result = 8;
                            break;
                        default:
                            throw m_pExceptions.Create("ODBOConnection::GetColumnNumberForRestriction : Wrong SCHEMA_TYPE");
                    }
                    break;
                case OlapSchemaType.OLAP_MEMBERS:
                    switch (column)
                    {
                        case RestrictionColumnName.DB_NAME:
                            result = 0;
                            break;
                        case RestrictionColumnName.DB_CATALOG:
                            result = 2;
                            break;
                        case RestrictionColumnName.DB_DIMENSION_UNIQUE_NAME:
                            result = 3;
                            break;
                        case RestrictionColumnName.DB_HIERARCHY_UNIQUE_NAME:
                            result = 4;
                            break;
                        case RestrictionColumnName.DB_LEVEL_UNIQUE_NAME:
                            result = 5;
                            break;
                        // Member positions do not follow the order of the cases: level number is
                        // 6, member name 7, member unique name 8 and member type 9.
                        case RestrictionColumnName.DB_LEVEL_NUMBER:
                            result = 6;
                            break;
                        case RestrictionColumnName.DB_MEMBER_UNIQUE_NAME:
                            result = 8;
                            break;
                        case RestrictionColumnName.DB_MEMBER_TYPE:
                            result = 9;
                            break;
                        case RestrictionColumnName.DB_MEMBER_NAME:
                            result = 7;
                            break;
                        default:
                            throw m_pExceptions.Create("ODBOConnection::GetColumnNumberForRestriction : Wrong SCHEMA_TYPE");
                    }
                    break;
                case OlapSchemaType.OLAP_SETS:
                    switch (column)
                    {
                        case RestrictionColumnName.DB_NAME:
                            result = 0;
                            break;
                        case RestrictionColumnName.DB_CATALOG:
                            result = 2;
                            break;
                        case RestrictionColumnName.DB_SET_NAME:
                            result = 3;
                            break;
                        case RestrictionColumnName.DB_SET_SCOPE:
                            result = 4;
                            break;
                        default:
                            throw m_pExceptions.Create("ODBOConnection::GetColumnNumberForRestriction : Wrong SCHEMA_TYPE");
                    }
                    break;
                case OlapSchemaType.OLAP_MEASUREGROUPS:
                    // Measure groups accept only the catalog restriction, at 2.
                    if (column != RestrictionColumnName.DB_CATALOG)
                    {
                        throw m_pExceptions.Create("ODBOConnection::GetColumnNumberForRestriction : Wrong SCHEMA_TYPE");
                    }
                    result = 2;
                    break;
                case OlapSchemaType.OLAP_KPIS:
                    switch (column)
                    {
                        case RestrictionColumnName.DB_NAME:
                            result = 0;
                            break;
                        case RestrictionColumnName.DB_CATALOG:
                            result = 2;
                            break;
                        default:
                            throw m_pExceptions.Create("ODBOConnection::GetColumnNumberForRestriction : Wrong SCHEMA_TYPE");
                    }
                    break;
                case OlapSchemaType.OLAP_COLUMNS:
                    // The columns rowset accepts only DB_COLUMN_NAME, at 0.
                    if (column != RestrictionColumnName.DB_COLUMN_NAME)
                    {
                        throw m_pExceptions.Create("ODBOConnection::GetColumnNumberForRestriction : Wrong SCHEMA_TYPE");
                    }
                    result = 0;
                    break;
                default:
                    throw m_pExceptions.Create("ODBOConnection::GetColumnNumberForRestriction : Wrong SCHEMA_TYPE");
            }
            return result;
        }

        public virtual void SetDatabaseDescriptor(DatabaseDescriptor descriptor)
        {
            // Replaces any earlier descriptor; null is stored as given.
            m_descriptor = descriptor;
        }

        public virtual Type ResolveDBType(int dbType)
        {
            // Delegates the numeric database type code to DBTypeConverter.dbTypeToManaged to get
            // the matching CLR type.
            return DBTypeConverter.dbTypeToManaged(dbType);
        }

        public virtual bool IsTransactionStarted
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return m_fIsInTransaction;
            }
        }

        /// <summary>
        /// Resets only this object's own state. It forgets the native interface pointer, clears the
        /// connected and transaction flags, and reports success in every case; nothing is released
        /// through the pointer here.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool CloseSharedConnection()
        {
            m_pIntfc = null;
            m_isConnected = false;
            m_fIsInTransaction = false;
            return true;
        }

        public IObjectModelRoot Root
        {
            get
            {
                // Forwards to the owning driver's root, the same root used to build the exception
                // builder.
                return m_pDriver.Root;
            }
        }

        public IReportingExceptionBuilder ExceptionBuilder
        {
            get
            {
                // Shared with the readers and data sets created for this connection, so their
                // errors go through the same builder.
                return m_pExceptions;
            }
        }

        public virtual SimpleMemberInfoResult ReadMembersInfo(MemberGetParams memberGetParams)
        {
            Debug.Assert(false, "Isn't implemented for ODBO driver");
            return new SimpleMemberInfoResult();
        }

        /// <summary>
        /// Runs the explicit path, which calls ReleaseConnection, and suppresses finalization so
        /// the finalizer path does not follow.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
