using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Drawing;
using System.Linq;
using System.Net;
using QuateTo.Controls;
using QuateTo.Resources;
using AlnoLix.Resource;
using AlnoLix.ServerAPI;
using AlnoLix.Tools;
using AlnoLix.Tools.Configuration;
using AlnoLix.Tools.Log;

namespace AlnoLix.ProviderODP
{
    /// <summary>
    /// Connection string builder class for Oracle with ODP.NET provider (<b>Oracle.DataAccess</b>).
    /// </summary>
    public class DWCoreOracleConnectionStringBuilder : DWCoreConnectionStringBuilderBase
    {
        #region Fields

        /// <summary>
        /// Connection string builder instance of the underlaying ADO.NET provider.
        /// </summary>
        private DbConnectionStringBuilder _ConnStrBuilder = new DbConnectionStringBuilder();

        /// <summary>
        /// Contains the supported key names of the connection string.
        /// </summary>
        public static class SupportedKeys
        {
            #region Constants, statics


            public const string PersistSecurityInfo = "Persist Security Info";
            public const string DataSource = "Data Source";
            public const string UserID = "User ID";
            public const string ConnectTimeout = "Connection Timeout";
            public const string ConnectionLifetime = "Connection Lifetime";
            public const string Pooling = "Pooling";
            public const string Enlist = "Enlist";
            public const string MaxPoolSize = "Max Pool Size";
            public const string MinPoolSize = "Min Pool Size";
            public const string Password = "Password";
            public const string DBAPrivilege = "DBA Privilege";
            public const string DecrPoolSize = "Decr Pool Size";
            public const string IncrPoolSize = "Incr Pool Size";

            /// <summary>
            /// Default values for all supported key
            /// </summary>
            public static readonly Dictionary<string, object> DefaultValues;

            /// <summary>
            /// Static initialisation (analog to static ctor)
            /// </summary>
            static SupportedKeys()
            {
                // Every key in this table is treated as supported: the parser re-adds and fills
                // from it, and FillDefaultValues walks it, so a new key needs both a constant and
                // a default here.
                DefaultValues = new Dictionary<string, object>();

                DefaultValues.Add(SupportedKeys.PersistSecurityInfo, true);
                DefaultValues.Add(SupportedKeys.DataSource, String.Empty);
                DefaultValues.Add(SupportedKeys.UserID, String.Empty);
                DefaultValues.Add(SupportedKeys.ConnectTimeout, "15");
                DefaultValues.Add(SupportedKeys.ConnectionLifetime, "0");
                DefaultValues.Add(SupportedKeys.Pooling, false);
                DefaultValues.Add(SupportedKeys.Enlist, false);
                DefaultValues.Add(SupportedKeys.MaxPoolSize, "100");
                DefaultValues.Add(SupportedKeys.MinPoolSize, "0");
                DefaultValues.Add(SupportedKeys.Password, String.Empty);
                // This default is stripped again by FillDefaultValues and by ToString, so the
                // "Default" privilege never reaches the emitted connection string.
                DefaultValues.Add(SupportedKeys.DBAPrivilege, OracleDBAPrivileg.Default);
                DefaultValues.Add(SupportedKeys.DecrPoolSize, "1");
                DefaultValues.Add(SupportedKeys.IncrPoolSize, "5");
            }

            #endregion

            #region Properties

            /// <summary>
            /// Gets an <c>IEnumerable</c> with the supported key names.
            /// </summary>
            public static IEnumerable Keys
            {
                get
                {
                    return DefaultValues.Keys;
                }
            }

            #endregion

        }
        #endregion

        #region Constructors and disposer

        /// <summary>
        /// Initializes a new empty instance.
        /// </summary>
        public DWCoreOracleConnectionStringBuilder()
        {
            Initialize();
        }

