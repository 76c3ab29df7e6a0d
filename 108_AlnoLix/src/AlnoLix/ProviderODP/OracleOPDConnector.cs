/*
 * Connects the server layer to an Oracle database through ODP.NET: one instance owns a single
 * OracleConnection, at most one open OracleTransaction, two lookup tables of large-text and
 * boolean properties, and a cached command timeout. Init must run first, because it creates and
 * opens the connection that every query method uses. Most members follow one pattern: build an
 * OracleCommand or OracleDataAdapter on that connection, take the timeout from GetCommandTimeout,
 * add parameters in order, execute, turn an OracleException into a DWCoreDatabaseException, and
 * release the objects through OracleExtensions.DisposeAll. ListOfObjects fills the property
 * lookups that CreateSqlCommand reads when it binds string columns.
 */
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.Text;
using AlnoLix.Global;
using AlnoLix.ServerAPI.Provider;
using AlnoLix.ServerAPI.Database;
using Oracle.DataAccess;
using Oracle.DataAccess.Client;
using Oracle.DataAccess.Types;
using AlnoLix.Tools;
using AlnoLix.Tools.Configuration;
using AlnoLix.ServerAPI;
using ZalneZa.Common;
using ZalneZa.Common.Application;

namespace AlnoLix.ProviderODP
{
	/// <summary>
	/// Summary description for OracleOPDConnector.
	/// </summary>
	sealed class OracleOPDConnector : IDatabaseConnector, AlnoLix.ServerAPI.Database.IDbTransaction, IDatabaseProtocol, IDatabaseCreateExtended, IImplementConnectionStringBuilder
	{
		#region "Private variables"
		///<summary>containes the connection to the database</summary>
		private OracleConnection m_Connection;
		///<summary>containes the active transaction on the database</summary>
		private OracleTransaction m_Transaction;
		///<summary>Stores the culture for the current connection</summary>
		private string m_Culture = string.Empty;
		/// <summary>
		/// Holds the connection string after the OracleConnectionStringBuilder has rewritten it.
		/// The constructor with a string or the ConnectionString setter sets it, and Init reads it
		/// when it creates the connection. The default constructor leaves it null.
		/// </summary>
		private string m_ConnectionString = string.Empty;
        /// <summary>
        /// Last timeout read from sObjSetting by GetCommandTimeout. It starts at 0 and keeps its
        /// last value when the settings row or table is absent, so every command gets a defined
        /// number.
        /// </summary>
        private int m_commandTimeout;
        // StringHashTable containing various objecttypes with a xml column
        private Hashtable m_slXMls = new Hashtable(30);
        // StringHashTable containing various objecttypes with a boolean column
        private Hashtable m_slBooleans = new Hashtable(50);
        /// <summary>
        /// Starts true so that the first GetCommandTimeout call reads the value from the database.
        /// SetCommandTimeout sets it true again after writing, which forces a fresh read.
        /// </summary>
        private bool m_commandTimeoutChanged = true;
		#endregion
		
		#region "Constructor"
		/// <summary>
		/// A connector made this way has no connection string. ConnectionString must be set before
		/// Init, because Init passes the stored string straight to the OracleConnection
		/// constructor.
		/// </summary>
		public OracleOPDConnector() 
		{ 
			this.m_ConnectionString = null;
		}
		
		/// <summary>
		/// The string goes through the same builder round trip as the ConnectionString setter, so
		/// both ways of building the object store the same form of the string.
		/// </summary>
		public OracleOPDConnector(string Connection) 
		{
            this.m_ConnectionString = ((OracleConnectionStringBuilder)this.GetConnectionStringBuilder(Connection)).ToString(true);
		}
		#endregion

        #region IDatabaseConnector Members

        /// <summary>
        /// Stores the culture and then makes sure a connection exists and is open. The connection
        /// is created only once and reused by later Init calls until Close drops it. It is reopened
        /// only when its state is exactly Closed.
        /// </summary>
        public void Init( string culture )
        {
		    //get the culture
			this.m_Culture = culture;

			//do we need to build the new connection??	
			try
			{
				// Close sets the field back to null, so an Init call after Close builds a new
				// connection from m_ConnectionString.
				if (this.m_Connection == null)
				{
					this.m_Connection = new OracleConnection(this.m_ConnectionString);
				}
				//do we need to open the connection?
				if ( this.m_Connection.State == ConnectionState.Closed )
				{
					this.m_Connection.Open();
				}
			}
			catch (OracleException e)
			{
               // Five known error numbers each map to their own exception type, and these
               // exceptions carry no inner exception. Any other Oracle error is wrapped with both
               // converted forms of the message from ODPErrorConversion.
               int errorNumber = e.Number;
                switch (errorNumber)
                {
                    case 12500:
					    throw new DWCoreOracleStoppedOrPausedException();
                    case 1017:
					    throw new DWCoreOracleWrongUsernamePasswordException();
                    case 28000:
					    // Two cases share this line: 28000 throws the locked-account exception and
					    // 12541 throws the listener exception.
					    throw new DWCoreOracleAccountIsLockedException(); case 12541: throw new DWCoreOracleListenerIsNotSetException();
                    case 12154:
                        throw new DWCoreOracleServicenameIsNotSetException();
                    default:
                        throw new DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
                }
			}
			catch(Exception e)
			{
				// Failures that are not OracleException are wrapped so that callers only have to
				// catch the DWCore types. The original exception is kept as the inner exception.
				throw new DWCoreException(e.Message, e); 
			}
        }

		
		/// <summary>
		/// The same enum value is returned whatever server version the connection reaches.
		/// </summary>
		public DatabaseProviderType GetProviderType()
		{
			return DatabaseProviderType.Oracle9i;
		}

		/// <summary>
		/// Builds a description from the provider type name followed by every banner row of
		/// sys.v_$version, joined with ";". Two banner rows "A" and "B" give "Oracle9iA;B", because
		/// no separator is placed between the type name and the first banner.
		/// </summary>
		public string GetProviderInformation()
		{
			string providerInformation = this.GetProviderType().ToString();

            string sql = "select banner from sys.v_$version";
            using (DataTable table = this.RunSql(sql))
            {
                // RunSql returns a table or throws, so a failed version query propagates as a
                // DWCore exception and is not turned into a shorter result.
                if (table != null && table.Columns.Count > 0)
                {
                    StringBuilder builder = new StringBuilder();
                    foreach (DataRow row in table.Rows)
                    {
                        if (builder.Length > 0)
                        {
                            builder.Append(";");
                        }
                        builder.Append(row[0].ToString());
                    }
                    providerInformation += builder.ToString();
                }
            }
			return providerInformation;
		}

		/// <summary>
		/// Returns null when there is no open connection or when the session language matches no
		/// neutral culture.
		/// </summary>
		public CultureInfo GetDatabaseLanguage()
		{
			CultureInfo ret = null;

			if (this.Connected())
			{
				using (OracleGlobalization sessInfo = m_Connection.GetSessionInfo())
				{
					string language = sessInfo.Language;
					// Oracle names the language (AMERICAN, GERMAN, FRENCH, ...), not a culture: AMERICAN is
					// US English, any other name is matched to a neutral culture's English name, else null.
					ret = string.Equals(language, "AMERICAN", StringComparison.OrdinalIgnoreCase) ? new CultureInfo("en-US")
						: Array.Find(CultureInfo.GetCultures(CultureTypes.NeutralCultures),
							c => string.Equals(c.EnglishName, language, StringComparison.OrdinalIgnoreCase));
				}
			}
			// ret is still null here when the connection was not open.
			return ret;
		}
        /// <summary>
        /// Rolls back any open transaction, then closes and disposes the connection. If the
        /// connection is not open, it is neither closed nor disposed, but the reference is still
        /// dropped.
        /// </summary>
        public void Close()
		{
			//if the connection exists, close it and dispose it
            if (this.m_Connection != null)
            {
                if ((m_Connection.State & ConnectionState.Open) == ConnectionState.Open)
                {
                    // The rollback has to come before Close. RollbackTransaction only acts while
                    // Connected() is true, so after Close it would do nothing, m_Transaction would
                    // stay set, and BeginTransaction would later refuse to start a new
                    // transaction.
                    this.RollbackTransaction();
                    this.m_Connection.Close();
                    this.m_Connection.Dispose();
                }
				//release reference!
                this.m_Connection = null;
            }
		}
        /// <summary>
        /// Only the Open flag is tested, so a missing connection or a closed one both count as not
        /// connected.
        /// </summary>
        public bool Connected()
		{
			//default not connected
			bool ret = false;

            if (this.m_Connection != null)
            {
                // The bitwise test ignores extra state flags and checks only whether Open is set.
                ret = (m_Connection.State & ConnectionState.Open) == ConnectionState.Open;
            }

			return ret;
		}

        /// <summary>
        /// The getter returns the stored string passed through the Encrypt extension, not the plain
        /// text. The setter takes a plain string and stores the rewritten builder form.
        /// </summary>
        public string ConnectionString { get { return m_ConnectionString.Encrypt(); } set { m_ConnectionString = ((OracleConnectionStringBuilder)this.GetConnectionStringBuilder(value)).ToString(true); } }


        /// <summary>
        /// RunSql, RunSqlScalar, RunSqlVoid, CallSPtoDataTable and GetCommandTimeout replace the
        /// #NOLOCKHINT# marker with this value. Because it is empty, the marker simply disappears
        /// from Oracle SQL.
        /// </summary>
        public string NoLockHint
		{
			get{return string.Empty;}
		}

        /// <summary>
        /// Get the date/time according to the database server in UTC format.
        /// </summary>
        /// <returns>The date/time according to the database server in UTC format.</returns>
		public DateTime GetDbDate()
		{
			//create the sql string
			string sql = "select CAST(SYS_EXTRACT_UTC(SYSTIMESTAMP) AS DATE) from dual";

			// SYS_EXTRACT_UTC converts the server's current timestamp to UTC, whatever the
			// server's own time zone. An empty result falls back to the client's UTC now.
			using (DataTable table = this.RunSql(sql))
			{
				//return SYS_EXTRACT_UTC(SYSTIMESTAMP)=UTC now. We need this because other
				//providers may be empty instead of UTC now, but we need always UTC now!
				//return the datatime value in UTC
				if (table.Rows.Count > 0)
					return (DateTime)table.Rows[0][0];
				else
					return DateTime.UtcNow;
			}
		}

		/// <summary>
		/// A plain accessor for the culture that Init also sets.
		/// </summary>
		public string Culture
		{
			get
			{	return this.m_Culture;}
			set
			{	this.m_Culture = value;}
		}

		/// <summary>
		/// Get the name of the database
		/// </summary>
		/// <returns>the database name</returns>
		public string DbName()
		{
			// Returns the session's current schema from SYS_CONTEXT, trimmed. It returns an empty
			// string when the connection is not open or when the scalar query gives no row.
			if (this.Connected())
			{
				string name = string.Empty, sql= string.Empty;
				try
				{
					sql = "SELECT SYS_CONTEXT('USERENV', 'CURRENT_SCHEMA') as SCHEMANAME FROM DUAL";
                    // RunSqlScalar returns null when the query yields no row, and the next check
                    // turns that into an empty string before Trim.
                    name = (string)this.RunSqlScalar(sql);
                    if (name == null)
                        name = string.Empty;
                    name = name.Trim();
				}
				catch (System.Exception e)
				{
					// Rethrows whatever RunSqlScalar or the cast raised, so callers see the DWCore
					// exception types that RunSqlScalar produces.
					throw e;
				}
				return name;
			}
			return string.Empty; //no connected
		}
		
		/// <summary>
		/// Get the name of the server
		/// </summary>
		/// <returns>the server name</returns>
		public string ServerName()
		{
			// Reads DB_NAME from the session context, trims it, and returns an empty string when
			// the connection is not open or there is no row.
			if (this.Connected())
			{
				string name = string.Empty, sql= string.Empty;
				try
				{
					sql = "SELECT SYS_CONTEXT ('USERENV', 'DB_NAME') FROM DUAL";
                    // A null result becomes an empty string, the same as in DbName.
                    name = (string)this.RunSqlScalar(sql);
                    if (name == null)
                        name = string.Empty;
                    name = name.Trim();
				}
				catch (System.Exception e)
				{
					throw e;
				}
				return name;
			}
			return string.Empty; //no connected
		}
		
		/// <summary>
		/// Reconnect if connection is broken
		/// </summary>
		/// <returns>True is succesful, false if failed</returns>
		public bool ReConnect()
		{
			// Uses m_Connection directly, so Init must have created it. Only a connection in the
			// Closed state is reopened. The return value is whatever Connected() reports
			// afterwards.
			try
			{
				if (this.m_Connection.State == ConnectionState.Closed)
				{
					this.m_Connection.Open();
				}
				return this.Connected(); 
			}
			catch (OracleException e)
			{
				// Here every Oracle error is wrapped generically. The special mapping of known
				// error numbers exists only in Init.
				throw new DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
			}
			catch(Exception e)
			{
				throw new DWCoreException(e.Message, e); 
			}
		}


		/// <summary>
		/// Passes one user ID and a list of application IDs to dwretrieval.setregappuser. All IDs
		/// are sent as upper-case GUID strings.
		/// </summary>
		public void RegisterApplicationInternalUser(Guid internalUserId, Guid[] applicationIDs)
		{
			OracleCommand cmd = null;
			try
			{
				cmd = new OracleCommand("dwretrieval.setregappuser", this.m_Connection);
				cmd.CommandTimeout = this.GetCommandTimeout();
				cmd.CommandType = System.Data.CommandType.StoredProcedure;

				OracleParameter param = cmd.Parameters.Add("pUser", OracleDbType.Varchar2);
				param.Direction = System.Data.ParameterDirection.Input;
				param.Value = internalUserId.ToString().ToUpper();

				param = cmd.Parameters.Add("pRegApps", OracleDbType.Varchar2);
				param.Direction = System.Data.ParameterDirection.Input;

				StringBuilder builder = new StringBuilder();
				// Joins the IDs with commas and no spaces. Two IDs give "ID1,ID2", and an empty
				// array sends an empty string.
				for (int i = 0; i < applicationIDs.Length; i++)
				{
					if (i != 0)
						builder.Append(",");
					builder.Append(applicationIDs[i].ToString().ToUpper());
				}
				param.Value = builder.ToString();

				try
				{
					cmd.ExecuteNonQuery();
				}
				catch (OracleException e)
				{
					throw new DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
				}
				catch (Exception e)
				{
					throw new DWCoreException(e.Message, e);
				}
			}
			finally
			{
				if (cmd != null)
				{
					// The command is released in finally whether the call succeeded or threw.
					OracleExtensions.DisposeAll(cmd);
				}
			}
		}

		/// <summary>
		/// Registers a new internal user.
		/// Returns the ID of the new internal user.
		/// </summary>
		/// <param name="userName">the Name of the current Windows user</param>
		/// <param name="authobjs">SQL string to update the AuthObjCnt
        /// e.g.: "UPDATE sAuthObj SET AuthObjCnt= ((SELECT COUNT(*) FROM sInternalUser WHERE sInternalUser.AuthProviderValue='" + internalAuthProviderType.ToString() + "')+1) WHERE sAuthObj.IDAuthObj='" + GetStringNullCheck(SsoDefinition.InternalDistinguishedName) + "';";</param>
		/// <param name="newObjectId">Proposed new object ID</param>
		/// <param name="authProviderType">Id of internal authentication provider</param>
		/// <returns>The ID associated with the user</returns>
		public Guid RegisterInternalUser(string userName, string authobjs, Guid newObjectId, Guid authProviderType)
		{
            // First calls the helper without fallback, which runs dwretrieval.getinternaluserid3
            // with the pSSOType parameter. Only error 6550 leads to a second attempt.
            try
            {
                return RegisterInternalUserHelper(userName, authobjs, newObjectId, authProviderType, false);
            }
            catch (OracleException oex)
            {
                // The helper lets 6550 through as a raw OracleException, which is why it can be
                // caught here. Any other number has already been wrapped into a DWCore exception
                // and does not reach this handler.
                if (oex.Number == 6550)
                {
                    // The retry runs inside the catch block, so a 6550 from the fallback call
                    // leaves this method as a raw OracleException.
                    return RegisterInternalUserHelper(userName, authobjs, newObjectId, authProviderType, true);
                }
                else
                {
                    throw oex;
                }
            }
		}

        /// <summary>
        /// Calls one of two stored procedures and parses the output text as a Guid. The fallback
        /// flag picks the procedure and decides whether pSSOType is bound.
        /// </summary>
        private Guid RegisterInternalUserHelper(string UserName, string Authobjs, Guid NewObjectID, Guid AuthProviderType, bool fallback)
        {
            string sqlGetInternalUserId;
            if (fallback)
            {
                sqlGetInternalUserId = "dwretrieval.getinternaluserid2";
            }
            else
            {
                sqlGetInternalUserId = "dwretrieval.getinternaluserid3";
            }
            OracleCommand cmd = null;
            try
            {
                cmd = new OracleCommand(sqlGetInternalUserId, this.m_Connection);
                cmd.CommandTimeout = this.GetCommandTimeout();
                cmd.CommandType = System.Data.CommandType.StoredProcedure;

                OracleParameter param = cmd.Parameters.Add("pUser", OracleDbType.Varchar2);
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = UserName;

                param = cmd.Parameters.Add("pAuthObjs", OracleDbType.Varchar2);
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = Authobjs;

                param = cmd.Parameters.Add("pNewID", OracleDbType.Char, 36);
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = NewObjectID.ToString().ToUpper();

                // With fallback set, pSSOType is not added, so getinternaluserid2 is called with
                // one parameter fewer and AuthProviderType is ignored.
                if (!fallback)
                {
                    param = cmd.Parameters.Add("pSSOType", OracleDbType.Char, 36);
                    param.Direction = System.Data.ParameterDirection.Input;
                    param.Value = AuthProviderType.ToString().ToUpper();
                }

                // The output is read as text of up to 100 characters and parsed with new Guid.
                // Text that is not a GUID raises FormatException, which the generic catch wraps as
                // a DWCoreException.
                param = cmd.Parameters.Add("pResult", OracleDbType.Varchar2, 100);
                param.Direction = System.Data.ParameterDirection.Output;

                try
                {
                    cmd.ExecuteNonQuery();

                    string sID = param.Value.ToString();
                    return new Guid(sID);
                }
                catch (OracleException e)
                {
                    // 6550 is rethrown unchanged so that RegisterInternalUser can recognise it by
                    // number. Every other Oracle error is wrapped here.
                    if (e.Number == 6550)
                        throw e;
                    throw new DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
                }
                catch (Exception e)
                {
                    throw new DWCoreException(e.Message, e);
                }
            }
            finally
            {
                if (cmd != null)
                {
                    OracleExtensions.DisposeAll(cmd);
                }
            }
        }

