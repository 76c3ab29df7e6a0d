/*
 * Keeps one stored SSO provider version: its keys, its configuration string and the provider
 * assembly bytes, mapped to and from a database row. Load fills the fields from a row, and Save
 * writes back only the parts that are new or that ChangedConfiguration or SetAssembly flagged as
 * changed. The assembly blob is loaded lazily through the parent's connection on first access,
 * unless the row or a source entry already supplied it. Both stored blobs are BinaryFormatter
 * streams that start with a header string and a version number, and they are read back through a
 * binder that accepts only a fixed set of types; the layout of the information blob depends on the
 * database interface version.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using System.Data;
using System.Data.SqlTypes;
using System.Drawing;
using Microsoft.SqlServer.Server;
using System.Reflection;
using System.IO;
using System.Security.Principal;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Microsoft.Win32;

using QuateTo.Tools;
using QuateTo.Controls;

using AlnoLix.ServerAPI;
using AlnoLix.ServerLibrary;
using AlnoLix.Resource;
using AlnoLix.Tools;
using AlnoLix.Tools.Configuration;
using AlnoLix.LogAPI;
using AlnoLix.SsoProvider;
using AlnoLix.ServerAPI.Database;

namespace ZalneZa.Repository.Sso
{
    /// <summary>
    /// Descibes a DW Core Sso Provider
    /// </summary>
    internal class SsoProviderEntry
    {
        #region Constants
        /// <summary>
        /// Object name passed to SelectObject when LoadLazy fetches the row by Id.
        /// </summary>
        internal const string ObjectName = "SsoProviderEntry";
        internal const string ColumnId = "ID";
        internal const string ColumnSsoType = "SSOType";
        const string ColumnPath = "Path";
        const string ColumnVersion = "Version";
        const string ColumnAssembly = "Assembly";
        const string ColumnParameter = "Parameter";
        const string ColumnInformation = "Information";
        const string ColumnIdVersion = "IDVersion";

        /// <summary>
        /// Marker written first in the information blob; DeserializeInformation throws
        /// FormatException when the first value differs.
        /// </summary>
        const string InformationStreamHeader = "COS-SsoProviderInformation";

        /// <summary>
        /// Assembly blob layout: this header, then AssemblyStreamVersion, then AssemblyStreamFile
        /// as the stream kind, then the assembly full name, then the raw file bytes. Both integers
        /// are 1 but are written and checked as separate fields.
        /// </summary>
        const string AssemblyStreamHeader = "COS-SsoProvider";
        const int AssemblyStreamVersion = 1;
        const int AssemblyStreamFile = 1;
        #endregion

        #region Private Members
        private SsoProvider _parent;
        /// <summary>
        /// Set by SetAssembly and cleared by Load and Save; for an existing row it decides whether
        /// Save rewrites the version, assembly and information columns.
        /// </summary>
        private bool _assemblyModified;
        /// <summary>
        /// Set by ChangedConfiguration; for an existing row it tells Save to rewrite the parameter
        /// column.
        /// </summary>
        private bool _configurationModified;
        /// <summary>
        /// True once the assembly name and bytes are in memory or known to be unavailable, so
        /// LoadLazy queries at most once per instance.
        /// </summary>
        private bool _lazyLoaded;
        private AssemblyName _assemblyName;
        private byte[] _assemblyStream;
        #endregion

        #region Construction
        /// <summary>
        /// New sso provier instance
        /// </summary>
        /// <param name="parent"></param>
        public SsoProviderEntry(SsoProvider parent)
        {
            // A new entry starts with an empty Id and no assembly; SetAssembly has to run before
            // Save, because Save reads AssemblyFullName.Name for new rows.
            _parent = parent;
            Implementation = SsoImplementation.New;
        }
        /// <summary>
        /// Loaded from database sso provider instance
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="type"></param>
        /// <param name="provider"></param>
        /// <param name="version"></param>
        public SsoProviderEntry(SsoProvider parent, SsoImplementation type, Guid provider, Guid version)
        {
            // Configuration and assembly data are not filled here; the assembly arrives later
            // through LoadLazy.
            _parent = parent;
            Implementation = type;
            ProviderType = provider;
            VersionId = version;
        }
        /// <summary>
        /// New sso provider instance form existing source instance
        /// </summary>
        /// <param name="source"></param>
        /// <param name="version"></param>
        public SsoProviderEntry(SsoProviderEntry source, Guid version)
        {
            _parent = source._parent;
            // Marked as loaded because the source's assembly data is taken over directly, and the
            // byte array reference is shared, not copied. Id stays empty, so Save treats the copy
            // as a new row and writes every column under the new version key.
            _lazyLoaded = true;
            _assemblyName = source._assemblyName;
            _assemblyStream = source._assemblyStream;
            Implementation = source.Implementation;
            ProviderType = source.ProviderType;
            Configuration = source.Configuration;
            AssemblyVersion = source.AssemblyVersion;
            VersionId = version;
        }
        #endregion

        #region Publics
        /// <summary>
        /// Sso provider instance primary key
        /// </summary>
        public Guid Id { get; internal set; }
        /// <summary>
        /// Version primary key
        /// </summary>
        public Guid VersionId { get; private set; }
        /// <summary>
        /// Database interface version
        /// </summary>
        public IDatabaseInterfaceInfo InterfaceVersion
        {
            get
            {
                // First throws InvalidOperationException when no database interface matches
                // VersionId, and the cast requires the connection to be an IDWCoreAdministration.
                return ((IDWCoreAdministration)_parent.Manager.Connection).DatabaseInterfaces
                    .First(i => i.Id == VersionId);
            }
        }
        /// <summary>
        /// Type
        /// </summary>
        public Guid ProviderType { get; private set; }
        /// <summary>
        /// Implementation type
        /// </summary>
        public SsoImplementation Implementation { get; private set; }
        /// <summary>
        /// Provider configuration string
        /// </summary>
        public string Configuration { get; private set; }
        /// <summary>
        /// Assembly version
        /// </summary>
        public Version AssemblyVersion { get; private set; }
        /// <summary>
        /// Assembly full name
        /// </summary>
        public AssemblyName AssemblyFullName
        {
            get
            {
                // For a stored entry this may issue a database query on first access.
                LoadLazy();
                return _assemblyName;
            }
        }
        /// <summary>
        /// Assembly base stream
        /// </summary>
        public byte[] AssemblyStream
        {
            get
            {
                LoadLazy();
                return _assemblyStream;
            }
        }

        /// <summary>
        /// Load data from database
        /// </summary>
        /// <param name="dr"></param>
        public void Load(DataRow dr)
        {
            Id = DWConvertion.ToGuid(dr[ColumnId]);
            ProviderType = DWConvertion.ToGuid(dr[ColumnSsoType]);
            AssemblyVersion = new Version((string)dr[ColumnVersion]);
            VersionId = DWConvertion.ToGuid(dr[ColumnIdVersion]);

            // When the row already includes the assembly column, the entry counts as loaded even
            // if the value is null, so no second query is made. Rows selected without that column
            // leave loading to LoadLazy.
            if (dr.Table.Columns.Contains(ColumnAssembly))
            {
                _lazyLoaded = true;
                if (!(dr[ColumnAssembly] is DBNull))
                {
                    DeserializeAssembly((byte[])dr[ColumnAssembly]);
                }
            }

            if (!(dr[ColumnParameter] is DBNull))
            {
                Configuration = (string)dr[ColumnParameter];
            }

            // Stays Unknown when the information column is null; otherwise DeserializeInformation
            // sets Old or the stored value.
            Implementation = SsoImplementation.Unknown;
            if (!(dr[ColumnInformation] is DBNull))
            {
                DeserializeInformation((byte[])dr[ColumnInformation]);
            }

            // The fields now match the row, so nothing is pending for Save.
            _assemblyModified = false;
            _configurationModified = false;
        }
        /// <summary>
        /// Save data to database
        /// </summary>
        /// <param name="dr"></param>
        public void Save(DataRow dr)
        {
            // An empty Id marks a row not yet stored. The key columns are written only in that
            // case, and all three blocks below run regardless of the flags.
            if (Id == Guid.Empty)
            {
                dr[ColumnSsoType] = ProviderType.ToString().ToUpper();
                dr[ColumnPath] = AssemblyFullName.Name;
                dr[ColumnIdVersion] = VersionId.ToString().ToUpper();
            }

            if (_assemblyModified || (Id == Guid.Empty))
            {
                dr[ColumnVersion] = AssemblyVersion.ToString();
                // SerializeInformation reads the parent's current Provider and looks up the stream
                // version from VersionId, so both must be available here.
                dr[ColumnAssembly] = SerializeAssembly();
                dr[ColumnInformation] = SerializeInformation();

                _assemblyModified = false;
            }

            if (_configurationModified || (Id == Guid.Empty))
            {
                // An empty or null configuration is stored as DBNull rather than as an empty
                // string.
                if (!string.IsNullOrEmpty(Configuration))
                {
                    dr[ColumnParameter] = Configuration;
                }
                else
                {
                    dr[ColumnParameter] = DBNull.Value;
                }
                _configurationModified = false;
            }
        }
        /// <summary>
        /// Member configuration changed
        /// </summary>
        /// <param name="configuration"></param>
        public void ChangedConfiguration(string configuration)
        {
            _configurationModified = true;
            Configuration = configuration;
        }
        /// <summary>
        /// Initialize with new assembly
        /// </summary>
        /// <param name="assembly"></param>
        public void SetAssembly(SsoImplementation implementation, System.Reflection.Assembly assembly)
        {
            // The assembly is marked for rewriting and also as loaded, so a later LoadLazy cannot
            // replace these bytes with the stored ones.
            _assemblyModified = true;
            _lazyLoaded = true;
            
            Implementation = implementation;

            _assemblyName = assembly.GetName();
            AssemblyVersion = assembly.GetName().Version;

            // The bytes are read from the file at assembly.Location, so the assembly must have
            // been loaded from a file on disk.
            using (FileStream fs = File.OpenRead(assembly.Location))
            {
                byte[] bin = new byte[fs.Length];
                fs.Read(bin, 0, bin.Length);
                _assemblyStream = bin;
            }
        }
        #endregion

        #region Private Implementation

        #region support

        /// <summary>
        /// Restricts stored streams to the types written by this class
        /// </summary>
        private sealed class StreamBinder : SerializationBinder
        {
            /// <summary>
            /// Covers every type that SerializeAssembly and SerializeInformation write, including
            /// Icon for the provider icons and SsoImplementation for version 9 information streams.
            /// </summary>
            private static readonly Type[] KnownTypes =
            {
                typeof(string), typeof(int), typeof(bool), typeof(byte[]), typeof(Guid), typeof(Version),
                typeof(Icon), typeof(Size), typeof(SsoImplementation)
            };

            /// <summary>
            /// Matches only on the full type name and ignores the assembly name; any other type
            /// stops deserialization with a SerializationException.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                foreach (Type t in KnownTypes)
                {
                    if (t.FullName == typeName)
                    {
                        return t;
                    }
                }
                throw new SerializationException("Unexpected type " + typeName);
            }
        }

        private void LoadLazy()
        {
            // we lazy load the assembly data as it is not often used
            if (!_lazyLoaded)
            {
                // Set before the query, so a lookup that fails or finds no row is not repeated.
                _lazyLoaded = true;
                // Entries with an empty Id have nothing stored yet, so they keep whatever
                // SetAssembly or the copy constructor provided.
                if (Id != Guid.Empty)
                {
                    // we have a valid id, so we can load the row

                    using (DataTable t = _parent.Manager.Connection.SelectObject(ObjectName, Id.ToString().ToUpper(), true))
                    {
                        // this is a lazy load so if we have a data table that means that the row exist
                        if (t.Rows.Count == 1)
                        {
                            DataRow r = t.Rows[0];

                            // load assembly
                            if (!(r[ColumnAssembly] is DBNull))
                            {
                                DeserializeAssembly((byte[])r[ColumnAssembly]);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the five values in the order DeserializeAssembly reads them back; reading
        /// AssemblyFullName and AssemblyStream may trigger LoadLazy first.
        /// </summary>
        private byte[] SerializeAssembly()
        {
            byte[] res;
            using (MemoryStream ms = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(ms, AssemblyStreamHeader); // the stream is marked as an Sso provider stream
                formatter.Serialize(ms, AssemblyStreamVersion); // the stream is version 1.
                formatter.Serialize(ms, AssemblyStreamFile);
                formatter.Serialize(ms, AssemblyFullName.FullName);
                formatter.Serialize(ms, AssemblyStream);


                res = ms.ToArray();
            }

            return res;
        }
        /// <summary>
        /// Reads the header, version and kind in order and throws FormatException on any mismatch.
        /// The assembly name is assigned before the kind is checked, so a wrong kind still leaves
        /// _assemblyName replaced.
        /// </summary>
        private void DeserializeAssembly(byte[] stream)
        {
            using (MemoryStream ms = new MemoryStream(stream))
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Binder = new StreamBinder();

                string header = (string)formatter.Deserialize(ms);
                if (header != AssemblyStreamHeader)
                {
                    throw new FormatException("Incorrect header");
                }
                int version = (int)formatter.Deserialize(ms);
                if (version != AssemblyStreamVersion)
                {
                    throw new FormatException("Unsupported version");
                }
                int type = (int)formatter.Deserialize(ms);
                _assemblyName = new AssemblyName((string)formatter.Deserialize(ms));
                if (type == AssemblyStreamFile)
                {
                    _assemblyStream = (byte[])formatter.Deserialize(ms);
                }
                else
                {
                    throw new FormatException("Unexpected stream type");
                }
            }
        }

        #endregion

        #region Serialize Informtion
        /// <summary>
        /// The field order here must mirror DeserializeInformation. The stream version decides the
        /// optional fields: above 6 a placeholder string, above 7 the assembly name, above 8 the
        /// Implementation value. For example, version 8 writes the placeholder and the assembly
        /// name but no Implementation.
        /// </summary>
        private byte[] SerializeInformation()
        {
            ISsoProviderInformation info = _parent.Provider;

            byte[] res;
            using (MemoryStream ms = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter();
                int streamVersion = GetInformationStreamVersion();

                formatter.Serialize(ms, InformationStreamHeader); // the stream is marked as an Sso Provider Manager stream
                formatter.Serialize(ms, streamVersion);

                // Fixed type label string, which the reader reads and discards.
                formatter.Serialize(ms, "AlnoLix.SsoProvider.SsoProviderInformation");
                formatter.Serialize(ms, info.ProviderType);
                formatter.Serialize(ms, info.ProviderUserType);
                formatter.Serialize(ms, info.ProviderGroupType);
                SerializeIcon(formatter, ms, info.ProviderIconLarge);
                SerializeIcon(formatter, ms, info.ProviderIconSmall);
                SerializeIcon(formatter, ms, info.UserIconLarge);
                SerializeIcon(formatter, ms, info.UserIconSmall);
                SerializeIcon(formatter, ms, info.GroupIconLarge);
                SerializeIcon(formatter, ms, info.GroupIconSmall);
                formatter.Serialize(ms, info.NeedsUserName);
                formatter.Serialize(ms, info.NeedsUserPassword);
                formatter.Serialize(ms, info.SupportsCurrentUser);
                if (streamVersion > 6)
                {
                    formatter.Serialize(ms, String.Empty); // no longer used placeholder
                }
                formatter.Serialize(ms, info.Version);
                formatter.Serialize(ms, info.ExtendedInformation);
                formatter.Serialize(ms, info.Company);
                if (streamVersion > 7)
                {
                    formatter.Serialize(ms, AssemblyFullName.ToString());
                }

                // all added with magic numbers 1, "en" (simple types, no public types - and as such not stable across implementations)
                formatter.Serialize(ms, 1);
                formatter.Serialize(ms, "en");
                // Each localized list is a count followed by culture and text pairs; this writer
                // always emits a single English pair for the name and another for the description.
                formatter.Serialize(ms, info.Name);
                formatter.Serialize(ms, 1);
                formatter.Serialize(ms, "en");
                formatter.Serialize(ms, info.Description);
                if (streamVersion > 8)
                {
                    formatter.Serialize(ms, Implementation);
                }

                res = ms.ToArray();
            }

            return res;
        }

        /// <summary>
        /// Only the version 9 Implementation value is kept; every other field is read only to
        /// advance the stream to it. The reads must stay in the same order and under the same
        /// version conditions as in SerializeInformation.
        /// </summary>
        private void DeserializeInformation(byte[] stream)
        {
            using (MemoryStream ms = new MemoryStream(stream))
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Binder = new StreamBinder();

                string header = (string)formatter.Deserialize(ms);
                if (header != InformationStreamHeader)
                {
                    throw new FormatException("Incorrect header");
                }
                int version = (int)formatter.Deserialize(ms);

                // Type label string written by SerializeInformation.
                formatter.Deserialize(ms);
                formatter.Deserialize(ms); // type
                formatter.Deserialize(ms); // user type
                formatter.Deserialize(ms); // group type

                DeserializeIcon(formatter, ms); // icon
                DeserializeIcon(formatter, ms);
                DeserializeIcon(formatter, ms);
                DeserializeIcon(formatter, ms);
                DeserializeIcon(formatter, ms);
                DeserializeIcon(formatter, ms);

                formatter.Deserialize(ms); // need name
                formatter.Deserialize(ms); // need password
                formatter.Deserialize(ms); // supports current user

                if (version > 6)
                {
                    formatter.Deserialize(ms); // no longer used placeholder
                }
                formatter.Deserialize(ms); // version
                formatter.Deserialize(ms); // information
                formatter.Deserialize(ms); // company
                if (version > 7)
                {
                    formatter.Deserialize(ms); // assembly name
                }

                // The stored count drives the loop, so streams that carry several culture pairs
                // are skipped correctly too.
                int count = (int)formatter.Deserialize(ms);   // loca
                for (int i = 0; i < count; i++)
                {
                    formatter.Deserialize(ms); // culture
                    formatter.Deserialize(ms); // name
                }

                count = (int)formatter.Deserialize(ms);  // loca
                for (int i = 0; i < count; i++)
                {
                    formatter.Deserialize(ms); // culture
                    formatter.Deserialize(ms); // description
                }

                // version 9
                Implementation = SsoImplementation.Old;
                // Streams of version 8 or lower carry no Implementation value and are treated as
                // Old.
                if (version > 8)
                {
                    Implementation = (SsoImplementation)formatter.Deserialize(ms);
                }
            }
        }

        private void SerializeIcon(BinaryFormatter formatter, MemoryStream stream, System.Drawing.Image image)
        {
            // A non-null image is turned into an Icon through a bitmap icon handle before it is
            // written.
            Icon icon = image != null ? Icon.FromHandle((image as System.Drawing.Bitmap).GetHicon()) : null;

            // A boolean flag precedes each icon slot, so the reader knows whether an Icon object
            // follows.
            if (icon != null)
            {
                formatter.Serialize(stream, true); // we always are icons
                formatter.Serialize(stream, icon);
            }
            else
            {
                formatter.Serialize(stream, false);
            }

        }
        private void DeserializeIcon(BinaryFormatter formatter, MemoryStream stream)
        {
            bool bIcon = (bool)formatter.Deserialize(stream);
            if (bIcon)
            {
                // The icon object is read only to move past it and is discarded.
                formatter.Deserialize(stream);
            }
        }


        private int GetInformationStreamVersion()
        {
            IDatabaseInterfaceInfo ii = ((IDWCoreAdministration)_parent.Manager.Connection).DatabaseInterfaces
                    .First(v => v.Id == this.VersionId);
            if (ii.Version <= new Version(1, 10, 0, 0))
            {
                return 8;
            }
            else
            {
                return 9;
            }
        }


        #endregion

        #endregion

        


    }
}