        /// <summary>
        /// Initializes a new instance based on a specified connection string.
        /// </summary>
        /// <param name="sConnString">The connection string.</param>
        public DWCoreOracleConnectionStringBuilder(string sConnString)
        {
            // A null or empty string skips Initialize entirely, so the builder stays empty and
            // AdvanceDataSource keeps its default of false; getters still work through the
            // defaults in GetConnPropertyValue.
            if (!String.IsNullOrEmpty(sConnString))
            {
                Initialize(sConnString);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Initializes a new connection string builder with default values.
        /// </summary>
        private void Initialize()
        {
            // no other providers supported yet
            this.AdvanceDataSource = false;

            FillDefaultValues();
        }

        /// <summary>
        /// Initializes a new connection string builder with given parameter.
        /// </summary>
        /// <param name="sConnString">The connection string.</param>
        private void Initialize(string sConnString)
        {
            // no other providers supported yet
            this.AdvanceDataSource = false;

            // A string without a ';' after its first character is taken as encrypted; a plain
            // string holding a single key, such as "Data Source=x", would also be sent to Decrypt.
            if (IsCrypted(sConnString))
            {
                sConnString = DWCryptography.Decrypt(sConnString);
            }

            try
            {
                // add known format ...
                _ConnStrBuilder.Clear();
                // Assigning ConnectionString throws ArgumentException on malformed input, which
                // moves control to the fallback parser below.
                _ConnStrBuilder.ConnectionString = sConnString;

                List<String> oKeyList = new List<String>();
                List<String> oCurrantConnectionStringKeyList = new List<String>();

                oKeyList.AddRange(SupportedKeys.DefaultValues.Keys);
                // Snapshot of the keys as parsed; the loops below work from the supported key
                // list, so unknown keys found in the input stay in the builder as they are.
                oCurrantConnectionStringKeyList.AddRange(_ConnStrBuilder.Keys as IEnumerable<String>);

                // Removing and re-adding each known key moves it after any unknown keys, in the
                // order of DefaultValues, so the emitted string has a stable key order.
                foreach (String testKey in oKeyList)
                {
                    // re add for correct order
                    if (_ConnStrBuilder.ContainsKey(testKey))
                    {
                        object oConObj = _ConnStrBuilder[testKey];
                        _ConnStrBuilder.Remove(testKey);
                        _ConnStrBuilder.Add(testKey, oConObj);
                    }
                }

                foreach (String testKey in oKeyList)
                {
                    // add missing
                    if (!_ConnStrBuilder.ContainsKey(testKey))
                    {
                        _ConnStrBuilder.Add(testKey, SupportedKeys.DefaultValues[testKey]);
                    }
                }

                // A data source holding a full "(DESCRIPTION=" network descriptor marks the
                // builder as advanced; the check ignores case and spaces, so "(DESCRIPTION ="
                // is detected as well.
                if (_ConnStrBuilder.ContainsKey(SupportedKeys.DataSource))
                {
                    string sDSWithoutSpaces = _ConnStrBuilder[SupportedKeys.DataSource].ToString().Replace(" ", "");
                    if (sDSWithoutSpaces.ToUpperInvariant().IndexOf("(DESCRIPTION=") > -1)
                    {
                        this.AdvanceDataSource = true;
                    }
                }
            }
            catch (ArgumentException e)
            {
                String sErrMsg = ((UICultureResourceManager)StringResource.Singleton).GetString("Msg_Error_IncorrectConnectionString");
                LOG.WriteError(sErrMsg + " (" + e.Message + ")");

                CommonBox.ShowWarning(((UICultureResourceManager)StringResource.Singleton).GetString("Err_ErrorTitle"), sErrMsg, e, null);

                // clear all keys in the builder
                _ConnStrBuilder.Clear();

                // add known format ...
                FillDefaultValues();

                // The fallback keeps only known keys whose name and value split cleanly on '=' and
                // ';'; values holding either character are cut or lost.
                TryParsingBySplitOp(sConnString);

                // After a failed parse any password taken by the fallback is dropped, because Add
                // overwrites it with the empty default.
                SetConnPropertyValue(SupportedKeys.Password, SupportedKeys.DefaultValues[SupportedKeys.Password]);
            }
        }

        /// <summary>
        /// Gets the values of connection string keys.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>Value of connection string key.</returns>
        private object GetConnPropertyValue(string name)
        {
            if (_ConnStrBuilder.ContainsKey(name))
            {
                return _ConnStrBuilder[name];
            }
            else
            {
                // Missing keys fall back to the defaults, so a getter never returns null for a
                // supported key; a name outside DefaultValues throws KeyNotFoundException.
                return SupportedKeys.DefaultValues[name];
            }
        }

        /// <summary>
        /// Sets the connection string values.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        private void SetConnPropertyValue(string name, object value)
        {
            try
            {
                if (name == null)
                    // nothing to do !!!
                    return;

                // Add on an existing key replaces its value, so setters overwrite instead of
                // duplicating.
                _ConnStrBuilder.Add(name, value);
            }
            catch (System.NotSupportedException exc)
            {
                LOG.WriteError(exc);
            }
        }

        /// <summary>
        /// Fills connection string builder with default values.
        /// </summary>
        private void FillDefaultValues()
        {
            foreach (String key in SupportedKeys.Keys)
            {
                try
                {
                    // Any failure on a default value is rethrown as an invalid-parameter exception
                    // naming that key, with the original exception dropped.
                    _ConnStrBuilder.Add(key, SupportedKeys.DefaultValues[key]);
                }
                catch (Exception)
                {
                    throw new InvalidConnectionStringParameterException(key);
                }
            }

            // The DBA privilege default is removed so that a fresh builder never emits "DBA
            // Privilege=Default".
            _ConnStrBuilder.Remove("DBA Privilege");
        }

        /// <summary>
        /// Tries to parse given connection string by splitting the connection string by ';' chars.
        /// </summary>
        /// <param name="sConnString">The connection string.</param>
        private void TryParsingBySplitOp(string sConnString)
        {
            List<string> liKnowKeys = new List<string>();

            foreach (string key in SupportedKeys.Keys)
            {
                liKnowKeys.Add(key.ToLowerInvariant());
            }

            string[] arParams = sConnString.Split(';');

            foreach (string param in arParams)
            {
                string[] arNameValue = param.Split('=');
                // Key matching ignores case, but the key is added with the casing found in the
                // input.
                if (arNameValue.Length > 1 && arNameValue.GetValue(0).ToString().ToLowerInvariant().Trim().Length > 0 && liKnowKeys.Contains(arNameValue.GetValue(0).ToString().ToLowerInvariant().Trim()))
                {
                    // A part without '=' is skipped, as it carries no value.
                    _ConnStrBuilder.Add(arNameValue.GetValue(0).ToString().Trim(), arNameValue.GetValue(1).ToString().Trim());
                }
            }
        }

        /// <summary>
        /// Indicates whether given connection or not, using a simple
        /// ';' check. Comfortable connection strings will have it.
        /// </summary>
        /// <param name="cryptedString">The crypted string.</param>
        /// <returns>Result of the check.</returns>
        private bool IsCrypted(string cryptedString)
        {
            // IndexOf must be greater than 0, so a string starting with ';' counts as encrypted
            // too.
            return !(cryptedString.IndexOf(';') > 0);
        }

        /// <summary>
        /// Gets the concret (DNS) name if the hostname is local to prevent 
        /// Oracle from autoconversion (in some special cases of ODP.NET !!!!)
        /// </summary>
        /// <param name="sHostName">Name of the s host.</param>
        /// <returns>DNS name</returns>
        private string ConvertLocalHostToDNSName(string sHostName)
        {
            // Only these three local aliases are swapped for the machine's host name; comparison
            // ignores case.
            if (sHostName.ToLower() == "localhost" || sHostName.ToLower() == "(local)" || sHostName.ToLower() == "local")
            {
                return Dns.GetHostName();
            }
            else
            {
                return sHostName;
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// <see cref="ConnectionLifetime"/> key
        /// </summary>
        public override string ConnectionLifetime
        {
            get { return GetConnPropertyValue(SupportedKeys.ConnectionLifetime).ToString(); }
            set { SetConnPropertyValue(SupportedKeys.ConnectionLifetime, value); }
        }

        public override string ConnectTimeout
        {
            get { return GetConnPropertyValue(SupportedKeys.ConnectTimeout).ToString(); }
            set { SetConnPropertyValue(SupportedKeys.ConnectTimeout, value); }
        }

        public override string DataSource
        {
            // The getter returns the resolved host name, while the stored value keeps the alias as
            // given.
            get { return ConvertLocalHostToDNSName(GetConnPropertyValue(SupportedKeys.DataSource).ToString()); }
            set
            {
                // Setting the data source always recomputes AdvanceDataSource, so it follows the
                // last value assigned; spaces are ignored; a null value throws NullReferenceException.
                if (value.Replace(" ", "").ToUpperInvariant().IndexOf("(DESCRIPTION=") > -1)
                {
                    this.AdvanceDataSource = true;
                }
                else
                {
                    this.AdvanceDataSource = false;
                }

                SetConnPropertyValue(SupportedKeys.DataSource, value);
            }
        }

        public override bool Enlist
        {
            get { return Convert.ToBoolean(GetConnPropertyValue(SupportedKeys.Enlist)); }
            set { SetConnPropertyValue(SupportedKeys.Enlist, value); }
        }

        public override bool PersistSecurityInfo
        {
            get { return Convert.ToBoolean(GetConnPropertyValue(SupportedKeys.PersistSecurityInfo)); }
            set { SetConnPropertyValue(SupportedKeys.PersistSecurityInfo, value); }
        }

        public override bool Pooling
        {
            get { return Convert.ToBoolean(GetConnPropertyValue(SupportedKeys.Pooling)); }
            set { SetConnPropertyValue(SupportedKeys.Pooling, value); }
        }

        public override string MaxPoolSize
        {
            get { return GetConnPropertyValue(SupportedKeys.MaxPoolSize).ToString(); }
            set { SetConnPropertyValue(SupportedKeys.MaxPoolSize, value); }
        }

        public override string MinPoolSize
        {
            get { return GetConnPropertyValue(SupportedKeys.MinPoolSize).ToString(); }
            set { SetConnPropertyValue(SupportedKeys.MinPoolSize, value); }
        }

        public override string Password
        {
            get { return GetConnPropertyValue(SupportedKeys.Password).ToString(); }
            set { SetConnPropertyValue(SupportedKeys.Password, value); }
        }

        public override string UserID
        {
            get { return GetConnPropertyValue(SupportedKeys.UserID).ToString(); }
            set { SetConnPropertyValue(SupportedKeys.UserID, value); }
        }

        public override bool ConnectionReset
        {
            // Keys from other providers are not part of this builder, so both accessors always
            // throw.
            get { throw new MemberAccessException(); }
            set { throw new MemberAccessException(); }
        }

        public override bool Encrypt
        {
            get { throw new MemberAccessException(); }
            set { throw new MemberAccessException(); }
        }

        public override string InitialCatalog
        {
            get { throw new MemberAccessException(); }
            set { throw new MemberAccessException(); }
        }

        public override string IntegratedSecurity
        {
            get { throw new MemberAccessException(); }
            set { throw new MemberAccessException(); }
        }

        public override OracleDBAPrivileg DBAPrivilege
        {
            // The value may be stored as the enum or as its text, so it goes through its string
            // form; unknown text makes Enum.Parse throw ArgumentException.
            get { return (OracleDBAPrivileg)Enum.Parse(typeof(OracleDBAPrivileg), GetConnPropertyValue(SupportedKeys.DBAPrivilege).ToString()); }
            set { SetConnPropertyValue(SupportedKeys.DBAPrivilege, value); }
        }

        public override string DecrPoolSize
        {
            get { return GetConnPropertyValue(SupportedKeys.DecrPoolSize).ToString(); }
            set { SetConnPropertyValue(SupportedKeys.DecrPoolSize, value); }
        }

        public override string IncrPoolSize
        {
            get { return GetConnPropertyValue(SupportedKeys.IncrPoolSize).ToString(); }
            set { SetConnPropertyValue(SupportedKeys.IncrPoolSize, value); }
        }

        /// <summary>
        /// Indicates whether the specific connection string is advance or not.
        /// </summary>
        public override bool AdvanceDataSource
        {
            get;
            set;
        }


        #region Meta DB

        /// <summary>
        /// Gets the Oracle net service description of an advanced data source.
        /// </summary>
        /// <returns>Retrieved <see cref="OracleNetServiceDescription"/>, or <c>null</c> if the data source is not advanced.</returns>
        public override OracleNetServiceDescription GetOracleNetServiceDescription()
        {
            try 
            {
                if (this.AdvanceDataSource)
                {
                    // Only an advanced data source is parsed as a net service description; a
                    // simple alias or host name returns null. The parser takes spaceless text.
                    return OracleNetServiceNameLoader.GetOracleNetServiceDescription(this.DataSource.Replace(" ", ""));
                }
                else
                {
                    return null;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion

        #region Configuration/Management related

        /// <summary>
        /// Creates a <see cref="IRepositoryDatabase"/> object based on current context.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="description">The description.</param>
        /// <param name="primary">Indicates whether the database is primary.</param>
        /// <param name="activated">Indicates whether the database is activated.</param>
        /// <returns>Created <see cref="IRepositoryDatabase"/></returns>
        public override object GetDatabase(string name, string description, bool primary, bool activated)
        {
            // The stored connection string always carries the password. The primary and activated
            // arguments are not applied to the created entry.
            IRepositoryDatabase repDb = ConfigurationFactory.CreateDatabase(name, DatabaseProviderType.Oracle9i, this.ToString(true));

            repDb.Description = description;
            
            return repDb;
        }
        #endregion

        #endregion

        #region Other members

        /// <summary>
        /// Returns a connection string contains all connection string key values.
        /// </summary>
        /// <returns>The connection string.</returns>
        public override String ToString()
        {
            return ToString(false);
        }

        /// <summary>
        /// Returns a connection string contains all connection string key values.
        /// </summary>
        /// <param name="bWithPassword">Determines whether returned coonection string contains password or not.</param>
        /// <returns>The connection string.</returns>
        public override string ToString(bool bWithPassword)
        {
            object oPWValue = null;
            object oDSValue = null;
            bool bPasswordRemoved = false;
            // The password is blanked only for the duration of the output and put back below, so
            // the builder keeps it either way.
            if (_ConnStrBuilder.ContainsKey(SupportedKeys.Password) && !bWithPassword)
            {
                oPWValue = _ConnStrBuilder[SupportedKeys.Password];
                _ConnStrBuilder[SupportedKeys.Password] = null;
                bPasswordRemoved = true;
            }

            if (_ConnStrBuilder.ContainsKey(SupportedKeys.DataSource))
            {
                oDSValue = _ConnStrBuilder[SupportedKeys.DataSource];
                // The alias-to-host swap is temporary as well; the original value is restored
                // after the string is built.
                _ConnStrBuilder[SupportedKeys.DataSource] = ConvertLocalHostToDNSName(oDSValue.ToString());
            }

            // remove default value, because of possible exception in Odp.Net 
            if (_ConnStrBuilder.ContainsKey(SupportedKeys.DBAPrivilege) && _ConnStrBuilder[SupportedKeys.DBAPrivilege].ToString().ToLowerInvariant() == "default")
            {
                // Unlike the password and data source, a "Default" privilege removed here is not
                // restored afterwards.
                _ConnStrBuilder.Remove(SupportedKeys.DBAPrivilege);
            }

            // The string must be taken before the restore steps, which undo the temporary changes
            // made above.
            string sTempString = _ConnStrBuilder.ConnectionString;

            if (bPasswordRemoved)
            {
                _ConnStrBuilder[SupportedKeys.Password] = oPWValue;
            }

            if (_ConnStrBuilder.ContainsKey(SupportedKeys.DataSource))
            {
                _ConnStrBuilder[SupportedKeys.DataSource] = oDSValue;
            }

            return sTempString;
        }
        #endregion
    }
}