		/// <summary>
		/// Pre-Registers a new official user in the database.
		/// Returns the ID of the new pre-registered user.
		/// </summary>
		/// <param name="identifier">unique identifier of the new user</param>
		/// <param name="userName">name of the user</param>
		/// <param name="newObjectId">proposed new object-id</param>
		/// <param name="authObjType">Type Ssoval1 definition</param>
		/// <param name="authObjName">The name of the authentication object.</param>
		/// <param name="ssoType">an sso Type</param>
		/// <param name="userId">the current user</param>
		/// <returns>the ID of the new preregister user</returns>
		public Guid RegisterOfficialUser(string identifier, string userName, Guid newObjectId, Guid authObjType, string authObjName, Guid ssoType, string userId)
		{
			// Calls dwretrieval.getofficialuserid2 with seven inputs and parses its text output as
			// the new user's Guid. The userId string is upper-cased before the inner try, so a
			// null userId throws a NullReferenceException that is not wrapped.
			OracleCommand cmd = null;
			try
			{
				cmd = new OracleCommand("dwretrieval.getofficialuserid2", this.m_Connection);
				cmd.CommandTimeout = this.GetCommandTimeout();
				cmd.CommandType = System.Data.CommandType.StoredProcedure;

				OracleParameter param;
				param = cmd.Parameters.Add("pUser", OracleDbType.Varchar2);
				param.Direction = System.Data.ParameterDirection.Input;
				param.Value = identifier;

				param = cmd.Parameters.Add("pName", OracleDbType.Varchar2);
				param.Direction = System.Data.ParameterDirection.Input;
				param.Value = userName;

				param = cmd.Parameters.Add("pAuthType", OracleDbType.Char, 36);
				param.Direction = System.Data.ParameterDirection.Input;
				param.Value = authObjType.ToString().ToUpper();

				param = cmd.Parameters.Add("pInternalUserID", OracleDbType.Char, 36);
				param.Direction = System.Data.ParameterDirection.Input;
				param.Value = userId.ToUpper();

				param = cmd.Parameters.Add("pNewID", OracleDbType.Char, 36);
				param.Direction = System.Data.ParameterDirection.Input;
				param.Value = newObjectId.ToString().ToUpper();

				param = cmd.Parameters.Add("pSSOType", OracleDbType.Char, 36);
				param.Direction = System.Data.ParameterDirection.Input;
				param.Value = ssoType.ToString().ToUpper();

				param = cmd.Parameters.Add("pAuthTypeName", OracleDbType.Varchar2);
				param.Direction = System.Data.ParameterDirection.Input;
				param.Value = authObjName;

                param = cmd.Parameters.Add("pResult", OracleDbType.Varchar2, 100);
                param.Direction = System.Data.ParameterDirection.Output;

				try
				{
					cmd.ExecuteNonQuery();

					//return the id as guid
					string sID = param.Value.ToString(); 
					// Text in pResult that is not a GUID ends in the generic catch below as a
					// DWCoreException.
					return new Guid(sID); 
				}
				catch (OracleException e)
				{
					throw new DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
				}
				catch (Exception e)
				{
					throw new DWCoreException(e.Message, e); 
				}
			}
			finally
			{
				if (cmd != null)
				{
					OracleExtensions.DisposeAll(cmd);
				}
			}
		}

		/// <summary>
		/// Register an internal object
		/// </summary>
		/// <param name="id">the id of the internal user</param>
		/// <param name="authObjs">SQL string to update the AuthObjCnt</param>
		/// <param name="authProviderType">The authorization provider type. This is the ID of the 'Internal' authentication provider.</param>
		/// <returns>The internal user id.</returns>
		public Guid RegisterInternalAuthorizationObject(Guid id, string authObjs, Guid authProviderType)
		{
			// Uses the same getinternaluserid3 procedure as the non-fallback helper, but sends the
			// same ID as both pUser and pNewID. It has no retry on error 6550.
			OracleCommand cmd = null;
			try
			{
				cmd = new OracleCommand("dwretrieval.getinternaluserid3", this.m_Connection);
				cmd.CommandTimeout = this.GetCommandTimeout();
				cmd.CommandType = System.Data.CommandType.StoredProcedure;

				OracleParameter param = cmd.Parameters.Add("pUser", OracleDbType.Varchar2);
				param.Direction = System.Data.ParameterDirection.Input;
				param.Value = id.ToString().ToUpper();

				param = cmd.Parameters.Add("pAuthObjs", OracleDbType.Varchar2);
				param.Direction = System.Data.ParameterDirection.Input;
				param.Value = authObjs;

				param = cmd.Parameters.Add("pNewID", OracleDbType.Char, 36);
				param.Direction = System.Data.ParameterDirection.Input;
				param.Value = id.ToString().ToUpper();

				param = cmd.Parameters.Add("pSSOType", OracleDbType.Char, 36);
				param.Direction = System.Data.ParameterDirection.Input;
				param.Value = authProviderType.ToString().ToUpper();

				param = cmd.Parameters.Add("pResult", OracleDbType.Varchar2, 100);
				param.Direction = System.Data.ParameterDirection.Output;

				try
				{
					cmd.ExecuteNonQuery();

					string sID = param.Value.ToString();
					return new Guid(sID);
				}
				catch (OracleException e)
				{
					throw new DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
				}
				catch (Exception e)
				{
					throw new DWCoreException(e.Message, e);
				}
			}
			finally
			{
				if (cmd != null)
				{
					OracleExtensions.DisposeAll(cmd);
				}
			}
		}
		
		/// <summary>
		/// Registers a new internal SSO user.
		/// Returns the ID of the new internal SSO user.
		/// </summary>
		/// <param name="userName">the Name of the current Windows user</param>
		/// <param name="authobjIDs">SQL string to update the AuthObjCnt</param>
		/// <param name="newObjectId">Proposed new object ID</param>
		/// <returns>The ID associated with the user</returns>
		public Guid RegisterInternalSsoUser(string userName, string authobjIDs, Guid newObjectId)
		{
			OracleCommand cmd = null;
			try
			{
				// Calls dwretrieval.setinternalssouserid2 and returns the parsed Guid from its
				// text output. No SSO-type parameter is passed.
				cmd = new OracleCommand("dwretrieval.setinternalssouserid2", this.m_Connection);
				cmd.CommandTimeout = this.GetCommandTimeout();
				cmd.CommandType = System.Data.CommandType.StoredProcedure;

				OracleParameter param = cmd.Parameters.Add("pUser", OracleDbType.Varchar2);
				param.Direction = System.Data.ParameterDirection.Input;
				param.Value = userName;

				param = cmd.Parameters.Add("pAuthObjs", OracleDbType.Varchar2);
				param.Direction = System.Data.ParameterDirection.Input;
				param.Value = authobjIDs;

				param = cmd.Parameters.Add("pNewID", OracleDbType.Char, 36);
				param.Direction = System.Data.ParameterDirection.Input;
				param.Value = newObjectId.ToString().ToUpper();

				param = cmd.Parameters.Add("pResult", OracleDbType.Varchar2, 100);
				param.Direction = System.Data.ParameterDirection.Output;

				try
				{
					cmd.ExecuteNonQuery();

					string sID = param.Value.ToString();
					return new Guid(sID);
				}
				catch (OracleException e)
				{
					throw new DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
				}
				catch (Exception e)
				{
					throw new DWCoreException(e.Message, e);
				}
			}
			finally
			{
				if (cmd != null)
				{
					OracleExtensions.DisposeAll(cmd);
				}
			}
		}

		/// <summary>
		/// Get a list of all objects for the for the given stand-alone version
		/// </summary>
		/// <param name="objectVersion">Version to get list for</param>
		/// <returns>List of all objects in objecttype table as datarows</returns>
		public DataTable ListOfObjects(string objectVersion, EInititializeType type)
		{
            #region build the sql string
			// Refreshes the large-text and boolean lookups, then lists the object types for the
			// requested version and access type. Any exception is swallowed: dt is replaced only
			// by a successful final query, so an error returns the empty table created here, and
			// the lookups may be only partly filled.
			DataTable dt = new DataTable();
			try
			{
				string sql = string.Empty;
				
				// Get all xml-enabled objecttypes and columns
				sql = "select sObjType.ShortName, sObjProp.Name from sObjType, sObjProp where (sObjType.IDObjType=sObjProp.IDObjType) and (sObjProp.IsLargeText ='1')";
				
				using (DataTable tbl = this.RunSql(sql))
				{
                    for (int i = 0; i < tbl.Rows.Count; i++)
                    {
                        // Builds the lookup key from short name and property name. A short name
                        // "Doc" with property "Content" gives "DOC:CONTENT", the same form
                        // CreateSqlCommand builds from a stored-procedure name and a column name.
                        string key = tbl.Rows[i][0].ToString() + ":" + tbl.Rows[i][1].ToString();
                        key = key.ToUpper();
                        // The ContainsKey check skips duplicates, because Hashtable.Add throws on
                        // an existing key and repeated calls read the same rows again.
                        if (!m_slXMls.ContainsKey(key))
                        {
                            m_slXMls.Add(key, null);
                        }
                    }
                }
                // Get all boolean-enabled objecttypes and columns
                sql = "select sObjType.ShortName, sObjProp.Name from sObjType, sObjProp where (sObjType.IDObjType=sObjProp.IDObjType) and (sObjProp.IsBoolean='1')";

                using (DataTable tbl2 = this.RunSql(sql))
                {
                    for (int i = 0; i < tbl2.Rows.Count; i++)
                    {
                        string key = tbl2.Rows[i][0].ToString() + ":" + tbl2.Rows[i][1].ToString();
                        key = key.ToUpper();
                        if (!m_slBooleans.ContainsKey(key))
                        {
                            m_slBooleans.Add(key, null);
                        }
                    }
                }

                // For a type not listed below, sql still holds the boolean-property query, so that
                // query's rows are returned.
                switch (type)
				{
					case EInititializeType.DataReadWrite:
						// The version is placed in a quoted literal after EscapeSqlLiteral doubles
						// its quotes. The result is the short name and display name of every
						// object type linked to that version, ordered by name.
						sql = "select sObjType.ShortName,sObjType.Name from sObjType,sVerObjType,sVersion where (sVersion.Version='"+ EscapeSqlLiteral(objectVersion) +"') and (sVersion.IDVersion=sVerObjType.IDVersion) and (sObjType.IDObjType=sVerObjType.IDObjType) order by sObjType.Name";
						break;

                    case EInititializeType.SsoReadOnly:
                        // Same as the read-write list, limited to object types whose subsystem is
                        // SSO, Security or Internal.
                        sql = "select sObjType.ShortName,sObjType.Name from sObjType,sVerObjType,sVersion,sSubsystem where (sVersion.Version='" + EscapeSqlLiteral(objectVersion) + "') and (sVersion.IDVersion=sVerObjType.IDVersion) and (sObjType.IDObjType=sVerObjType.IDObjType) and (sObjType.IDSubsystem = sSubsystem.IDSubsystem) and (sSubsystem.Name in ('SSO','Security','Internal')) order by sObjType.Name";
                        break;

					case EInititializeType.AdminReadOnly:
						// The condition 1=0 returns the two expected columns with no rows, so
						// callers get the normal shape with nothing in it.
						sql = "select sObjType.ShortName,sObjType.Name from sObjType where (1=0)";
						break;

                    default:
                        break;
				}
				
				dt = this.RunSql(sql);
			}
            catch (Exception)
			{
                //on an error the empty datatable is returned
			}
            #endregion

			return dt; //return the datatable
		}

		/// <summary>
		/// Get a datatable from given sql-string
		/// </summary>
		/// <param name="sql">the sql string with querydef</param>
		/// <returns>Datatable that containes data from query</returns>
		public DataTable RunSql(string sql)
		{
			//place the correct hint
			string dbSql = sql.Replace("#NOLOCKHINT#", this.NoLockHint);

			// Logs the SQL after the marker is replaced, at the SqlCommand debug level.
			ApplicationContext.Log.Debug(this.GetType(), (int)LogLevelDB.SqlCommand, "AlnoLix.ProviderODP.RunSql: ", dbSql);
			
			// Each call fills a new table, so callers own the result and may dispose it.
			DataTable dt = new DataTable();
			OracleDataAdapter da = null;
			try
			{
				da = new OracleDataAdapter();
				try
				{
					da.SelectCommand = new OracleCommand(dbSql, this.m_Connection);
					da.SelectCommand.CommandTimeout = this.GetCommandTimeout();
					// Fill opens no connection of its own here. It runs on m_Connection as Init
					// left it.
					da.Fill(dt);
                }
                catch (OracleException e)
                {
                    throw new DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
                }
                catch (Exception e)
                {
                    throw new DWCoreException(e.Message, e);
                }
			}
			finally
			{
				if (da != null)
				{
					OracleExtensions.DisposeAll(da);
				}
			}
			return dt;
		}

		/// <summary>
		/// get a single value from the sql command.
		/// First column of first row will be returned.
		/// </summary>
		/// <param name="sql">the sql string</param>
		/// <returns>the first column of the first row</returns>
		public object RunSqlScalar(string sql)
		{
			// ExecuteScalar yields the first column of the first row, and ret stays null when the
			// query returns no rows.
			object ret = null;
			OracleCommand cmd = null;
			try
			{
				cmd = new OracleCommand(null, this.m_Connection);
				try
				{
					//place the correct hint
					string dbSql = sql.Replace("#NOLOCKHINT#", this.NoLockHint);
                    cmd.CommandText = dbSql;
					cmd.CommandTimeout = this.GetCommandTimeout();
					//execute the select and get the return value
					ret = cmd.ExecuteScalar();
                }
                catch (OracleException e)
                {
                    throw new DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
                }
                catch (Exception e)
                {
                    throw new DWCoreException(e.Message, e);
                }
			}
			finally
			{
				if (cmd != null)
				{
					OracleExtensions.DisposeAll(cmd);
				}
			}
			return ret;
		}

		public void RunSqlVoid(string sql)
		{
			//create the proper oracle command
            OracleCommand cmd = null;
            // A null sql becomes empty command text instead of failing on Replace.
            string dbSql = sql != null ? sql.Replace("#NOLOCKHINT#", this.NoLockHint) : string.Empty;
            try
            {
                cmd = new OracleCommand(dbSql, this.m_Connection);
                // Every command in this class gets its timeout from GetCommandTimeout, which may
                // run a settings query of its own first.
                cmd.CommandTimeout = this.GetCommandTimeout();
                //execute the query
                cmd.ExecuteNonQuery();
            }
            catch (OracleException e)
            {
                DWCoreDatabaseException thrownException = new DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
                if (dbSql.Length > 200)
                    dbSql = string.Format("{0} (...)", dbSql.Substring(0, 200));
                throw thrownException;
            }
            catch (Exception e)
            {
                DWCoreException thrownException = new DWCoreException(e.Message, e);
                if (dbSql.Length > 200)
                    dbSql = string.Format("{0} (...)", dbSql.Substring(0, 200));
                throw thrownException;
            }
            finally
            {
                if (cmd != null)
                {
                    OracleExtensions.DisposeAll(cmd);
                }
            }
        }

		/// <summary>
		/// Seeds sCulture only when it is empty. It reads the whole table, lets DWCultureInfo add
		/// rows to the same DataTable, and writes them back through an adapter update.
		/// </summary>
		public void InsertCultureInfos()
		{
			OracleDataAdapter da = null;
			try
			{
				da = new OracleDataAdapter();
				DataTable dt = null;
				try
				{
					dt = new DataTable();

					string selectCultureCommand = "SELECT * FROM sCulture";
					using (da.SelectCommand = new OracleCommand(selectCultureCommand, this.m_Connection))
					{
						da.SelectCommand.CommandTimeout = this.GetCommandTimeout();
	
						da.Fill(dt);
					}
	
					// Even one existing row stops the insert, so cultures that are missing from a
					// partly filled table are not added.
					if (dt.Rows.Count > 0)
					{
						//culture infos are in the database
						//=> no need to insert cultureinfos from the resourc files
						return;
					}
	
					//fill datatable with the culture infos
					DWCultureInfo.InsertCultureInfos(ref dt);
	
					// The OracleCommandBuilder derives the insert command from the adapter's
					// select, and it must stay alive while Update runs, which is why Update sits
					// inside its using block.
					using (new OracleCommandBuilder(da))
					{
						da.Update(dt);
					}
				}
				catch (OracleException e)
				{
					throw new DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
				}
				catch (Exception e)
				{
					throw new DWCoreException(e.Message, e);
				}
				finally
				{
					// The finally block also runs after the early return, so the table is disposed
					// on every path.
					if (dt != null)
					{
						dt.Dispose();
					}
				}
			}
			finally
			{
				if (da != null)
				{
					OracleExtensions.DisposeAll(da);
				}
			}
		}

		/// <summary>
		/// Calls a stored procedure with given parameter and result set.
		/// </summary>
		/// <param name="storProcName">the storedprocedure to call</param>
		/// <param name="parameter">input and output values for calling a stored procedure</param>
        /// <param name="userId">Id of user who changed property</param>
		/// <returns>The result set as Datatable</returns>
		public DataTable CallSPtoDataTable(string storProcName, string userId, ref SpParameter parameter)
		{
			// Calls the stored procedure storProcName inside a package of the same name, for
			// example "spDoc" becomes "spDoc.spDoc". It adds the parameters for the request type,
			// then pUser and a ref-cursor output, and fills a table from the cursor.
			DataTable table = new DataTable();
			OracleDataAdapter adapter = null;
			try
			{
				adapter = new OracleDataAdapter();
				try
				{
					// No BindByName is set, so ODP.NET binds parameters by position. The order of
					// the Parameters.Add calls below must therefore match the procedure's
					// parameter list.
					adapter.SelectCommand = new OracleCommand(storProcName + "." + storProcName, this.m_Connection);
					adapter.SelectCommand.CommandTimeout = this.GetCommandTimeout();
					adapter.SelectCommand.CommandType = System.Data.CommandType.StoredProcedure;

					OracleParameter oraParameter;
					//add the parameter to the command
					switch (parameter.Type)
					{
						case StoredProcedureType.SelectId :
							oraParameter = adapter.SelectCommand.Parameters.Add("pID", OracleDbType.Char, 36);
							oraParameter.Direction = System.Data.ParameterDirection.Input;
							oraParameter.Value = parameter.ObjectId;

							oraParameter = adapter.SelectCommand.Parameters.Add("pWithLazyFields", OracleDbType.Char);
							oraParameter.Direction = System.Data.ParameterDirection.Input;
							// Flags are sent as the characters '1' and '0' in a CHAR parameter.
							oraParameter.Value = parameter.LazyLoad ? '1' : '0';
							break;

						// SelectBlanco adds no type-specific parameters, so the procedure gets
						// only pUser and pResult.
						case StoredProcedureType.SelectBlanco :

							break;

						case StoredProcedureType.SelectExtended :
						case StoredProcedureType.SelectHistoryIDs :
							oraParameter = adapter.SelectCommand.Parameters.Add("pID", OracleDbType.Char, 36);
							oraParameter.Direction = System.Data.ParameterDirection.Input;
							oraParameter.Value = parameter.ObjectId;
							break;

						case StoredProcedureType.SelectHistory :
						case StoredProcedureType.SelectExtendedHistory :
							oraParameter = adapter.SelectCommand.Parameters.Add("pID", OracleDbType.Char, 36);
							oraParameter.Direction = System.Data.ParameterDirection.Input;
							oraParameter.Value = parameter.ObjectId;

							oraParameter = adapter.SelectCommand.Parameters.Add("pVersion", OracleDbType.Int32);
							oraParameter.Direction = System.Data.ParameterDirection.Input;
							oraParameter.Value = parameter.HistoryId;
							break;

						case StoredProcedureType.SelectWhere :
							// The where clause is sent as text for the procedure to run, so the
							// marker is replaced here just as RunSql does for plain SQL.
							string whereClause = parameter.WhereClause.Replace("#NOLOCKHINT#", this.NoLockHint);
							oraParameter = adapter.SelectCommand.Parameters.Add("pQuerydef", OracleDbType.Varchar2);
							oraParameter.Direction = System.Data.ParameterDirection.Input;
							oraParameter.Value = whereClause;

							oraParameter = adapter.SelectCommand.Parameters.Add("pOrderdef", OracleDbType.Varchar2);
							oraParameter.Direction = System.Data.ParameterDirection.Input;
							oraParameter.Value = parameter.OrderDefinition;

							oraParameter = adapter.SelectCommand.Parameters.Add("pWithLazyFields", OracleDbType.Char);
							oraParameter.Direction = System.Data.ParameterDirection.Input;
							oraParameter.Value = parameter.LazyLoad ? '1' : '0';

							oraParameter = adapter.SelectCommand.Parameters.Add("pDeleted", OracleDbType.Char);
							oraParameter.Direction = System.Data.ParameterDirection.Input;
							oraParameter.Value = parameter.Deleted ? '1' : '0';
							break;

						default:
							break;
					}

					// pUser and the ref-cursor output come after the type-specific parameters for
					// every request type, including the default case.
					oraParameter = adapter.SelectCommand.Parameters.Add("pUser", OracleDbType.Char, 36);
					oraParameter.Direction = System.Data.ParameterDirection.Input;
					oraParameter.Value = userId.ToUpper();

					oraParameter = adapter.SelectCommand.Parameters.Add("pResult", OracleDbType.RefCursor);
					oraParameter.Direction = System.Data.ParameterDirection.Output;
				
					//fill the output data
					adapter.Fill(table);
                }
                catch (OracleException e)
                {
                    DWCoreDatabaseException thrownException = new DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
                    // These four error numbers become DWCoreDeadlockInDatabaseException instead of
                    // the generic wrapper, so callers can tell them apart and retry the operation.
                    if (e.Number == 60 || e.Number == 2049 || e.Number == 4020 || e.Number == 18014)
                    {
                        //Only on these SQLServer or Oracle errors we retry the operation.
                        throw new DWCoreDeadlockInDatabaseException(e);
                    }
                    throw thrownException;
                }
                catch (Exception e)
                {
                    DWCoreException thrownException = new DWCoreException(e.Message, e);
                    throw thrownException;
                }
			}
			finally
			{
				if (adapter != null)
				{
					OracleExtensions.DisposeAll(adapter);
				}
			}
			
            return table;
		}

		/// <summary>
		/// Calls a stored procedure with given parameter and result set.
		/// </summary>
		/// <param name="permissionTypeId">permission category id</param>
		/// <param name="userId">User</param>
		/// <returns>The result set as Datatable</returns>
		public DataTable CallPermissionstoDataTable(string permissionTypeId, string userId)
		{
			// Calls dwRetrieval.permissions with the upper-cased user and permission-type IDs and
			// returns the rows of its ref cursor.
			DataTable table = new DataTable();
			OracleDataAdapter adapter = null;
			try
			{
				try
				{
					string storProcName = "dwRetrieval.permissions";

					adapter = new OracleDataAdapter();
					adapter.SelectCommand = new OracleCommand(storProcName, this.m_Connection);
					adapter.SelectCommand.CommandTimeout = this.GetCommandTimeout();
					adapter.SelectCommand.CommandType = System.Data.CommandType.StoredProcedure;

					OracleParameter oraParameter = adapter.SelectCommand.Parameters.Add("pUser", OracleDbType.Char, 36);
					oraParameter.Direction = System.Data.ParameterDirection.Input;
					oraParameter.Value = userId.ToUpper();

					oraParameter = adapter.SelectCommand.Parameters.Add("pPermissionType", OracleDbType.Char, 36);
					oraParameter.Direction = System.Data.ParameterDirection.Input;
					oraParameter.Value = permissionTypeId.ToUpper();

					oraParameter = adapter.SelectCommand.Parameters.Add("pResult", OracleDbType.RefCursor);
					oraParameter.Direction = System.Data.ParameterDirection.Output;
				
					//fill the output data
					adapter.Fill(table);
				}
				catch (OracleException e)
				{
					throw new DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
				}
				catch (Exception e)
				{
					throw new DWCoreException(e.Message, e);
				}
			}
			finally
			{
				if (adapter != null)
				{
					OracleExtensions.DisposeAll(adapter);
				}
			}
			
			return table;
		}

		/// <summary>
		/// Calls the function dwRetrieval.haspermission. The return value is registered first and
		/// the inputs follow, because parameters are bound by position and a function's return
		/// value comes first.
		/// </summary>
		public bool CallHasPermission(string permissionId, string userId)
		{
			bool ret = false;

			OracleCommand cmd = null;
			try
			{
				cmd = new OracleCommand(null, this.m_Connection);
				try
				{
					string storProcName = "dwRetrieval.haspermission";

                    cmd.CommandText = storProcName;
					cmd.CommandTimeout = this.GetCommandTimeout();
					cmd.CommandType = System.Data.CommandType.StoredProcedure;

					OracleParameter resultParameter = cmd.Parameters.Add("pResult", OracleDbType.Int32);
					resultParameter.Direction = System.Data.ParameterDirection.ReturnValue;

					OracleParameter oraParameter = cmd.Parameters.Add("pUser", OracleDbType.Char, 36);
					oraParameter.Direction = System.Data.ParameterDirection.Input;
					oraParameter.Value = userId.ToUpper();

					oraParameter = cmd.Parameters.Add("pPermission", OracleDbType.Char, 36);
					oraParameter.Direction = System.Data.ParameterDirection.Input;
					oraParameter.Value = permissionId.ToUpper();

					cmd.ExecuteNonQuery();

					// The result is read through its string form. Any value above 0 means
					// permitted: 0 gives false and 2 gives true.
					ret = Convert.ToInt32(resultParameter.Value.ToString()) > 0;
				}
				catch (OracleException e)
				{
					throw new DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
				}
				catch (Exception e)
				{
					throw new DWCoreException(e.Message, e);
				}
			}
			finally
			{
				if (cmd != null)
				{
					OracleExtensions.DisposeAll(cmd);
				}
			}
			return ret;
		}

		/// <summary>
		/// Calls dwRetrieval.iscosadministerset with no inputs. A return value above 0 gives true.
		/// </summary>
		public bool CallIsCosAdminSet()
		{
			bool ret = false;

			OracleCommand cmd = null;
			try
			{
				cmd = new OracleCommand(null, this.m_Connection);
				try
				{
					string storProcName = "dwRetrieval.iscosadministerset";

                    cmd.CommandText = storProcName;
					cmd.CommandTimeout = this.GetCommandTimeout();
					cmd.CommandType = System.Data.CommandType.StoredProcedure;

					OracleParameter oraParameter = cmd.Parameters.Add("pResult", OracleDbType.Int32);
					oraParameter.Direction = System.Data.ParameterDirection.ReturnValue;

					cmd.ExecuteNonQuery();

					ret = Convert.ToInt32(oraParameter.Value.ToString()) > 0;
				}
				catch (OracleException e)
				{
					throw new DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
				}
				catch (Exception e)
				{
					throw new DWCoreException(e.Message, e);
				}
			}
			finally
			{
				if (cmd != null)
				{
					OracleExtensions.DisposeAll(cmd);
				}
			}
			return ret;
		}

		/// <summary>
		/// Calls dwRetrieval.ssopermissions for one user and returns the ref-cursor rows.
		/// </summary>
		public DataTable CallSsoPermissionstoDataTable(string userId)
		{
			DataTable table = new DataTable();
			OracleDataAdapter adapter = null;
			try
			{
				try
				{
					string storProcName = "dwRetrieval.ssopermissions";

					adapter = new OracleDataAdapter();
					adapter.SelectCommand = new OracleCommand(storProcName, this.m_Connection);
					adapter.SelectCommand.CommandTimeout = this.GetCommandTimeout();
					adapter.SelectCommand.CommandType = System.Data.CommandType.StoredProcedure;

					OracleParameter oraParameter = adapter.SelectCommand.Parameters.Add("pUser", OracleDbType.Char, 36);
					oraParameter.Direction = System.Data.ParameterDirection.Input;
					oraParameter.Value = userId.ToUpper();

					oraParameter = adapter.SelectCommand.Parameters.Add("pResult", OracleDbType.RefCursor);
					oraParameter.Direction = System.Data.ParameterDirection.Output;
				
					//fill the output data
					adapter.Fill(table);
				}
				catch (OracleException e)
				{
					throw new DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
				}
				catch (Exception e)
				{
					throw new DWCoreException(e.Message, e);
				}
			}
			finally
			{
				if (adapter != null)
				{
					OracleExtensions.DisposeAll(adapter);
				}
			}
			
			return table;
		}

		/// <summary>
		/// Same pattern as CallHasPermission with dwRetrieval.hasssopermission: return value first,
		/// then user and permission. A value above 0 gives true.
		/// </summary>
		public bool CallHasSsoPermission(string permissionId, string userId)
		{
			bool ret = false;

			OracleCommand cmd = null;
			try
			{
				cmd = new OracleCommand(null, this.m_Connection);
				try
				{
					string storProcName = "dwRetrieval.hasssopermission";

                    cmd.CommandText = storProcName;
					cmd.CommandTimeout = this.GetCommandTimeout();
					cmd.CommandType = System.Data.CommandType.StoredProcedure;

					OracleParameter resultParameter = cmd.Parameters.Add("pResult", OracleDbType.Int32);
					resultParameter.Direction = System.Data.ParameterDirection.ReturnValue;

					OracleParameter oraParameter = cmd.Parameters.Add("pUser", OracleDbType.Char, 36);
					oraParameter.Direction = System.Data.ParameterDirection.Input;
					oraParameter.Value = userId.ToUpper();

					oraParameter = cmd.Parameters.Add("pPermission", OracleDbType.Char, 36);
					oraParameter.Direction = System.Data.ParameterDirection.Input;
					oraParameter.Value = permissionId.ToUpper();

					cmd.ExecuteNonQuery();

					ret = Convert.ToInt32(resultParameter.Value.ToString()) > 0;
				}
				catch (OracleException e)
				{
					throw new DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
				}
				catch (Exception e)
				{
					throw new DWCoreException(e.Message, e);
				}
			}
			finally
			{
				if (cmd != null)
				{
					OracleExtensions.DisposeAll(cmd);
				}
			}
			return ret;
		}

		/// <summary>
		/// Calls dwRetrieval.modelpermissions with user, actor, model and permission type in that
		/// order, all upper-cased, and returns the cursor rows.
		/// </summary>
		public DataTable CallModelPermissionstoDataTable(string modelId, string permissionTypeId, string userId, string actorId)
		{
			DataTable table = new DataTable();
			OracleDataAdapter adapter = null;
			try
			{
				try
				{
					string storProcName = "dwRetrieval.modelpermissions";

					adapter = new OracleDataAdapter();
					adapter.SelectCommand = new OracleCommand(storProcName, this.m_Connection);
					adapter.SelectCommand.CommandTimeout = this.GetCommandTimeout();
					adapter.SelectCommand.CommandType = System.Data.CommandType.StoredProcedure;

					OracleParameter oraParameter = adapter.SelectCommand.Parameters.Add("pUser", OracleDbType.Char, 36);
					oraParameter.Direction = System.Data.ParameterDirection.Input;
					oraParameter.Value = userId.ToUpper();

					oraParameter = adapter.SelectCommand.Parameters.Add("pActor", OracleDbType.Char, 36);
					oraParameter.Direction = System.Data.ParameterDirection.Input;
					oraParameter.Value = actorId.ToUpper();

					oraParameter = adapter.SelectCommand.Parameters.Add("pModel", OracleDbType.Char, 36);
					oraParameter.Direction = System.Data.ParameterDirection.Input;
					oraParameter.Value = modelId.ToUpper();

					oraParameter = adapter.SelectCommand.Parameters.Add("pPermissionType", OracleDbType.Char, 36);
					oraParameter.Direction = System.Data.ParameterDirection.Input;
					oraParameter.Value = permissionTypeId.ToUpper();

					oraParameter = adapter.SelectCommand.Parameters.Add("pResult", OracleDbType.RefCursor);
					oraParameter.Direction = System.Data.ParameterDirection.Output;
				
					//fill the output data
					adapter.Fill(table);
				}
				catch (OracleException e)
				{
					throw new DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
				}
				catch (Exception e)
				{
					throw new DWCoreException(e.Message, e);
				}
			}
			finally
			{
				if (adapter != null)
				{
					OracleExtensions.DisposeAll(adapter);
				}
			}
			
			return table;
		}

		/// <summary>
		/// Calls dwRetrieval.modelrolepermissions. The what-if flag is sent as the number 1 or 0 in
		/// a CHAR parameter, not as the character '1' or '0' that CallSPtoDataTable uses.
		/// </summary>
		public DataTable CallModelRolePermissionstoDataTable(string roleId, string permissionTypeId, string userId, bool whatIf)
		{
			DataTable table = new DataTable();
			OracleDataAdapter adapter = null;
			try
			{
				try
				{
					string storProcName = "dwRetrieval.modelrolepermissions";

					adapter = new OracleDataAdapter();
					adapter.SelectCommand = new OracleCommand(storProcName, this.m_Connection);
					adapter.SelectCommand.CommandTimeout = this.GetCommandTimeout();
					adapter.SelectCommand.CommandType = System.Data.CommandType.StoredProcedure;

					OracleParameter oraParameter = adapter.SelectCommand.Parameters.Add("pUser", OracleDbType.Char, 36);
					oraParameter.Direction = System.Data.ParameterDirection.Input;
					oraParameter.Value = userId.ToUpper();

					oraParameter = adapter.SelectCommand.Parameters.Add("pRole", OracleDbType.Char, 36);
					oraParameter.Direction = System.Data.ParameterDirection.Input;
					oraParameter.Value = roleId.ToUpper();

					oraParameter = adapter.SelectCommand.Parameters.Add("pPermissionType", OracleDbType.Char, 36);
					oraParameter.Direction = System.Data.ParameterDirection.Input;
					oraParameter.Value = permissionTypeId.ToUpper();

					oraParameter = adapter.SelectCommand.Parameters.Add("pWhatIf", OracleDbType.Char);
					oraParameter.Direction = System.Data.ParameterDirection.Input;
					if (whatIf)
					{
						oraParameter.Value = 1;
					}
					else
					{
						oraParameter.Value = 0;
					}

					oraParameter = adapter.SelectCommand.Parameters.Add("pResult", OracleDbType.RefCursor);
					oraParameter.Direction = System.Data.ParameterDirection.Output;
				
					//fill the output data
					adapter.Fill(table);
				}
				catch (OracleException e)
				{					
					throw new DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
				}
				catch (Exception e)
				{
					throw new DWCoreException(e.Message, e);
				}
			}
			finally
			{
				if (adapter != null)
				{
					OracleExtensions.DisposeAll(adapter);
				}
			}
			
			return table;
		}

		/// <summary>
		/// Calls dwRetrieval.modelroles with user and model IDs and returns the ref-cursor rows.
		/// </summary>
		public DataTable CallModelRolestoDataTable(string modelId, string userId)
		{
			DataTable table = new DataTable();
			OracleDataAdapter adapter = null;
			try
			{
				try
				{
					string storProcName = "dwRetrieval.modelroles";

					adapter = new OracleDataAdapter();
					adapter.SelectCommand = new OracleCommand(storProcName, this.m_Connection);
					adapter.SelectCommand.CommandTimeout = this.GetCommandTimeout();
					adapter.SelectCommand.CommandType = System.Data.CommandType.StoredProcedure;

					OracleParameter oraParameter = adapter.SelectCommand.Parameters.Add("pUser", OracleDbType.Char, 36);
					oraParameter.Direction = System.Data.ParameterDirection.Input;
					oraParameter.Value = userId.ToUpper();

					oraParameter = adapter.SelectCommand.Parameters.Add("pModel", OracleDbType.Char, 36);
					oraParameter.Direction = System.Data.ParameterDirection.Input;
					oraParameter.Value = modelId.ToUpper();

					oraParameter = adapter.SelectCommand.Parameters.Add("pResult", OracleDbType.RefCursor);
					oraParameter.Direction = System.Data.ParameterDirection.Output;
				
					//fill the output data
					adapter.Fill(table);
				}
				catch (OracleException e)
				{
					throw new DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
				}
				catch (Exception e)
				{
					throw new DWCoreException(e.Message, e);
				}
			}
			finally
			{
				if (adapter != null)
				{
					OracleExtensions.DisposeAll(adapter);
				}
			}
			
			return table;
		}

		/// <summary>
		/// Calls the function dwRetrieval.hasmodelpermission with the return value bound first,
		/// then user, model and permission. A value above 0 gives true.
		/// </summary>
		public bool CallHasModelPermission(string modelId, string permissionId, string userId)
		{
			bool ret = false;

			OracleCommand cmd = null;
			try
			{
				cmd = new OracleCommand(null, this.m_Connection);
				try
				{
					string storProcName = "dwRetrieval.hasmodelpermission";

                    cmd.CommandText = storProcName;
					cmd.CommandTimeout = this.GetCommandTimeout();
					cmd.CommandType = System.Data.CommandType.StoredProcedure;

					OracleParameter resultParameter = cmd.Parameters.Add("pResult", OracleDbType.Int32);
					resultParameter.Direction = System.Data.ParameterDirection.ReturnValue;

					OracleParameter oraParameter = cmd.Parameters.Add("pUser", OracleDbType.Char, 36);
					oraParameter.Direction = System.Data.ParameterDirection.Input;
					oraParameter.Value = userId.ToUpper();

					oraParameter = cmd.Parameters.Add("pModel", OracleDbType.Char, 36);
					oraParameter.Direction = System.Data.ParameterDirection.Input;
					oraParameter.Value = modelId.ToUpper();

					oraParameter = cmd.Parameters.Add("pPermission", OracleDbType.Char, 36);
					oraParameter.Direction = System.Data.ParameterDirection.Input;
					oraParameter.Value = permissionId.ToUpper();

					cmd.ExecuteNonQuery();

					ret = Convert.ToInt32(resultParameter.Value.ToString()) > 0;
				}
				catch (OracleException e)
				{
					throw new DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
				}
				catch (Exception e)
				{
					throw new DWCoreException(e.Message, e);
				}
			}
			finally
			{
				if (cmd != null)
				{
					OracleExtensions.DisposeAll(cmd);
				}
			}
			return ret;
		}

		/// <summary>
		/// Report form of CallModelPermissionstoDataTable: the order is user, actor, report,
		/// permission type, then the cursor.
		/// </summary>
		public DataTable CallReportPermissionstoDataTable(string reportId, string permissionTypeId, string userId, string actorId)
		{
			DataTable table = new DataTable();
			OracleDataAdapter adapter = null;
			try
			{
				try
				{
					string storProcName = "dwRetrieval.reportpermissions";

					adapter = new OracleDataAdapter();
					adapter.SelectCommand = new OracleCommand(storProcName, this.m_Connection);
					adapter.SelectCommand.CommandTimeout = this.GetCommandTimeout();
					adapter.SelectCommand.CommandType = System.Data.CommandType.StoredProcedure;

					OracleParameter oraParameter = adapter.SelectCommand.Parameters.Add("pUser", OracleDbType.Char, 36);
					oraParameter.Direction = System.Data.ParameterDirection.Input;
					oraParameter.Value = userId.ToUpper();

					oraParameter = adapter.SelectCommand.Parameters.Add("pActor", OracleDbType.Char, 36);
					oraParameter.Direction = System.Data.ParameterDirection.Input;
					oraParameter.Value = actorId.ToUpper();

					oraParameter = adapter.SelectCommand.Parameters.Add("pReport", OracleDbType.Char, 36);
					oraParameter.Direction = System.Data.ParameterDirection.Input;
					oraParameter.Value = reportId.ToUpper();

					oraParameter = adapter.SelectCommand.Parameters.Add("pPermissionType", OracleDbType.Char, 36);
					oraParameter.Direction = System.Data.ParameterDirection.Input;
					oraParameter.Value = permissionTypeId.ToUpper();

					oraParameter = adapter.SelectCommand.Parameters.Add("pResult", OracleDbType.RefCursor);
					oraParameter.Direction = System.Data.ParameterDirection.Output;
				
					//fill the output data
					adapter.Fill(table);
				}
				catch (OracleException e)
				{
					throw new DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
				}
				catch (Exception e)
				{
					throw new DWCoreException(e.Message, e);
				}
			}
			finally
			{
				if (adapter != null)
				{
					OracleExtensions.DisposeAll(adapter);
				}
			}
			
			return table;
		}

		/// <summary>
		/// Calls dwRetrieval.reportrolepermissions with user, role, report and permission type,
		/// plus what-if sent as 1 or 0. Parameters are bound by position, so the Add order must
		/// match the procedure's signature.
		/// </summary>
		public DataTable CallReportRolePermissionstoDataTable(string reportId, string roleId, string permissionTypeId, string userId, bool whatIf)
		{
			DataTable table = new DataTable();
			OracleDataAdapter adapter = null;
			try
			{
				try
				{
					string storProcName = "dwRetrieval.reportrolepermissions";

					adapter = new OracleDataAdapter();
					adapter.SelectCommand = new OracleCommand(storProcName, this.m_Connection);
					adapter.SelectCommand.CommandTimeout = this.GetCommandTimeout();
					adapter.SelectCommand.CommandType = System.Data.CommandType.StoredProcedure;

					OracleParameter oraParameter = adapter.SelectCommand.Parameters.Add("pUser", OracleDbType.Char, 36);
					oraParameter.Direction = System.Data.ParameterDirection.Input;
					oraParameter.Value = userId.ToUpper();

					oraParameter = adapter.SelectCommand.Parameters.Add("pRole", OracleDbType.Char, 36);
					oraParameter.Direction = System.Data.ParameterDirection.Input;
					oraParameter.Value = roleId.ToUpper();

					oraParameter = adapter.SelectCommand.Parameters.Add("pReport", OracleDbType.Char, 36);
					oraParameter.Direction = System.Data.ParameterDirection.Input;
					oraParameter.Value = reportId.ToUpper();

					oraParameter = adapter.SelectCommand.Parameters.Add("pPermissionType", OracleDbType.Char, 36);
					oraParameter.Direction = System.Data.ParameterDirection.Input;
					oraParameter.Value = permissionTypeId.ToUpper();

					oraParameter = adapter.SelectCommand.Parameters.Add("pWhatIf", OracleDbType.Char);
					oraParameter.Direction = System.Data.ParameterDirection.Input;
					if (whatIf)
					{
						oraParameter.Value = 1;
					}
					else
					{
						oraParameter.Value = 0;
					}

					oraParameter = adapter.SelectCommand.Parameters.Add("pResult", OracleDbType.RefCursor);
					oraParameter.Direction = System.Data.ParameterDirection.Output;
				
					//fill the output data
					adapter.Fill(table);
				}
				catch (OracleException e)
				{
					throw new DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
				}
				catch (Exception e)
				{
					throw new DWCoreException(e.Message, e);
				}
			}
			finally
			{
				if (adapter != null)
				{
					OracleExtensions.DisposeAll(adapter);
				}
			}
			
			return table;
		}

		/// <summary>
		/// Calls the function dwRetrieval.hasreportpermission: return value, then user, report and
		/// permission. A value above 0 gives true.
		/// </summary>
		public bool CallHasReportPermission(string reportId, string permissionId, string userId)
		{
			bool ret = false;

			OracleCommand cmd = null;
			try
			{
				cmd = new OracleCommand(null, this.m_Connection);
				try
				{
					string storProcName = "dwRetrieval.hasreportpermission";

                    cmd.CommandText = storProcName;
					cmd.CommandTimeout = this.GetCommandTimeout();
					cmd.CommandType = System.Data.CommandType.StoredProcedure;

					OracleParameter resultParameter = cmd.Parameters.Add("pResult", OracleDbType.Int32);
					resultParameter.Direction = System.Data.ParameterDirection.ReturnValue;

					OracleParameter oraParameter = cmd.Parameters.Add("pUser", OracleDbType.Char, 36);
					oraParameter.Direction = System.Data.ParameterDirection.Input;
					oraParameter.Value = userId.ToUpper();

					oraParameter = cmd.Parameters.Add("pReport", OracleDbType.Char, 36);
					oraParameter.Direction = System.Data.ParameterDirection.Input;
					oraParameter.Value = reportId.ToUpper();

					oraParameter = cmd.Parameters.Add("pPermission", OracleDbType.Char, 36);
					oraParameter.Direction = System.Data.ParameterDirection.Input;
					oraParameter.Value = permissionId.ToUpper();

					cmd.ExecuteNonQuery();

					ret = Convert.ToInt32(resultParameter.Value.ToString()) > 0;
				}
				catch (OracleException e)
				{
					throw new DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
				}
				catch (Exception e)
				{
					throw new DWCoreException(e.Message, e);
				}
			}
			finally
			{
				if (cmd != null)
				{
					OracleExtensions.DisposeAll(cmd);
				}
			}
			return ret;
		}

		/// <summary>
		/// Dashboard form of the permission list: user, actor, dashboard and permission type, then
		/// the ref cursor.
		/// </summary>
		public DataTable CallDashboardPermissionstoDataTable(string dashboardId, string permissionTypeId, string userId, string actorId)
		{
			DataTable table = new DataTable();
			OracleDataAdapter adapter = null;
			try
			{
				try
				{
					string storProcName = "dwRetrieval.dashboardpermissions";

					adapter = new OracleDataAdapter();
					adapter.SelectCommand = new OracleCommand(storProcName, this.m_Connection);
					adapter.SelectCommand.CommandTimeout = this.GetCommandTimeout();
					adapter.SelectCommand.CommandType = System.Data.CommandType.StoredProcedure;

					OracleParameter oraParameter = adapter.SelectCommand.Parameters.Add("pUser", OracleDbType.Char, 36);
					oraParameter.Direction = System.Data.ParameterDirection.Input;
					oraParameter.Value = userId.ToUpper();

					oraParameter = adapter.SelectCommand.Parameters.Add("pActor", OracleDbType.Char, 36);
					oraParameter.Direction = System.Data.ParameterDirection.Input;
					oraParameter.Value = actorId.ToUpper();

					oraParameter = adapter.SelectCommand.Parameters.Add("pDashboard", OracleDbType.Char, 36);
					oraParameter.Direction = System.Data.ParameterDirection.Input;
					oraParameter.Value = dashboardId.ToUpper();

					oraParameter = adapter.SelectCommand.Parameters.Add("pPermissionType", OracleDbType.Char, 36);
					oraParameter.Direction = System.Data.ParameterDirection.Input;
					oraParameter.Value = permissionTypeId.ToUpper();

					oraParameter = adapter.SelectCommand.Parameters.Add("pResult", OracleDbType.RefCursor);
					oraParameter.Direction = System.Data.ParameterDirection.Output;
				
					//fill the output data
					adapter.Fill(table);
				}
				catch (OracleException e)
				{
					throw new DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
				}
				catch (Exception e)
				{
					throw new DWCoreException(e.Message, e);
				}
			}
			finally
			{
				if (adapter != null)
				{
					OracleExtensions.DisposeAll(adapter);
				}
			}
			
			return table;
		}

		/// <summary>
		/// Dashboard role permissions: user, role, dashboard and permission type, plus what-if sent
		/// as 1 or 0.
		/// </summary>
		public DataTable CallDashboardRolePermissionstoDataTable(string dashboardId, string roleId, string permissionTypeId, string userId, bool whatIf)
		{
			DataTable table = new DataTable();
			OracleDataAdapter adapter = null;
			try
			{
				try
				{
					string storProcName = "dwRetrieval.dashboardrolepermissions";

					adapter = new OracleDataAdapter();
					adapter.SelectCommand = new OracleCommand(storProcName, this.m_Connection);
					adapter.SelectCommand.CommandTimeout = this.GetCommandTimeout();
					adapter.SelectCommand.CommandType = System.Data.CommandType.StoredProcedure;

					OracleParameter oraParameter = adapter.SelectCommand.Parameters.Add("pUser", OracleDbType.Char, 36);
					oraParameter.Direction = System.Data.ParameterDirection.Input;
					oraParameter.Value = userId.ToUpper();

					oraParameter = adapter.SelectCommand.Parameters.Add("pRole", OracleDbType.Char, 36);
					oraParameter.Direction = System.Data.ParameterDirection.Input;
					oraParameter.Value = roleId.ToUpper();

					oraParameter = adapter.SelectCommand.Parameters.Add("pDashboard", OracleDbType.Char, 36);
					oraParameter.Direction = System.Data.ParameterDirection.Input;
					oraParameter.Value = dashboardId.ToUpper();

					oraParameter = adapter.SelectCommand.Parameters.Add("pPermissionType", OracleDbType.Char, 36);
					oraParameter.Direction = System.Data.ParameterDirection.Input;
					oraParameter.Value = permissionTypeId.ToUpper();

					oraParameter = adapter.SelectCommand.Parameters.Add("pWhatIf", OracleDbType.Char);
					oraParameter.Direction = System.Data.ParameterDirection.Input;
					if (whatIf)
					{
						oraParameter.Value = 1;
					}
					else
					{
						oraParameter.Value = 0;
					}

					oraParameter = adapter.SelectCommand.Parameters.Add("pResult", OracleDbType.RefCursor);
					oraParameter.Direction = System.Data.ParameterDirection.Output;
				
					//fill the output data
					adapter.Fill(table);
				}
				catch (OracleException e)
				{
					throw new DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
				}
				catch (Exception e)
				{
					throw new DWCoreException(e.Message, e);
				}
			}
			finally
			{
				if (adapter != null)
				{
					OracleExtensions.DisposeAll(adapter);
				}
			}
			
			return table;
		}

		/// <summary>
		/// Calls the function dwRetrieval.hasdashboardpermission with the return value first. A
		/// value above 0 gives true.
		/// </summary>
		public bool CallHasDashboardPermission(string dashboardId, string permissionId, string userId)
		{
			bool ret = false;

			OracleCommand cmd = null;
			try
			{
				cmd = new OracleCommand(null, this.m_Connection);
				try
				{
					string storProcName = "dwRetrieval.hasdashboardpermission";

                    cmd.CommandText = storProcName;
					cmd.CommandTimeout = this.GetCommandTimeout();
					cmd.CommandType = System.Data.CommandType.StoredProcedure;

					OracleParameter resultParameter = cmd.Parameters.Add("pResult", OracleDbType.Int32);
					resultParameter.Direction = System.Data.ParameterDirection.ReturnValue;

					OracleParameter oraParameter = cmd.Parameters.Add("pUser", OracleDbType.Char, 36);
					oraParameter.Direction = System.Data.ParameterDirection.Input;
					oraParameter.Value = userId.ToUpper();

					oraParameter = cmd.Parameters.Add("pDashboard", OracleDbType.Char, 36);
					oraParameter.Direction = System.Data.ParameterDirection.Input;
					oraParameter.Value = dashboardId.ToUpper();

					oraParameter = cmd.Parameters.Add("pPermission", OracleDbType.Char, 36);
					oraParameter.Direction = System.Data.ParameterDirection.Input;
					oraParameter.Value = permissionId.ToUpper();

					cmd.ExecuteNonQuery();

					ret = Convert.ToInt32(resultParameter.Value.ToString()) > 0;
				}
				catch (OracleException e)
				{
					throw new DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
				}
				catch (Exception e)
				{
					throw new DWCoreException(e.Message, e);
				}
			}
			finally
			{
				if (cmd != null)
				{
					OracleExtensions.DisposeAll(cmd);
				}
			}
			return ret;
		}

		/// <summary>
		/// Calls dwRetrieval.selecthistory for one table and cut-off date and returns the count
		/// from its integer output. Here the user ID is passed unchanged, not upper-cased.
		/// </summary>
		public int CallSelectHistory(string tableName, DateTime date, string userId)
		{
			int countRows = 0;

			OracleCommand cmd = null;
			try
			{
				cmd = new OracleCommand(null, this.m_Connection);
				try
				{
					string storProcName = "dwRetrieval.selecthistory";

                    cmd.CommandText = storProcName;
					cmd.CommandTimeout = this.GetCommandTimeout();
					cmd.CommandType = System.Data.CommandType.StoredProcedure;

					OracleParameter oraParameter = cmd.Parameters.Add("pUser", OracleDbType.Char, 36);
					oraParameter.Direction = System.Data.ParameterDirection.Input;
					oraParameter.Value = userId;

					oraParameter = cmd.Parameters.Add("pTableName", OracleDbType.Char, 100);
					oraParameter.Direction = System.Data.ParameterDirection.Input;
					oraParameter.Value = tableName;

					oraParameter = cmd.Parameters.Add("pDate", OracleDbType.Date);
					oraParameter.Direction = System.Data.ParameterDirection.Input;
					// The DateTime is wrapped in OracleDate to bind it as an Oracle DATE, which
					// keeps whole seconds.
					oraParameter.Value = new OracleDate(date);

					oraParameter = cmd.Parameters.Add("pResult", OracleDbType.Int32);
					oraParameter.Direction = System.Data.ParameterDirection.Output;

					cmd.ExecuteNonQuery();

					// The output is read back by name from the collection and converted through
					// its string form, for example "42" becomes 42.
					countRows = Convert.ToInt32(((OracleParameter)cmd.Parameters["pResult"]).Value.ToString());
				}
				catch (OracleException e)
				{
					throw new DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
				}
				catch (Exception e)
				{
					throw new DWCoreException(e.Message, e);
				}
			}
			finally
			{
				if (cmd != null)
				{
					OracleExtensions.DisposeAll(cmd);
				}
			}
			return countRows;
		}

		/// <summary>
		/// Calls dwRetrieval.drophistory with the same three inputs as CallSelectHistory and
		/// returns nothing.
		/// </summary>
		public void CallDropHistory(string tableName, DateTime date, string userId)
		{
			OracleCommand cmd = null;
			try
			{
				cmd = new OracleCommand(null, this.m_Connection);
				try
				{
					string storProcName = "dwRetrieval.drophistory";

                    cmd.CommandText = storProcName;
					cmd.CommandTimeout = this.GetCommandTimeout();
					cmd.CommandType = System.Data.CommandType.StoredProcedure;

					OracleParameter oraParameter = cmd.Parameters.Add("pUser", OracleDbType.Char, 36);
					oraParameter.Direction = System.Data.ParameterDirection.Input;
					oraParameter.Value = userId;

					oraParameter = cmd.Parameters.Add("pTableName", OracleDbType.Char, 100);
					oraParameter.Direction = System.Data.ParameterDirection.Input;
					oraParameter.Value = tableName;

					oraParameter = cmd.Parameters.Add("pDate", OracleDbType.Date);
					oraParameter.Direction = System.Data.ParameterDirection.Input;
					oraParameter.Value = new OracleDate(date);

					cmd.ExecuteNonQuery();
				}
				catch (OracleException e)
				{
					throw new DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
				}
				catch (Exception e)
				{
					throw new DWCoreException(e.Message, e);
				}
			}
			finally
			{
				if (cmd != null)
				{
					OracleExtensions.DisposeAll(cmd);
				}
			}
		}

		/// <summary>
		/// Calls dwRetrieval.dropschdactivity with the ID as pModel and the user as pUser, both
		/// passed without upper-casing.
		/// </summary>
		public void CallDropScheduleActivities(string reportingId, string userId)
		{
			OracleCommand cmd = null;
			try
			{
				cmd = new OracleCommand("dwRetrieval.dropschdactivity", this.m_Connection);
				try
				{
					cmd.CommandTimeout = this.GetCommandTimeout();
					cmd.CommandType = System.Data.CommandType.StoredProcedure;

					OracleParameter oraParameter = cmd.Parameters.Add("pModel", OracleDbType.Char, 36);
					oraParameter.Direction = System.Data.ParameterDirection.Input;
					oraParameter.Value = reportingId;

					oraParameter = cmd.Parameters.Add("pUser", OracleDbType.Char, 36);
					oraParameter.Direction = System.Data.ParameterDirection.Input;
					oraParameter.Value = userId;

					cmd.ExecuteNonQuery();
				}
				catch (OracleException e)
				{
					throw new DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
				}
				catch (Exception e)
				{
					throw new DWCoreException(e.Message, e);
				}
			}
			finally
			{
				if (cmd != null)
				{
					OracleExtensions.DisposeAll(cmd);
				}
			}
		}

		/// <summary>
		/// This overload calls dwRetrieval.limitschdactivity and binds only the schedule ID and the
		/// limit as pObject and pLimit.
		/// </summary>
		public void CallDropScheduleActivities(string scheduleId, int limit, string userId)
		{
			OracleCommand cmd = null;
			try
			{
				cmd = new OracleCommand("dwRetrieval.limitschdactivity", this.m_Connection);
				try
				{
					cmd.CommandTimeout = this.GetCommandTimeout();
					cmd.CommandType = System.Data.CommandType.StoredProcedure;

					OracleParameter oraParameter = cmd.Parameters.Add("pObject", OracleDbType.Char, 36);
					oraParameter.Direction = System.Data.ParameterDirection.Input;
					oraParameter.Value = scheduleId;

					oraParameter = cmd.Parameters.Add("pLimit", OracleDbType.Int32);
					oraParameter.Direction = System.Data.ParameterDirection.Input;
					oraParameter.Value = limit;

					cmd.ExecuteNonQuery();
				}
				catch (OracleException e)
				{
					throw new DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
				}
				catch (Exception e)
				{
					throw new DWCoreException(e.Message, e);
				}
			}
			finally
			{
				if (cmd != null)
				{
					OracleExtensions.DisposeAll(cmd);
				}
			}
		}

		/// <summary>
		/// Calls dwRetrieval.getmodelsetting and reads a text output of up to 2000 characters.
		/// GetStringValue turns a database NULL into an empty string.
		/// </summary>
		public string CallGetModelSetting(string modelId, string settingId, string userId)
		{
			string retValue = string.Empty;
			string sql = "dwRetrieval.getmodelsetting";
			OracleCommand cmd = null;
			try
			{
				cmd = new OracleCommand(sql, this.m_Connection);

				try
				{
					cmd.CommandTimeout = this.GetCommandTimeout();
					cmd.CommandType = System.Data.CommandType.StoredProcedure;

					OracleParameter param = cmd.Parameters.Add("pUser", OracleDbType.Char, 36);
					param.Direction = System.Data.ParameterDirection.Input;
					param.Value = userId.ToUpper();

					param = cmd.Parameters.Add("pModel", OracleDbType.Char, 36);
					param.Direction = System.Data.ParameterDirection.Input;
					param.Value = modelId.ToUpper();

					param = cmd.Parameters.Add("pSetting", OracleDbType.Char, 36);
					param.Direction = System.Data.ParameterDirection.Input;
					param.Value = settingId.ToUpper();

					// The output parameter is added and then looked up again by name to set its
					// direction, because this Add call's return value is not kept.
					cmd.Parameters.Add("pResult", OracleDbType.Varchar2, 2000);
					((OracleParameter)cmd.Parameters["pResult"]).Direction = System.Data.ParameterDirection.Output;

					cmd.ExecuteNonQuery();
					retValue = this.GetStringValue(cmd.Parameters["pResult"]);
				}
				catch (OracleException e)
				{
					throw new DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
				}
				catch (Exception e)
				{
					throw new DWCoreException(e.Message, e);
				}
			}
			finally
			{
				if (cmd != null)
				{
					OracleExtensions.DisposeAll(cmd);
				}
			}
			return retValue;
		}

		/// <summary>
		/// Report form of CallGetModelSetting, using dwRetrieval.getreportsetting with pReport in
		/// place of pModel.
		/// </summary>
		public string CallGetReportSetting(string reportId, string settingId, string userId)
		{
			string retValue = string.Empty;
			string sql = "dwRetrieval.getreportsetting";
			OracleCommand cmd = null;
			try
			{
				cmd = new OracleCommand(sql, this.m_Connection);

				try
				{
					cmd.CommandTimeout = this.GetCommandTimeout();
					cmd.CommandType = System.Data.CommandType.StoredProcedure;

					OracleParameter param = cmd.Parameters.Add("pUser", OracleDbType.Char, 36);
					param.Direction = System.Data.ParameterDirection.Input;
					param.Value = userId.ToUpper();

					param = cmd.Parameters.Add("pReport", OracleDbType.Char, 36);
					param.Direction = System.Data.ParameterDirection.Input;
					param.Value = reportId.ToUpper();

					param = cmd.Parameters.Add("pSetting", OracleDbType.Char, 36);
					param.Direction = System.Data.ParameterDirection.Input;
					param.Value = settingId.ToUpper();

					cmd.Parameters.Add("pResult", OracleDbType.Varchar2, 2000);
					((OracleParameter)cmd.Parameters["pResult"]).Direction = System.Data.ParameterDirection.Output;

					cmd.ExecuteNonQuery();
					retValue = this.GetStringValue(cmd.Parameters["pResult"]);
				}
				catch (OracleException e)
				{
					throw new DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
				}
				catch (Exception e)
				{
					throw new DWCoreException(e.Message, e);
				}
			}
			finally
			{
				if (cmd != null)
				{
					OracleExtensions.DisposeAll(cmd);
				}
			}
			return retValue;
		}

		/// <summary>
		/// Calls dwRetrieval.getdatasourcesetting. The output holds at most 36 characters, the
		/// length of an upper-case GUID string.
		/// </summary>
		public string CallGetProjectDataSourceSetting(string dataSourceId, string modelId, string userId)
		{
			string retValue = string.Empty;
			string sql = "dwRetrieval.getdatasourcesetting";
			OracleCommand cmd = null;
			try
			{
				cmd = new OracleCommand(sql, this.m_Connection);

				try
				{
					cmd.CommandTimeout = this.GetCommandTimeout();
					cmd.CommandType = System.Data.CommandType.StoredProcedure;

					OracleParameter param = cmd.Parameters.Add("pUser", OracleDbType.Char, 36);
					param.Direction = System.Data.ParameterDirection.Input;
					param.Value = userId.ToUpper();

					param = cmd.Parameters.Add("pModel", OracleDbType.Char, 36);
					param.Direction = System.Data.ParameterDirection.Input;
					param.Value = modelId.ToUpper();

					param = cmd.Parameters.Add("pDSAlias", OracleDbType.Char, 36);
					param.Direction = System.Data.ParameterDirection.Input;
					param.Value = dataSourceId.ToUpper();

					cmd.Parameters.Add("pResult", OracleDbType.Varchar2, 36);
					((OracleParameter)cmd.Parameters["pResult"]).Direction = System.Data.ParameterDirection.Output;

					cmd.ExecuteNonQuery();
					retValue = this.GetStringValue(cmd.Parameters["pResult"]);
				}
				catch (OracleException e)
				{
					throw new DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
				}
				catch (Exception e)
				{
					throw new DWCoreException(e.Message, e);
				}
			}
			finally
			{
				if (cmd != null)
				{
					OracleExtensions.DisposeAll(cmd);
				}
			}
			return retValue;
		}

        /// <summary>
        /// Calls dwRetrieval.getprojectconnectionsetting with a 36-character output read through
        /// GetStringValue.
        /// </summary>
        public string CallGetProjectContentConnectionSetting(string connectionId, string modelId, string userId)
		{
			string retValue = string.Empty;
			string sql = "dwRetrieval.getprojectconnectionsetting";
			OracleCommand cmd = null;
			try
			{
				cmd = new OracleCommand(sql, this.m_Connection);

				try
				{
					cmd.CommandTimeout = this.GetCommandTimeout();
					cmd.CommandType = System.Data.CommandType.StoredProcedure;

					OracleParameter param = cmd.Parameters.Add("pUser", OracleDbType.Char, 36);
					param.Direction = System.Data.ParameterDirection.Input;
					param.Value = userId.ToUpper();

					param = cmd.Parameters.Add("pModel", OracleDbType.Char, 36);
					param.Direction = System.Data.ParameterDirection.Input;
					param.Value = modelId.ToUpper();

					param = cmd.Parameters.Add("pProjConn", OracleDbType.Char, 36);
					param.Direction = System.Data.ParameterDirection.Input;
					param.Value = connectionId.ToUpper();

					cmd.Parameters.Add("pResult", OracleDbType.Varchar2, 36);
					((OracleParameter)cmd.Parameters["pResult"]).Direction = System.Data.ParameterDirection.Output;

					cmd.ExecuteNonQuery();
					retValue = this.GetStringValue(cmd.Parameters["pResult"]);
				}
				catch (OracleException e)
				{
					throw new DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
				}
				catch (Exception e)
				{
					throw new DWCoreException(e.Message, e);
				}
			}
			finally
			{
				if (cmd != null)
				{
					OracleExtensions.DisposeAll(cmd);
				}
			}
			return retValue;
		}

		/// <summary>
		/// Calls dwRetrieval.getprojectvariable2, whose output is a CLOB. The text is read only
		/// when the value is neither DBNull nor a null OracleClob, so empty results return an empty
		/// string.
		/// </summary>
		public string CallGetProjectVariable(String variableId, String userId)
		{
			string ret = string.Empty;
			string sql = "dwRetrieval.getprojectvariable2";
			OracleCommand cmd = null;
			try
			{
				cmd = new OracleCommand(sql, this.m_Connection);

				try
				{
					cmd.CommandTimeout = this.GetCommandTimeout();
					cmd.CommandType = System.Data.CommandType.StoredProcedure;

					OracleParameter param = cmd.Parameters.Add("pUser", OracleDbType.Char, 36);
					param.Direction = System.Data.ParameterDirection.Input;
					param.Value = userId.ToUpper();

					param = cmd.Parameters.Add("pVariable", OracleDbType.Char, 36);
					param.Direction = System.Data.ParameterDirection.Input;
					param.Value = variableId.ToUpper();

					param = cmd.Parameters.Add("pResult", OracleDbType.Clob);
					param.Direction = System.Data.ParameterDirection.Output;

					cmd.ExecuteNonQuery();
					if (param.Value != System.DBNull.Value && !((OracleClob)param.Value).IsNull)
					{
						ret = ((OracleClob)param.Value).Value;
					}
				}
				catch (OracleException e)
				{
					throw new DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
				}
				catch (Exception e)
				{
					throw new DWCoreException(e.Message, e);
				}
			}
			finally
			{
				if (cmd != null)
				{
					OracleExtensions.DisposeAll(cmd);
				}
			}
			return ret;
		}

		/// <summary>
		/// Same as CallGetProjectVariable with dwRetrieval.getreportvariable, but only the DBNull
		/// case is tested before the CLOB text is read.
		/// </summary>
		public string CallGetReportVariable(String variableId, String userId)
		{
			string ret = string.Empty;
			string sql = "dwRetrieval.getreportvariable";
			OracleCommand cmd = null;
			try
			{
				cmd = new OracleCommand(sql, this.m_Connection);

				try
				{
					cmd.CommandTimeout = this.GetCommandTimeout();
					cmd.CommandType = System.Data.CommandType.StoredProcedure;

					OracleParameter param = cmd.Parameters.Add("pUser", OracleDbType.Char, 36);
					param.Direction = System.Data.ParameterDirection.Input;
					param.Value = userId.ToUpper();

					param = cmd.Parameters.Add("pVariable", OracleDbType.Char, 36);
					param.Direction = System.Data.ParameterDirection.Input;
					param.Value = variableId.ToUpper();

					param = cmd.Parameters.Add("pResult", OracleDbType.Clob);
					param.Direction = System.Data.ParameterDirection.Output;

					cmd.ExecuteNonQuery();
					if (param.Value != System.DBNull.Value)
					{
						ret = ((OracleClob)param.Value).Value;
					}
				}
				catch (OracleException e)
				{
					throw new DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
				}
				catch (Exception e)
				{
					throw new DWCoreException(e.Message, e);
				}
			}
			finally
			{
				if (cmd != null)
				{
					OracleExtensions.DisposeAll(cmd);
				}
			}
			return ret;
		}

		/// <summary>
		/// Calls dwretrieval.getstringvalueex with the shared-string ID, the upper-cased culture
		/// name and the user. The result is the output's ToString(), not GetStringValue.
		/// </summary>
		public string CallGetStringValue(string sharedStringId, string cultureInfo, string userId)
		{
			string ret = string.Empty;
			string sql = "dwretrieval.getstringvalueex";
			OracleCommand cmd = null;
			try
			{
				cmd = new OracleCommand(sql, this.m_Connection);

				try
				{
					cmd.CommandTimeout = this.GetCommandTimeout();
					cmd.CommandType = System.Data.CommandType.StoredProcedure;

					OracleParameter param = cmd.Parameters.Add("pSharedStringID", OracleDbType.Char, 36);
					param.Direction = System.Data.ParameterDirection.Input;
					param.Value = sharedStringId.ToUpper();

					param = cmd.Parameters.Add("pCulture", OracleDbType.Varchar2, 10);
					param.Direction = System.Data.ParameterDirection.Input;
					param.Value = cultureInfo.ToUpper();

					param = cmd.Parameters.Add("pUser", OracleDbType.Char, 36);
					param.Direction = System.Data.ParameterDirection.Input;
					param.Value = userId.ToUpper();

					param = cmd.Parameters.Add("pResult", OracleDbType.Varchar2, 2000);
					param.Direction = System.Data.ParameterDirection.Output;

					cmd.ExecuteNonQuery();
					ret = param.Value.ToString();
				}
				catch (OracleException e)
				{
					throw new DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
				}
				catch (Exception e)
				{
					throw new DWCoreException(e.Message, e);
				}
			}
			finally
			{
				if (cmd != null)
				{
					OracleExtensions.DisposeAll(cmd);
				}
			}
			return ret;
		}

		/// <summary>
		/// Calls dwRetrieval.objectstatus for one object and user and returns the ref-cursor rows.
		/// </summary>
		public DataTable CheckoutStatus(string objectId, string userId)
		{
			DataTable table = new DataTable();
			OracleDataAdapter adapter = null;
			try
			{
				try
				{
					string storProcName = "dwRetrieval.objectstatus";

					adapter = new OracleDataAdapter();
					adapter.SelectCommand = new OracleCommand(storProcName, this.m_Connection);
					adapter.SelectCommand.CommandTimeout = this.GetCommandTimeout();
					adapter.SelectCommand.CommandType = System.Data.CommandType.StoredProcedure;

					OracleParameter oraParameter = adapter.SelectCommand.Parameters.Add("pObject", OracleDbType.Char, 36);
					oraParameter.Direction = System.Data.ParameterDirection.Input;
					oraParameter.Value = objectId.ToUpper();

					oraParameter = adapter.SelectCommand.Parameters.Add("pUser", OracleDbType.Char, 36);
					oraParameter.Direction = System.Data.ParameterDirection.Input;
					oraParameter.Value = userId.ToUpper();

					oraParameter = adapter.SelectCommand.Parameters.Add("pResult", OracleDbType.RefCursor);
					oraParameter.Direction = System.Data.ParameterDirection.Output;

					//fill the output data
					adapter.Fill(table);
				}
				catch (OracleException e)
				{
					throw new DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
				}
				catch (Exception e)
				{
					throw new DWCoreException(e.Message, e);
				}
			}
			finally
			{
				if (adapter != null)
				{
					OracleExtensions.DisposeAll(adapter);
				}
			}

			return table;
		}

		/// <summary>
		/// Calls dwRetrieval.getpublicobject. The short name and version go in unchanged; only the
		/// two IDs are upper-cased.
		/// </summary>
		public DataTable CallGetPublicObject(string shortName, string version, string objectId, string userId)
		{
			DataTable table = new DataTable();
			OracleDataAdapter adapter = null;
			try
			{
				try
				{
					string storProcName = "dwRetrieval.getpublicobject";

					adapter = new OracleDataAdapter();
					adapter.SelectCommand = new OracleCommand(storProcName, this.m_Connection);
					adapter.SelectCommand.CommandTimeout = this.GetCommandTimeout();
					adapter.SelectCommand.CommandType = System.Data.CommandType.StoredProcedure;

					OracleParameter oraParameter = adapter.SelectCommand.Parameters.Add("pObjectShortName", OracleDbType.Varchar2, 50);
					oraParameter.Direction = System.Data.ParameterDirection.Input;
					oraParameter.Value = shortName;

					oraParameter = adapter.SelectCommand.Parameters.Add("pVersion", OracleDbType.Varchar2, 10);
					oraParameter.Direction = System.Data.ParameterDirection.Input;
					oraParameter.Value = version;
					
					oraParameter = adapter.SelectCommand.Parameters.Add("pID", OracleDbType.Char, 36);
					oraParameter.Direction = System.Data.ParameterDirection.Input;
					oraParameter.Value = objectId.ToUpper();

					oraParameter = adapter.SelectCommand.Parameters.Add("pUser", OracleDbType.Char, 36);
					oraParameter.Direction = System.Data.ParameterDirection.Input;
					oraParameter.Value = userId.ToUpper();

					oraParameter = adapter.SelectCommand.Parameters.Add("pResult", OracleDbType.RefCursor);
					oraParameter.Direction = System.Data.ParameterDirection.Output;
				
					//fill the output data
					adapter.Fill(table);
				}
				catch (OracleException e)
				{
					throw new DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
				}
				catch (Exception e)
				{
					throw new DWCoreException(e.Message, e);
				}
			}
			finally
			{
				if (adapter != null)
				{
					OracleExtensions.DisposeAll(adapter);
				}
			}

			return table;
		}

		/// <summary>
		/// Calls dwRetrieval.getobjectcount with the same four inputs as CallGetPublicObject and
		/// returns its integer output.
		/// </summary>
		public int CallGetObjectCount(string shortName, string version, string objectId, string userId)
		{
			int ret = 0;
			string sql = "dwRetrieval.getobjectcount";
			OracleCommand cmd = null;
			try
			{
				cmd = new OracleCommand(sql, this.m_Connection);

				try
				{
					cmd.CommandTimeout = this.GetCommandTimeout();
					cmd.CommandType = System.Data.CommandType.StoredProcedure;

					OracleParameter param = cmd.Parameters.Add("pObjectShortName", OracleDbType.Varchar2, 50);
					param.Direction = System.Data.ParameterDirection.Input;
					param.Value = shortName;

					param = cmd.Parameters.Add("pVersion", OracleDbType.Varchar2, 10);
					param.Direction = System.Data.ParameterDirection.Input;
					param.Value = version;

					param = cmd.Parameters.Add("pID", OracleDbType.Char, 36);
					param.Direction = System.Data.ParameterDirection.Input;
					param.Value = objectId.ToUpper();

					param = cmd.Parameters.Add("pUser", OracleDbType.Char, 36);
					param.Direction = System.Data.ParameterDirection.Input;
					param.Value = userId.ToUpper();

					param = cmd.Parameters.Add("pResult", OracleDbType.Int32);
					param.Direction = System.Data.ParameterDirection.Output;
					cmd.ExecuteNonQuery();
					ret = Convert.ToInt32(((OracleParameter)cmd.Parameters["pResult"]).Value.ToString());
				}
				catch (OracleException e)
				{
					throw new DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
				}
				catch (Exception e)
				{
					throw new DWCoreException(e.Message, e);
				}
			}
			finally
			{
				if (cmd != null)
				{
					OracleExtensions.DisposeAll(cmd);
				}
			}
			return ret;
		}

		/// <summary>
		/// Builds the command from the data row through CreateSqlCommand, adds a text output of up
		/// to 4000 characters at the end, and returns it through GetStringValue. A database NULL
		/// result becomes an empty string.
		/// </summary>
		public string CallSPtoString(string storProcName, ref DataTable dataObject, bool createUniqueName, string userId)
		{
			string ret = string.Empty;
			OracleCommand cmd = null;
			try
			{
				try
				{
					cmd = this.CreateSqlCommand(ref storProcName, ref dataObject, createUniqueName, ref userId);
					cmd.CommandTimeout = this.GetCommandTimeout();
                    // pResult is added after CreateSqlCommand has appended pCreateUniqueName and
                    // pUser, so the procedure must declare its output last.
                    OracleParameter parameter = cmd.Parameters.Add("pResult", OracleDbType.Varchar2, 4000);
					parameter.Direction = System.Data.ParameterDirection.Output;
					cmd.ExecuteNonQuery();

					ret = this.GetStringValue(cmd.Parameters["pResult"]);
				}
				catch (OracleException e)
				{
                    // The deadlock numbers are checked first so that they leave as
                    // DWCoreDeadlockInDatabaseException. All other errors are wrapped generically.
                    if (e.Number == 60 || e.Number == 2049 || e.Number == 4020 || e.Number == 18014)
                    {
                        //Only on these SQLServer or Oracle errors we retry the operation.
                        throw new DWCoreDeadlockInDatabaseException(e);
                    }
                    DWCoreDatabaseException thrownException = new DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
                    throw thrownException;                    
				}
				catch (Exception e)
				{
                    DWCoreException thrownException = new DWCoreException(e.Message, e);
                    throw thrownException;
				}
			}
			finally
			{
				if (cmd != null)
				{
					OracleExtensions.DisposeAll(cmd);
				}
			}
			return ret;
		}

		/// <summary>
		/// Calls a stored procedure with given parameter and result set.
		/// </summary>
        /// <param name="storProcName">the storedprocedure to call</param>
        /// <param name="userId">ID of the user who modified</param>
        /// <param name="parameter">input and output values for calling a stored procedure</param>
		public void CallVoidSp(string storProcName, string userId, ref SpParameter parameter)
		{
			OracleCommand cmd = null;
			try
			{
				// Calls package.procedure named by storProcName twice. The parameter set depends
				// on parameter.Type, and pUser is added last in every case.
				cmd = new OracleCommand(storProcName + "." + storProcName, this.m_Connection);
				try
				{
					cmd.CommandTimeout = this.GetCommandTimeout();
					cmd.CommandType = System.Data.CommandType.StoredProcedure;

					OracleParameter param;
					//add the parameter to the command
					switch (parameter.Type)
					{
						case StoredProcedureType.Unknown:
							param = cmd.Parameters.Add("pID", OracleDbType.Char, 36);
							param.Direction = System.Data.ParameterDirection.Input;
							// An Unknown type still sends a pID, filled with
							// DWCoreDefinition.NullObjectID.
							param.Value = DWCoreDefinition.NullObjectID;
							break;

						// The bulk form selects objects by the where clause. pPass is always 0 and
						// the comment is passed through.
						case StoredProcedureType.CheckinAll:
							param = cmd.Parameters.Add("pQuerydef", OracleDbType.Varchar2);
							param.Direction = System.Data.ParameterDirection.Input;
							param.Value = parameter.WhereClause;

							param = cmd.Parameters.Add("pRecursive", OracleDbType.Char);
							param.Direction = System.Data.ParameterDirection.Input;
							param.Value = parameter.Recursive ? '1' : '0';

							param = cmd.Parameters.Add("pPass", OracleDbType.Int16);
							param.Direction = System.Data.ParameterDirection.Input;
							param.Value = 0;

							param = cmd.Parameters.Add("pComment", OracleDbType.Varchar2);
							param.Direction = System.Data.ParameterDirection.Input;
							param.Value = parameter.Comment;
							break;

						case StoredProcedureType.UndoCheckoutAll:
							param = cmd.Parameters.Add("pQuerydef", OracleDbType.Varchar2);
							param.Direction = System.Data.ParameterDirection.Input;
							param.Value = parameter.WhereClause;

							param = cmd.Parameters.Add("pRecursive", OracleDbType.Char);
							param.Direction = System.Data.ParameterDirection.Input;
							param.Value = parameter.Recursive ? '1' : '0';
							break;

						// DeleteAll and UnDeleteAll bind the same four parameters and differ only
						// in pUndelete: '0' deletes and '1' restores. pParent is '0' in both.
						case StoredProcedureType.DeleteAll:
							param = cmd.Parameters.Add("pQuerydef", OracleDbType.Varchar2);
							param.Direction = System.Data.ParameterDirection.Input;
							param.Value = parameter.WhereClause;

							param = cmd.Parameters.Add("pRecursive", OracleDbType.Char);
							param.Direction = System.Data.ParameterDirection.Input;
							param.Value = parameter.Recursive ? '1' : '0';

							param = cmd.Parameters.Add("pParent", OracleDbType.Char);
							param.Direction = System.Data.ParameterDirection.Input;
							param.Value = '0';

							param = cmd.Parameters.Add("pUndelete", OracleDbType.Char);
							param.Direction = System.Data.ParameterDirection.Input;
							param.Value = '0';
							break;

						case StoredProcedureType.UnDeleteAll:
							param = cmd.Parameters.Add("pQuerydef", OracleDbType.Varchar2);
							param.Direction = System.Data.ParameterDirection.Input;
							param.Value = parameter.WhereClause;

							param = cmd.Parameters.Add("pRecursive", OracleDbType.Char);
							param.Direction = System.Data.ParameterDirection.Input;
							param.Value = parameter.Recursive ? '1' : '0';

							param = cmd.Parameters.Add("pParent", OracleDbType.Char);
							param.Direction = System.Data.ParameterDirection.Input;
							param.Value = '0';

							param = cmd.Parameters.Add("pUndelete", OracleDbType.Char);
							param.Direction = System.Data.ParameterDirection.Input;
							param.Value = '1';
							break;

						// The bulk checkout adds the silent flag and a fixed pParent of '0'.
						case StoredProcedureType.CheckoutAll:
							param = cmd.Parameters.Add("pQuerydef", OracleDbType.Varchar2);
							param.Direction = System.Data.ParameterDirection.Input;
							param.Value = parameter.WhereClause;

							param = cmd.Parameters.Add("pRecursive", OracleDbType.Char);
							param.Direction = System.Data.ParameterDirection.Input;
							param.Value = parameter.Recursive ? '1' : '0';

							param = cmd.Parameters.Add("pSilent", OracleDbType.Char);
							param.Direction = System.Data.ParameterDirection.Input;
							param.Value = parameter.Silent ? '1' : '0';

							param = cmd.Parameters.Add("pParent", OracleDbType.Char);
							param.Direction = System.Data.ParameterDirection.Input;
							param.Value = '0';
							break;

						// The single-object forms below mirror the bulk forms, with pID carrying
						// parameter.ObjectId in place of the where clause.
						case StoredProcedureType.Checkin:
							param = cmd.Parameters.Add("pID", OracleDbType.Char, 36);
							param.Direction = System.Data.ParameterDirection.Input;
							param.Value = parameter.ObjectId;

							param = cmd.Parameters.Add("pRecursive", OracleDbType.Char);
							param.Direction = System.Data.ParameterDirection.Input;
							param.Value = parameter.Recursive ? '1' : '0';

							param = cmd.Parameters.Add("pPass", OracleDbType.Int16);
							param.Direction = System.Data.ParameterDirection.Input;
							param.Value = 0;

							param = cmd.Parameters.Add("pComment", OracleDbType.Varchar2);
							param.Direction = System.Data.ParameterDirection.Input;
							param.Value = parameter.Comment;
							break;

						case StoredProcedureType.UndoCheckout:
							param = cmd.Parameters.Add("pID", OracleDbType.Char, 36);
							param.Direction = System.Data.ParameterDirection.Input;
							param.Value = parameter.ObjectId;

							param = cmd.Parameters.Add("pRecursive", OracleDbType.Char);
							param.Direction = System.Data.ParameterDirection.Input;
							param.Value = parameter.Recursive ? '1' : '0';
							break;

						case StoredProcedureType.Delete:
							param = cmd.Parameters.Add("pID", OracleDbType.Char, 36);
							param.Direction = System.Data.ParameterDirection.Input;
							param.Value = parameter.ObjectId;

							param = cmd.Parameters.Add("pRecursive", OracleDbType.Char);
							param.Direction = System.Data.ParameterDirection.Input;
							param.Value = parameter.Recursive ? '1' : '0';

							param = cmd.Parameters.Add("pParent", OracleDbType.Char);
							param.Direction = System.Data.ParameterDirection.Input;
							param.Value = '0';

							param = cmd.Parameters.Add("pUndelete", OracleDbType.Char);
							param.Direction = System.Data.ParameterDirection.Input;
							param.Value = '0';

							break;

						case StoredProcedureType.UnDelete:
							param = cmd.Parameters.Add("pID", OracleDbType.Char, 36);
							param.Direction = System.Data.ParameterDirection.Input;
							param.Value = parameter.ObjectId;

							param = cmd.Parameters.Add("pRecursive", OracleDbType.Char);
							param.Direction = System.Data.ParameterDirection.Input;
							param.Value = parameter.Recursive ? '1' : '0';

							param = cmd.Parameters.Add("pParent", OracleDbType.Char);
							param.Direction = System.Data.ParameterDirection.Input;
							param.Value = '0';

							param = cmd.Parameters.Add("pUndelete", OracleDbType.Char);
							param.Direction = System.Data.ParameterDirection.Input;
							param.Value = '1';
							break;

						case StoredProcedureType.Checkout:
							param = cmd.Parameters.Add("pID", OracleDbType.Char, 36);
							param.Direction = System.Data.ParameterDirection.Input;
							param.Value = parameter.ObjectId;

							param = cmd.Parameters.Add("pRecursive", OracleDbType.Char);
							param.Direction = System.Data.ParameterDirection.Input;
							param.Value = parameter.Recursive ? '1' : '0';

							param = cmd.Parameters.Add("pSilent", OracleDbType.Char);
							param.Direction = System.Data.ParameterDirection.Input;
							param.Value = parameter.Silent ? '1' : '0';

							param = cmd.Parameters.Add("pParent", OracleDbType.Char);
							param.Direction = System.Data.ParameterDirection.Input;
							param.Value = '0';
							break;

						// Sends one property name and its value as text for the object in pID.
						case StoredProcedureType.UpdateProperty:
							param = cmd.Parameters.Add("pID", OracleDbType.Char, 36);
							param.Direction = System.Data.ParameterDirection.Input;
							param.Value = parameter.ObjectId;

							param = cmd.Parameters.Add("pProperty", OracleDbType.Varchar2);
							param.Direction = System.Data.ParameterDirection.Input;
							param.Value = parameter.PropertyName;

							param = cmd.Parameters.Add("pValue", OracleDbType.Varchar2);
							param.Direction = System.Data.ParameterDirection.Input;
							param.Value = parameter.Value;
							break;

						default :
							break;
					}


					// Added after the switch, so pUser follows the type-specific parameters in
					// every case, which matters with positional binding.
					param = cmd.Parameters.Add("pUser", OracleDbType.Char, 36);
					param.Direction = System.Data.ParameterDirection.Input;
					param.Value = userId.ToUpper();

					//fill the output data
					cmd.ExecuteNonQuery();
				}
				catch (OracleException e)
				{
					if (e.Number == 60 || e.Number == 2049 || e.Number == 4020 || e.Number == 18014)
					{
						//Only on these SQLServer or Oracle errors we retry the operation.
						throw new DWCoreDeadlockInDatabaseException(e);
					}
					DWCoreDatabaseException thrownException = new DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
					throw thrownException;
				}
				catch (Exception e)
				{
					DWCoreException thrownException = new DWCoreException(e.Message, e);
					throw thrownException;
				}
			}
			finally
			{
				if (cmd != null)
				{
					OracleExtensions.DisposeAll(cmd);
				}
			}
		}

		/// <summary>
		/// Calls a stored procedure with given parameter and result set.
		/// </summary>
		/// <param name="storProcName">the storedprocedure to call</param>
		/// <param name="dataObject">the data row whose columns are passed as parameters</param>
		/// <param name="createUniqueName">whether a unique name is to be created</param>
        /// <param name="userId">ID of user who changed property</param>
		public void CallVoidSp(string storProcName, ref DataTable dataObject, bool createUniqueName, string userId)
		{
			// Runs the command that CreateSqlCommand builds from the first row of dataObject and
			// expects no output.
			OracleCommand cmd = null;
			try
			{
				try
				{
					cmd = this.CreateSqlCommand(ref storProcName, ref dataObject, createUniqueName, ref userId);
					cmd.CommandTimeout = this.GetCommandTimeout();
					cmd.ExecuteNonQuery();
				}
				catch (OracleException e)
				{
					if (e.Number == 60 || e.Number == 2049 || e.Number == 4020 || e.Number == 18014)
					{
						//Only on these SQLServer or Oracle errors we retry the operation.
						throw new DWCoreDeadlockInDatabaseException(e);
					}
					DWCoreDatabaseException thrownException = new DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
					throw thrownException;
				}
				catch (Exception e)
				{
					// The password-size exception is rethrown as it is, so callers can catch it by
					// type instead of finding it wrapped in a DWCoreException.
					if (e is DWCorePasswordTooLargeException)
					{
						//forward exception
						throw (DWCorePasswordTooLargeException)e;
					}
					DWCoreException thrownException = new DWCoreException(e.Message, e);
					throw thrownException;
				}
			}
			finally
			{
				if (cmd != null)
				{
					OracleExtensions.DisposeAll(cmd);
				}
			}
		}

		/// <summary>
		/// Reorganize the next free local child ids of the given parent.
		/// </summary>
		/// <param name="userId">ID of user who changed property</param>
		public void ChildNumberRangeReorganisation(string userId)
		{
			// Calls the stored procedure sfReorgChildOrder, which is not inside a package, with
			// only the upper-cased user ID.
			string storProcName = "sfReorgChildOrder";
			OracleCommand cmd = null;
			try
			{
				cmd = new OracleCommand(storProcName, this.m_Connection);
				cmd.CommandTimeout = this.GetCommandTimeout();

				try
				{
					cmd.CommandType = System.Data.CommandType.StoredProcedure;
					OracleParameter parameter = cmd.Parameters.Add("pUser", OracleDbType.Char, 36);
					parameter.Direction = System.Data.ParameterDirection.Input;
					parameter.Value = userId.ToUpper();

					//fill the output data
					cmd.ExecuteNonQuery();
				}
				catch (OracleException e)
				{
					DWCoreDatabaseException thrownException = new DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
					throw thrownException;
				}
				catch (Exception e)
				{
					DWCoreException thrownException = new DWCoreException(e.Message, e);
					throw thrownException;
				}
			}
			finally
			{
				if (cmd != null)
				{
					OracleExtensions.DisposeAll(cmd);
				}
			}
		}

		/// <summary>
		/// Writes the timeout number into the sObjSetting row that GetCommandTimeout reads, then
		/// marks the cache stale so that the next command reads the new value.
		/// </summary>
		public void SetCommandTimeout(int commandTimeout)
		{
			try
			{
				// The int is concatenated into the statement as digits, for example 300 gives "SET
				// VALUE=300".
				string sql = "UPDATE SOBJSETTING SET VALUE=" + commandTimeout + " where IDOBJSETTING='B53370CC-A2E3-4374-A93D-13ED07BAAC2C'";
                this.RunSqlVoid(sql);
				this.m_commandTimeoutChanged = true;
			}
			//check for exception. Is no error if the table still dows not exists.
			catch (OracleException oracleException)
			{
				if (oracleException.Number != 942)
				{
					DWCoreDatabaseException thrownException = new DWCoreDatabaseException(oracleException, oracleException.Number, ODPErrorConversion.Transform(oracleException), ODPErrorConversion.TransformToXML(oracleException));
					throw thrownException;
				}
					//no error occured if the table still does not exists
				else
				{
					return;
				}
			}
			catch (Exception e)
			{
				DWCoreException thrownException = new DWCoreException(e.Message, e);
				throw thrownException;
			}
		}

		/// <summary>
		/// Returns the cached timeout and rereads sObjSetting only when the flag is set. The
		/// adapter used here gets no CommandTimeout, because setting one through this method would
		/// call it recursively.
		/// </summary>
		public int GetCommandTimeout()
		{
			OracleDataAdapter adapter = null;
			try
			{
				if (this.m_commandTimeoutChanged)
				{
					using (DataTable dt = new DataTable())
					{
						string sql = "SELECT sObjSetting.Value FROM sObjSetting #NOLOCKHINT# WHERE IDObjSetting='B53370CC-A2E3-4374-A93D-13ED07BAAC2C'";
						sql = sql.Replace("#NOLOCKHINT#",this.NoLockHint);
						adapter = new OracleDataAdapter();
						adapter.SelectCommand = new OracleCommand(sql, this.m_Connection);
						adapter.Fill(dt);
						if (dt.Rows.Count > 0)
							m_commandTimeout = Convert.ToInt32(dt.Rows[0][0].ToString());
						// The flag is cleared even when no row was found, so the database is not
						// asked again until SetCommandTimeout sets it.
						this.m_commandTimeoutChanged = false;
					}
				}

			}
			//check for exception. Is no error if the table still dows not exists.
			catch (OracleException oracleException)
			{
				if (oracleException.Number != 942)
				{
					DWCoreDatabaseException thrownException = new DWCoreDatabaseException(oracleException, oracleException.Number, ODPErrorConversion.Transform(oracleException), ODPErrorConversion.TransformToXML(oracleException));
					throw thrownException;
				}
				//no error occured if the table still does not exists
				else
				{
					// When the table is absent, the cached value is returned and the flag stays
					// set, so the next call queries again.
					return m_commandTimeout;
				}
			}
			catch (Exception e)
			{
				DWCoreException thrownException = new DWCoreException(e.Message, e);
				throw thrownException;
			}
			finally
			{
				if (adapter != null)
				{
					OracleExtensions.DisposeAll(adapter);
				}
			}
			return m_commandTimeout;
		}

		/// <summary>
		/// Runs an anonymous PL/SQL block that calls sfCreateSPVersion or sfDeleteSPVersion with
		/// the escaped version string. For any other action, sql stays empty and is still passed to
		/// RunSqlVoid.
		/// </summary>
		public void DatabaseInterfaceAction(string version, DatabaseInterfaceActionStyle action)
		{
			try
			{
				string sql = string.Empty;
				switch (action)
				{
					case DatabaseInterfaceActionStyle.Activate:
						{
							sql = string.Format("begin sfCreateSPVersion('{0}'); end;", EscapeSqlLiteral(version));
							break;
						}
					case DatabaseInterfaceActionStyle.Deactivate:
						{
							sql = string.Format("begin sfDeleteSPVersion('{0}'); end;", EscapeSqlLiteral(version));
							break;
						}
				} 

                this.RunSqlVoid(sql);
			}
			catch (OracleException oracleException)
			{
				//we have a database error
				DWCoreDatabaseException thrownException = new DWCoreDatabaseException(oracleException, oracleException.Number, ODPErrorConversion.Transform(oracleException), ODPErrorConversion.TransformToXML(oracleException));
				throw thrownException;
			}
			catch (Exception e)
			{
				//we have a general server error
				DWCoreException thrownException = new DWCoreException(e.Message, e);
				throw thrownException;
			}
		}

		/// <summary>
		/// Calls dwTechName.GetValidTechName and returns three outputs: the proposed technical
		/// name, the invalid characters, and a flag that is true only when the procedure returns
		/// exactly "1".
		/// </summary>
		public void CallGetValidTechnicalName(string checkString, Guid objectTypeId, Guid objectId, Guid parentId, bool disableAsciiCheck, out string techName, out string invalidChars, out bool isValidTechName)
		{
			string objectIDString = objectId.ToString().ToUpper();
			string parentIDString = parentId.ToString().ToUpper();

			string sql = "dwTechName.GetValidTechName";
			OracleCommand cmd = null;
			try
			{
				cmd = new OracleCommand(sql, this.m_Connection);
				try
				{
					cmd.CommandTimeout = this.GetCommandTimeout();
					cmd.CommandType = System.Data.CommandType.StoredProcedure;

					OracleParameter param = cmd.Parameters.Add("pCheckString", OracleDbType.Varchar2, 200);
					param.Direction = System.Data.ParameterDirection.Input;
					param.Value = checkString;

					param = cmd.Parameters.Add("pObjectTypeID", OracleDbType.Char, 36);
					param.Direction = System.Data.ParameterDirection.Input;
					param.Value = objectTypeId.ToString().ToUpper();

					param = cmd.Parameters.Add("pObjectID", OracleDbType.Char, 36);
					param.Direction = System.Data.ParameterDirection.Input;
					param.Value = objectIDString;
					param = cmd.Parameters.Add("pParentID", OracleDbType.Char, 36);
					param.Direction = System.Data.ParameterDirection.Input;
					param.Value = parentIDString;

					param = cmd.Parameters.Add("pnoAsciiCheck", OracleDbType.Varchar2, 1);
					param.Direction = System.Data.ParameterDirection.Input;
					// The no-ASCII-check switch is a one-character text parameter holding 0, or 1
					// when disableAsciiCheck is set.
					param.Value = 0;
					if (disableAsciiCheck)
					{
						param.Value = 1;
					}

					cmd.Parameters.Add("pTechName", OracleDbType.Varchar2, 200);
					((OracleParameter)cmd.Parameters["pTechName"]).Direction = System.Data.ParameterDirection.Output;
					cmd.Parameters.Add("pInvalidChars", OracleDbType.Varchar2, 200);
					((OracleParameter)cmd.Parameters["pInvalidChars"]).Direction = System.Data.ParameterDirection.Output;
					cmd.Parameters.Add("pIsValidTechName", OracleDbType.Varchar2, 1);
					((OracleParameter)cmd.Parameters["pIsValidTechName"]).Direction = System.Data.ParameterDirection.Output;
					cmd.ExecuteNonQuery();

					//get out value
					techName = (((OracleParameter)cmd.Parameters["pTechName"]).Value).ToString();
					invalidChars = (((OracleParameter)cmd.Parameters["pInvalidChars"]).Value).ToString();
					string isValid = (((OracleParameter)cmd.Parameters["pIsValidTechName"]).Value).ToString();
					if (isValid == "1")
					{
						isValidTechName = true;
					}
					else
					{
						isValidTechName = false;
					}
				}
				catch (OracleException e)
				{
					DWCoreDatabaseException thrownException = new DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
					throw thrownException;
				}
				catch (Exception e)
				{
					DWCoreException thrownException = new DWCoreException(e.Message, e);
					throw thrownException;
				}
			}
			finally
			{
				if (cmd != null)
				{
					OracleExtensions.DisposeAll(cmd);
				}
			}
		}

		/// <summary>
		/// Calls sfGetBookingNumber2 and returns its integer output. A null periods or scenario is
		/// sent as DBNull, and each text field holds up to 72 (6 * 12) characters.
		/// </summary>
		public int CallGetNextBookingNumber(Guid applicationBookingStoreId, int year, Guid bookingType, string periods, string scenario)
		{
			int result = 0;
			string sql = "sfGetBookingNumber2";
			OracleCommand cmd = null;
			try
			{
				cmd = new OracleCommand(sql, this.m_Connection);
				try
				{
					cmd.CommandTimeout = this.GetCommandTimeout();
					cmd.CommandType = System.Data.CommandType.StoredProcedure;

					OracleParameter param = cmd.Parameters.Add("pIDApplicationBookingStore", OracleDbType.Char, 36);
					param.Direction = System.Data.ParameterDirection.Input;
					param.Value = applicationBookingStoreId.ToString().ToUpper();

					param = cmd.Parameters.Add("in_Year", OracleDbType.Int32);
					param.Direction = System.Data.ParameterDirection.Input;
					param.Value = year;

					param = cmd.Parameters.Add("pIDApplicationBookingType", OracleDbType.Char, 36);
					param.Direction = System.Data.ParameterDirection.Input;
					param.Value = bookingType.ToString().ToUpper();

					param = cmd.Parameters.Add("pPeriods", OracleDbType.Varchar2, 6 * 12);
					param.Direction = System.Data.ParameterDirection.Input;
					if (periods != null)
					{
						param.Value = periods;
					}
					else
					{
						param.Value = DBNull.Value;
					}

					param = cmd.Parameters.Add("pScenario", OracleDbType.Varchar2, 6 * 12);
					param.Direction = System.Data.ParameterDirection.Input;
					if (scenario != null)
					{
						param.Value = scenario;
					}
					else
					{
						param.Value = DBNull.Value;
					}

					param = cmd.Parameters.Add("pResult", OracleDbType.Int32);
					param.Direction = System.Data.ParameterDirection.Output;
					cmd.ExecuteNonQuery();

					result = Convert.ToInt32(((OracleParameter)cmd.Parameters["pResult"]).Value.ToString());
				}
				catch (OracleException e)
				{
					throw new DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
				}
				catch (Exception e)
				{
					throw new DWCoreException(e.Message, e);
				}
			}
			finally
			{
				if (cmd != null)
				{
					OracleExtensions.DisposeAll(cmd);
				}
			}
			return result;
		}

		/// <summary>
		/// Same inputs as CallGetNextBookingNumber for sfSetBookingNumber2. Here pResult is an
		/// input that carries the new value.
		/// </summary>
		public void CallSetNextBookingNumber(Guid applicationBookingStoreId, int year, Guid bookingType, string periods, string scenario, int value)
		{
			string sql = "sfSetBookingNumber2";
			OracleCommand cmd = null;
			try
			{
				cmd = new OracleCommand(sql, this.m_Connection);
				try
				{
					cmd.CommandTimeout = this.GetCommandTimeout();
					cmd.CommandType = System.Data.CommandType.StoredProcedure;

					OracleParameter param = cmd.Parameters.Add("pIDApplicationBookingStore", OracleDbType.Char, 36);
					param.Direction = System.Data.ParameterDirection.Input;
					param.Value = applicationBookingStoreId.ToString().ToUpper();

					param = cmd.Parameters.Add("in_Year", OracleDbType.Int32);
					param.Direction = System.Data.ParameterDirection.Input;
					param.Value = year;

					param = cmd.Parameters.Add("pIDApplicationBookingType", OracleDbType.Char, 36);
					param.Direction = System.Data.ParameterDirection.Input;
					param.Value = bookingType.ToString().ToUpper();

					param = cmd.Parameters.Add("pPeriods", OracleDbType.Varchar2, 6 * 12);
					param.Direction = System.Data.ParameterDirection.Input;
					if (periods != null)
					{
						param.Value = periods;
					}
					else
					{
						param.Value = DBNull.Value;
					}

					param = cmd.Parameters.Add("pScenario", OracleDbType.Varchar2, 6 * 12);
					param.Direction = System.Data.ParameterDirection.Input;
					if (scenario != null)
					{
						param.Value = scenario;
					}
					else
					{
						param.Value = DBNull.Value;
					}

					param = cmd.Parameters.Add("pResult", OracleDbType.Int32);
					param.Direction = System.Data.ParameterDirection.Input;
					param.Value = value;
					cmd.ExecuteNonQuery();
				}
				catch (OracleException e)
				{
					throw new DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
				}
				catch (Exception e)
				{
					throw new DWCoreException(e.Message, e);
				}
			}
			finally
			{
				if (cmd != null)
				{
					OracleExtensions.DisposeAll(cmd);
				}
			}
		}
		/// <summary>This method inserts protocol informations that could not be inserted like all other protocol informations</summary>
		/// <param name="type">The type of event:
		/// 1=Admin
		/// 2=User
		/// 3=System</param>
		/// <param name="application">The application that generated the event:
		/// 1=Administrator:
		///   2 = Server         
		///   5 = Admin          
		///   6 = Backup
		/// 2=Client:
		///   1 = Retrievel      
		///   3 = Publisher      
		///   4 = Needle         
		///   7 = Browser        
		/// 3=System</param>
		/// <param name="process">The name of the method</param>
		/// <param name="user">The current user</param>
		/// <param name="message">Message content</param>
		public void InsertAuditEntry(int type, int application, string process, string user, string message)
		{
			// Create the base insert string for the audit table
			StringBuilder sql = new StringBuilder();
			// Builds a literal INSERT with positional VALUES, so the order must follow the sAudit
			// column order. An empty or null process or message becomes NULL, quotes are doubled,
			// and the date is the client's local time, not the UTC that GetDbDate returns.
			sql.AppendFormat("INSERT INTO sAudit VALUES('{0}',{1},{2},'{3}',{4},to_date('{5}','yyyy-mm-dd hh24:mi:ss'),{6})"
				, Guid.NewGuid().ToString().ToUpper() // Create new guid for sAudit
				, type
				, application
				, EscapeSqlLiteral(user)
				, string.IsNullOrEmpty(process) ? "NULL" : "'" + process.Replace("'", "''") + "'"
				, System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") // Current date
				, string.IsNullOrEmpty(message) ? "NULL" : "'" + message.Replace("'", "''") + "'");

			// Insert the audit row without failing if error
			OracleCommand cmd = null;
			try
			{
				cmd = new OracleCommand(sql.ToString(), this.m_Connection);
				// GetCommandTimeout runs outside the inner try, so its exceptions still reach the
				// caller. Only a failing insert is ignored.
				cmd.CommandTimeout = this.GetCommandTimeout();
                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch (OracleException)
                {
					//nothing to do. Error in audit table does not result in further action
				}
                catch (System.Exception)
                {
					//nothing to do. Error in audit table does not result in further action
                }
            }
			finally
			{
				if (cmd != null)
				{
					OracleExtensions.DisposeAll(cmd);
				}
			}
		}

		/// <summary>Returns the converter string for this provider
		/// <returns>The converter string for this provider</returns>
		public string GetDbDateConverter()
		{
			// A format string with the value as {0} and the format as {1}. Combined with
			// GetDbDateFormat, the value v gives to_date('v', 'YYYY-MM-DD HH24:MI:SS').
			return "to_date('{0}', '{1}')";
		}

		/// <summary>Returns the format for timestamp strings used in convertString
		/// <returns>The timestamp string format for this provider</returns>
		public string GetDbDateFormat()
		{
            // The Oracle format mask that matches the converter above, using a 24-hour clock.
            return "YYYY-MM-DD HH24:MI:SS";
		}

		#endregion "IDatabaseConnector"

		#region "IDbTransaction"
		/// <summary>
		/// Starts a transaction only when none is active and the connection is open. Otherwise it
		/// does nothing, so the calls do not nest.
		/// </summary>
		public void BeginTransaction()
		{
			if ((this.m_Transaction == null) && (this.Connected()))
			{
				this.m_Transaction = this.m_Connection.BeginTransaction();
			}
		}

		/// <summary>
		/// Begins a transaction like the overload without arguments, then passes the given
		/// object-type names as one comma-separated string to dwretrieval.locktables. A call made
		/// while a transaction is already active does nothing at all.
		/// </summary>
		public void BeginTransaction(string[] objectNames)
		{
			//create new transaction if not in a transaction
			if ((this.m_Transaction == null) && (this.Connected()))
			{
				//start transaction
				this.m_Transaction = this.m_Connection.BeginTransaction();

				//create objecttype string
				StringBuilder builder = new StringBuilder();
				
				//add objecttypes to locklist
				for (int i = 0; i < objectNames.Length; i++)
				{
					// A comma is added whenever text is already present, even before a null entry.
					// ["A", null, "B"] gives "A,,B", and [null, "A"] gives "A".
					if (builder.Length > 0)
					{
						builder.Append(",");
					}
					if (objectNames[i] != null)
					{
						builder.Append(objectNames[i]);
					}
				}
				
				// With no names, or only nulls, the string is empty and locktables is not called.
				string objectTypeNames = builder.ToString();

				//call locktable sp if objecttypes are given
				if (objectTypeNames.Length > 0)
				{
					OracleCommand cmd = null;
					try
					{	
						try
						{
							// When this call fails, the transaction that was just started stays in
							// m_Transaction, and the caller has to roll it back.
							cmd = new OracleCommand("dwretrieval.locktables", this.m_Connection);
							cmd.CommandTimeout = this.GetCommandTimeout();
							cmd.CommandType = System.Data.CommandType.StoredProcedure;

							OracleParameter param = cmd.Parameters.Add("pObjectTypes", OracleDbType.Varchar2);
							param.Direction = System.Data.ParameterDirection.Input;
							param.Value = objectTypeNames;

							//fill the output data
							cmd.ExecuteNonQuery();
						}
						catch (OracleException e)
						{
							if (e.Number == 60 || e.Number == 2049 || e.Number == 4020 || e.Number == 18014)
                            {
                                //Only on these SQLServer or Oracle errors we retry the operation.
                                throw new DWCoreDeadlockInDatabaseException(e);
                            }
                            DWCoreDatabaseException thrownException = new DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
                            throw thrownException;
                        }
                        catch (Exception e)
                        {
                            DWCoreException thrownException = new DWCoreException(e.Message, e);
                            throw thrownException;
                        }
					}
					finally
					{
						if (cmd != null)
						{
							OracleExtensions.DisposeAll(cmd);
						}
					}
				}
			}
		}

		/// <summary>
		/// Commits, disposes and clears the field only when a transaction exists and the connection
		/// is open. In any other case it does nothing.
		/// </summary>
		public void CommitTransaction()
		{
			if ((this.m_Transaction != null)  && (this.Connected()))
			{
				this.m_Transaction.Commit();
				this.m_Transaction.Dispose();
				this.m_Transaction = null;
			}
		}

		/// <summary>
		/// Close calls this method before closing, so an open transaction is rolled back, not left
		/// pending.
		/// </summary>
		public void RollbackTransaction()
		{
			if ((this.m_Transaction != null)  && (this.Connected()))
			{
				this.m_Transaction.Rollback();
				this.m_Transaction.Dispose();
				this.m_Transaction = null;
			}
		}

		/// <summary>
		/// True only while a transaction object exists and the connection is still open.
		/// </summary>
		public bool InTransaction()
		{
			return (( this.m_Transaction != null) && (this.Connected()));
		}

		/// <summary>
		/// This provider always answers false.
		/// </summary>
		public bool InnerTransactionRollbacked()
		{
			return false; // Not implemented for OPD provider
		}
		#endregion

		#region "IDatabaseProtocol"
		/// <summary>
		/// Writes one sProtocol row with a literal INSERT: a new upper-case GUID, the escaped
		/// action, module and user, the local time, and the status text, or NULL when it is empty.
		/// Failed inserts are ignored.
		/// </summary>
		public void ProtocolAdministrationAction(string userName, string action, string module, string statusDesc)
		{
			string strStatusDesc = "NULL";
			if(statusDesc != null && statusDesc.Length > 0)
				strStatusDesc = "'" + statusDesc.Replace("'", "''") + "'";

			StringBuilder sql = new StringBuilder();
			sql.AppendFormat("INSERT INTO sProtocol VALUES('{0}','{1}','{2}','{3}',to_date('{4}','yyyy-mm-dd hh24:mi:ss'),{5})"
				, Guid.NewGuid().ToString().ToUpper() // Create new guid for sProtocol
				, EscapeSqlLiteral(action)		// Action that was performed
				, EscapeSqlLiteral(module)		// The module that the admin changed
				, EscapeSqlLiteral(userName)	// The current user
				, System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") // Current date
				, strStatusDesc); 

			string stmt = sql.ToString();
			// Insert the protocol row without failing if error
			using (OracleCommand cmd = new OracleCommand(stmt, this.m_Connection))
			{
				// The timeout lookup runs outside the inner try, so a failure there is not
				// ignored. Only the insert itself is covered.
				cmd.CommandTimeout = this.GetCommandTimeout();
                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch (OracleException)
                {
					//nothing to do. Error in protocol table does not result in further action
				}
                catch (System.Exception)
                {
					//nothing to do. Error in protocol table does not result in further action
                }
            }
		}

		#endregion "IDatabaseProtocol"

		#region "IDatabaseCreateExtended"

		/// <summary>
		/// Calls sfCreateExtProp with the object-type ID and the column, data type, property name
		/// and description, all bound in that order.
		/// </summary>
		public void CreateExtendedProperty(Guid objectTypeId, string columnName, string dataTypeName, string propertyName, string description)
		{
			string sqlCreateExtendedProperty = "sfCreateExtProp";
			OracleCommand cmd = null;
			try
			{
				cmd = new OracleCommand(sqlCreateExtendedProperty, this.m_Connection);
				cmd.CommandTimeout = this.GetCommandTimeout();
				cmd.CommandType = System.Data.CommandType.StoredProcedure;

				OracleParameter paramID = cmd.Parameters.Add("pObjectType", OracleDbType.Char, 36);
				paramID.Direction = System.Data.ParameterDirection.Input;
				paramID.Value = objectTypeId.ToString().ToUpper();

				OracleParameter param = cmd.Parameters.Add("pColumnName", OracleDbType.Varchar2);
				param.Direction = System.Data.ParameterDirection.Input;
				param.Value = columnName;

				param = cmd.Parameters.Add("pDataTypeName", OracleDbType.Varchar2);
				param.Direction = System.Data.ParameterDirection.Input;
				param.Value = dataTypeName;

				param = cmd.Parameters.Add("pPropertyName", OracleDbType.Varchar2);
				param.Direction = System.Data.ParameterDirection.Input;
				param.Value = propertyName;

				param = cmd.Parameters.Add("pDescription", OracleDbType.Varchar2);
				param.Direction = System.Data.ParameterDirection.Input;
				param.Value = description;

				try
				{
					cmd.ExecuteNonQuery();
				}
				catch (OracleException e)
				{
					throw new DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
				}
				catch (Exception e)
				{
					throw new DWCoreException(e.Message, e);
				}
			}
			finally
			{
				if (cmd != null)
				{
					OracleExtensions.DisposeAll(cmd);
				}
			}
		}

		/// <summary>
		/// Calls sfDropExtProp with the upper-cased ID. Its CommandTimeout is left at the command's
		/// default.
		/// </summary>
		public void DropExtendedProperty(Guid objectExtPropId)
		{
			string sqlExtendedProperty = "sfDropExtProp";
			OracleCommand cmd = null;
			try
			{
				cmd = new OracleCommand(sqlExtendedProperty, this.m_Connection);
				cmd.CommandType = System.Data.CommandType.StoredProcedure;

				OracleParameter paramID = cmd.Parameters.Add("pIDObjExtProp", OracleDbType.Char, 36);
				paramID.Direction = System.Data.ParameterDirection.Input;
				paramID.Value = objectExtPropId.ToString().ToUpper();

				try
				{
					cmd.ExecuteNonQuery();
				}
				catch (OracleException e)
				{
					throw new DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
				}
				catch (Exception e)
				{
					throw new DWCoreException(e.Message, e);
				}
			}
			finally
			{
				if (cmd != null)
				{
					OracleExtensions.DisposeAll(cmd);
				}
			}
		}

		#endregion
        /// <summary>
        /// Returns an empty builder. The overload below parses an existing string.
        /// </summary>
        public IConnectionStringBuilder GetConnectionStringBuilder()
        {
            return new OracleConnectionStringBuilder();
        }
        /// <summary>
        /// The constructor and the ConnectionString setter use this overload to rewrite incoming
        /// connection strings.
        /// </summary>
        public IConnectionStringBuilder GetConnectionStringBuilder(string sConnectionString)
        {
            return new OracleConnectionStringBuilder(sConnectionString);
        }
        #region private
        /// <summary>create an oracle command object depending on the stored procedure tye and call it instead of call by name</summary>
        private OracleCommand CreateSqlCommand(ref string SPName, ref DataTable DataObject, bool CreateUniqueName, ref string UserID)
        {
            //get short name
            string shortName = SPName.Substring(2, SPName.Length - 4);

            // The command targets package.procedure, both named SPName. shortName, used for the
            // lookups, drops the first two and last two characters, so "xxUserzz" gives "User".
            // SPName therefore needs at least four characters.
            OracleCommand cmd = new OracleCommand(SPName + "." + SPName, this.m_Connection);
            cmd.CommandTimeout = this.GetCommandTimeout();
            cmd.CommandType = System.Data.CommandType.StoredProcedure;

            //build the parameters
            DataRow dr = DataObject.Rows[0];

            //add all input properties
            foreach (DataColumn dataColumn in DataObject.Columns)
            {
                //don't add stamping informations
                string upperColumn = dataColumn.ColumnName.ToUpperInvariant();
                // Only the first row of DataObject is read, and each column becomes a parameter
                // named "p" plus the column name, in column order. Because binding is by position,
                // the column order must match the procedure. Stamp columns and columns typed
                // DBNull are skipped.
                if (upperColumn != "STAMPSTATUS" && upperColumn != "STAMPTIME" && upperColumn != "STAMPACTOR" && !(dataColumn.DataType == typeof(System.DBNull)))
                {
                    OracleParameter param;
                    // A Guid is sent as upper-case text in CHAR(36), and a DBNull cell is sent as
                    // DBNull.
                    if (dataColumn.DataType == typeof(Guid))
                    {
                        param = cmd.Parameters.Add("p" + dataColumn.ColumnName, OracleDbType.Char, 36);
                        param.Direction = System.Data.ParameterDirection.Input;
                        if (dr[dataColumn.ColumnName].GetType() == typeof(System.DBNull))
                        {
                            param.Value = DBNull.Value;
                        }
                        else
                        {
                            param.Value = dr[dataColumn.ColumnName].ToString().ToUpper();
                        }
                    }
                    else if (dataColumn.DataType == typeof(string))
                    {
                        // This lookup depends on ListOfObjects having run on this instance.
                        // Otherwise no key is found and every string column is bound as Varchar2.
                        string sKey = shortName + ":" + dataColumn.ColumnName;
                        sKey = sKey.ToUpper();
                        if (m_slXMls.ContainsKey(sKey))
                        {
                            param = cmd.Parameters.Add("p" + dataColumn.ColumnName, OracleDbType.Clob);
                            string s = dr[dataColumn.ColumnName].ToString();
                            // For a CLOB column an empty string is sent as DBNull. A non-empty
                            // value is passed as it stands.
                            if (s.Length > 0)
                            {
                                param.Value = dr[dataColumn.ColumnName];
                            }
                            else
                            {
                                param.Value = DBNull.Value;
                            }
                        }
                        else if (m_slBooleans.ContainsKey(sKey))
                        {
                            param = cmd.Parameters.Add("p" + dataColumn.ColumnName, OracleDbType.Char);
                            object o = dr[dataColumn.ColumnName];
                            if (o.GetType() != typeof(System.DBNull))
                            {
                                // Boolean columns stored as strings are sent as '1' for "TRUE" in
                                // any case or "1", and '0' for any other text. A DBNull cell
                                // passes through unchanged.
                                if (o.ToString().ToUpper() == "TRUE" || o.ToString() == "1")
                                {
                                    param.Value = '1';
                                }
                                else
                                {
                                    param.Value = '0';
                                }
                            }
                            else
                            {
                                param.Value = dr[dataColumn.ColumnName];
                            }
                        }
                        else
                        {
                            param = cmd.Parameters.Add("p" + dataColumn.ColumnName, OracleDbType.Varchar2);
                            param.Value = dr[dataColumn.ColumnName];
                        }

                        // Set once after the three string branches, so each of them ends with an
                        // input parameter.
                        param.Direction = System.Data.ParameterDirection.Input;
                    }
                    else if (dataColumn.DataType == typeof(bool))
                    {
                        param = cmd.Parameters.Add("p" + dataColumn.ColumnName, OracleDbType.Char);
                        param.Direction = System.Data.ParameterDirection.Input;
                        // A bool column is sent as the number 1 or 0 in a CHAR parameter.
                        bool b = Convert.ToBoolean(dr[dataColumn.ColumnName]);
                        if (b)
                        {
                            param.Value = 1;
                        }
                        else
                        {
                            param.Value = 0;
                        }
                    }
                    else if (dataColumn.DataType == typeof(int))
                    {
                        param = cmd.Parameters.Add("p" + dataColumn.ColumnName, OracleDbType.Int32);
                        param.Direction = System.Data.ParameterDirection.Input;
                        param.Value = dr[dataColumn.ColumnName];
                    }
                    else if (dataColumn.DataType == typeof(long))
                    {
                        param = cmd.Parameters.Add("p" + dataColumn.ColumnName, OracleDbType.Int64);
                        param.Direction = System.Data.ParameterDirection.Input;
                        param.Value = dr[dataColumn.ColumnName];
                    }
                    else if (dataColumn.DataType == typeof(decimal))
                    {
                        param = cmd.Parameters.Add("p" + dataColumn.ColumnName, OracleDbType.Decimal);
                        param.Direction = System.Data.ParameterDirection.Input;
                        param.Value = dr[dataColumn.ColumnName];
                    }
                    else if (dataColumn.DataType == typeof(double))
                    {
                        param = cmd.Parameters.Add("p" + dataColumn.ColumnName, OracleDbType.Double);
                        param.Direction = System.Data.ParameterDirection.Input;
                        param.Value = dr[dataColumn.ColumnName];
                    }
                    else if (dataColumn.DataType == typeof(DateTime))
                    {
                        // DateTime values are bound as TIMESTAMP, which keeps fractions of a
                        // second.
                        param = cmd.Parameters.Add("p" + dataColumn.ColumnName, OracleDbType.TimeStamp);
                        param.Direction = System.Data.ParameterDirection.Input;
                        param.Value = dr[dataColumn.ColumnName];
                    }
                    else if (dataColumn.DataType == typeof(byte[]))
                    {
                        // Byte arrays go in as a BLOB. A column of any type not listed here gets
                        // no parameter at all.
                        param = cmd.Parameters.Add("p" + dataColumn.ColumnName, OracleDbType.Blob);
                        param.Direction = System.Data.ParameterDirection.Input;
                        param.Value = dr[dataColumn.ColumnName];
                    }
                }
            }

            //add all input params
            OracleParameter param1;

            // These two parameters follow all column parameters. CallSPtoString appends pResult
            // after them.
            param1 = cmd.Parameters.Add("pCreateUniqueName", OracleDbType.Char);
            param1.Direction = System.Data.ParameterDirection.Input;
            if(CreateUniqueName)
                param1.Value = '1';
            else
                param1.Value = '0';

            param1 = cmd.Parameters.Add("pUser", OracleDbType.Char, 36);
            param1.Direction = System.Data.ParameterDirection.Input;
            // The user ID is passed as given, without upper-casing, unlike most other methods in
            // this class.
            param1.Value = UserID;

            return cmd;
        }

        /// <summary>
        /// Returns null for a missing parameter. A value that is not an OracleString is treated as
        /// Null, and Null gives an empty string. Otherwise the text is returned.
        /// </summary>
        private string GetStringValue(OracleParameter parameter)
        {
            if (parameter == null)
            {
                return null;
            }

            OracleString val = parameter.Value is OracleString ? (OracleString)parameter.Value : OracleString.Null;

            if (val == OracleString.Null)
            {
                return string.Empty;
            }
            else
            {
                return val.Value;
            }
        }

        /// <summary>doubles single quotes so that the value can be placed inside a sql string literal</summary>
        private static string EscapeSqlLiteral(string value)
        {
            // Doubles each single quote so the value can sit inside '...' in SQL, for example it's
            // becomes it''s. A null value stays null.
            return value == null ? null : value.Replace("'", "''");
        }

        #endregion
    }
}
