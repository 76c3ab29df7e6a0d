/*
 * Holds one stored SSO provider entry and turns it into the row values and binary blobs the
 * repository keeps. An entry is either loaded from an existing row, or created for a parent and an
 * interface version. A loaded entry takes its interface version from the parent repository's list
 * and keeps the stored information bytes. A new entry runs Construct to fill the assembly name,
 * version and bytes. Save writes the fields back into a row, builds the information blob once and
 * caches it, and adds the assembly blob only when lazy properties are requested. Whether the
 * provider assembly file is read and embedded depends on the interface version being below the
 * compatibility threshold.
 */
namespace ZalneZa.Repository.Core.Sso
{
    using System;
    using System.IO;
    using System.Collections;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.Serialization.Formatters.Binary;
    using ZalneZa.Common;
    using ZalneZa.Common.Database.Common;
    using ZalneZa.Common.Exceptions;
    using ZalneZa.Repository.Common.Exceptions;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Connector;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.SsoApi;

    internal sealed class SsoProviderEntry
    {
        #region Constants and Fields
        /// <summary>
        /// These header values are written after the marker string at the start of the blob that
        /// SerializeAssembly builds, and they fix its layout.
        /// </summary>
        private const int AssemblyStreamVersion = 1;
        private const int AssemblyStreamFile = 1;

        private SsoProvider _parent;
        
        private string _assemblyName;
        private string _assemblyFullName;
        private string _assemblyVersion;
        /// <summary>
        /// Holds the provider assembly file bytes; only the compatibility path of Construct fills
        /// it, and Load sets it to null.
        /// </summary>
        private byte[] _assemblyStream;
        /// <summary>
        /// Caches the serialized information blob. Load fills it from the row; otherwise
        /// SerializeInformation builds it on first use and returns the same bytes afterwards.
        /// </summary>
        private byte[] _informationStream;
        #endregion
        #region Constructors
        /// <summary>
        /// Restores an entry from a stored row. _parent must be set before Load, because Load looks
        /// up the interface version through the parent repository.
        /// </summary>
        public SsoProviderEntry(SsoProvider parent, ArrayList data)
        {
            _parent = parent;
            Load(data);
        }

        /// <summary>
        /// Creates a new entry whose provider id comes from the parent definition's type, then lets
        /// Construct resolve the assembly data for this interface version. Id is not set here; only
        /// its internal setter can assign it.
        /// </summary>
        public SsoProviderEntry(SsoProvider parent, DatabaseInterfaceInfo version)
        {
            _parent = parent;
            ProviderId = parent.Definition.Type.Id;
            InterfaceVersion = version;

            Construct();
        }
        #endregion
        #region Public Properties
        public ObjectId Id { get; internal set; }

        public DatabaseInterfaceInfo InterfaceVersion { get; private set; }

        public ObjectId ProviderId { get; private set; }

        #endregion
        #region Public Methods

        public string Configuration { get; set; }

        /// <summary>
        /// Reruns Construct so the assembly name, version and bytes match InterfaceVersion. The
        /// cached information blob is not cleared, so a blob built earlier keeps the version text
        /// it had.
        /// </summary>
        public void Rebuild()
        {
            Construct();
        }

        public void Save(ArrayList dr, bool withLazyProperties)
        {
            dr[ObjectProperties.IdProperty.Index] = Id;
            dr[ObjectDescriptors.SsoProviderEntry.Properties.SSOType.Index] = ProviderId;
            dr[ObjectDescriptors.SsoProviderEntry.Properties.Path.Index] = _assemblyName;
            dr[ObjectDescriptors.SsoProviderEntry.Properties.IDVersion.Index] = InterfaceVersion.Id;
            dr[ObjectDescriptors.SsoProviderEntry.Properties.Version.Index] = _assemblyVersion;
            dr[ObjectDescriptors.SsoProviderEntry.Properties.Information.Index] = SerializeInformation();
            // An empty Configuration is saved as null, and Load then leaves Configuration null
            // rather than setting an empty string.
            dr[ObjectDescriptors.SsoProviderEntry.Properties.Parameter.Index] = string.IsNullOrEmpty(Configuration) ? null : Configuration;

            if (withLazyProperties)
            {
                // Unlike the other columns, the Assembly blob's index is shifted down by
                // RepositoryDefinition.NumberOfSystemColumns.
                dr[ObjectDescriptors.SsoProviderEntry.Properties.Assembly.Index - RepositoryDefinition.NumberOfSystemColumns] =
                    SerializeAssembly();
            }
        }
        #endregion
        #region Private Properties

        private bool RequiresCompatibility
        {
            // True when the interface version is below the threshold's SchemaVersion. This decides
            // whether Construct reads the provider file and whether SerializeAssembly embeds its
            // bytes.
            get { return InterfaceVersion.Version < SsoProviderVersions.ProviderCompatibilityThreshold.SchemaVersion; }
        }
        #endregion
        #region Private Methods

        private void Load(ArrayList dr)
        {
            Id = DataConversion.ToObjectId(dr[ObjectProperties.IdProperty.Index]);
            ProviderId = DataConversion.ToObjectId(dr[ObjectDescriptors.SsoProviderEntry.Properties.SSOType.Index]);

            var versionId = DataConversion.ToObjectId(dr[ObjectDescriptors.SsoProviderEntry.Properties.IDVersion.Index]);
            // First throws InvalidOperationException when no repository interface has the stored
            // version id, so a row that refers to an unknown version cannot be loaded.
            InterfaceVersion = _parent.Repository.DatabaseInterfaces.First(i => i.Id == versionId);

            if (dr[ObjectDescriptors.SsoProviderEntry.Properties.Parameter.Index] != null)
            {
                Configuration = (string)dr[ObjectDescriptors.SsoProviderEntry.Properties.Parameter.Index];
            }

            _assemblyVersion = (string)dr[ObjectDescriptors.SsoProviderEntry.Properties.Version.Index];
            _assemblyName = (string)dr[ObjectDescriptors.SsoProviderEntry.Properties.Path.Index];
            // Keeping the stored information bytes as the cache makes SerializeInformation return
            // them exactly as loaded instead of rebuilding them.
            _informationStream = (byte[])dr[ObjectDescriptors.SsoProviderEntry.Properties.Information.Index];
            _assemblyStream = null;
        }

        private void Construct()
        {
            if (RequiresCompatibility)
            {
                // Gets the assembly file path for this interface version. The name, full name and
                // version come from the file's assembly metadata, and the whole file is read into
                // memory.
                var fileName = SsoProviderVersions.GetProviderAssembly(InterfaceVersion, _parent, true);
                try
                {
                    var assemblyName = AssemblyName.GetAssemblyName(fileName);
                    _assemblyName = assemblyName.Name;
                    _assemblyFullName = assemblyName.FullName;
                    _assemblyVersion = assemblyName.Version.ToString();
                    _assemblyStream = File.ReadAllBytes(fileName);
                }
                catch (Exception ex)
                {
                    // Any failure here is wrapped with the original as the inner exception. If the
                    // read fails after the names were taken, those fields stay set.
                    throw new SsoProviderException(GetType(), ex, "Error loading provider assembly file");
                }
            }
            else
            {
                // Above the threshold no file is read, and these fixed values are saved instead.
                _assemblyFullName = "<NA>";
                _assemblyName = "<NA>";
                _assemblyVersion = "0.0.0.0";
            }
        }

        private byte[] SerializeAssembly()
        {
            using (var stream = new MemoryStream())
            {
                var formatter = new BinaryFormatter();
                // The layout is, in order: marker string, AssemblyStreamVersion,
                // AssemblyStreamFile, full assembly name, then the payload.
                formatter.Serialize(stream, "COS-SsoProvider");
                formatter.Serialize(stream, AssemblyStreamVersion);
                formatter.Serialize(stream, AssemblyStreamFile);

                formatter.Serialize(stream, _assemblyFullName);

                if (RequiresCompatibility)
                {
                    formatter.Serialize(stream, _assemblyStream);
                }
                else
                {
                    // Without compatibility, a single raw zero byte is written straight to the
                    // stream rather than through the formatter, so the blob ends right after the
                    // full name and that byte.
                    stream.WriteByte(0);
                }

                return stream.ToArray();
            }
        }

        private byte[] SerializeInformation()
        {
            // Returns the loaded or earlier built bytes, so the information layout is computed at
            // most once per instance.
            if (_informationStream != null)
                return _informationStream;

            using (var stream = new MemoryStream())
            {
                var provider = _parent.Provider;
                var formatter = new BinaryFormatter();
                var version = GetInformationStreamVersion();
                formatter.Serialize(stream, "COS-SsoProviderInformation");
                formatter.Serialize(stream, version);

                //Correct serialization breaks on alpha releases too... force it to fit
                formatter.Serialize(stream, "AlnoLix.SsoProvider.SsoProvider"); //typeName
                // Each Guid is parsed from the ObjectId's string form; new Guid throws
                // FormatException if that text is not in a Guid format.
                formatter.Serialize(stream, new Guid(_parent.Id.ToString())); //Id
                formatter.Serialize(stream, new Guid(_parent.Definition.UserTypeId.ToString())); //UserTypeID
                formatter.Serialize(stream, new Guid(_parent.Definition.GroupTypeId.ToString())); //GroupTypeID
                // These six capability flags are always written as false; only the next three
                // values come from the provider.
                formatter.Serialize(stream, false); //AllowChanges
                formatter.Serialize(stream, false); //CanAuthenticate
                formatter.Serialize(stream, false); //SupportsNamespaces
                formatter.Serialize(stream, false); //CanSearchUsers
                formatter.Serialize(stream, false); //SupportsReadOnlyAttributes
                formatter.Serialize(stream, false); //CanBeDefault
                formatter.Serialize(stream, provider.NeedsUserName); //NeedsUserName
                formatter.Serialize(stream, provider.NeedsPassword); //NeedsPassword
                formatter.Serialize(stream, provider.SupportsCurrentUser); //SupportsCurrentUser
                // GetInformationStreamVersion returns only 8 or 9, so the fields behind version >
                // 6 and > 7 are always written, and only the SSL flag below depends on the
                // version.
                if (version > 6)
                {
                    formatter.Serialize(stream, String.Empty); //PasswordUpdateMask  
                }                
                formatter.Serialize(stream, _assemblyVersion); //Version
                formatter.Serialize(stream, String.Empty); //ConfigProgid
                formatter.Serialize(stream, "Dorveren"); //Manufacturer

                if (version > 7)
                    formatter.Serialize(stream, _assemblyFullName);
                
                // Names and descriptions are each written as a count followed by locale and value
                // pairs; here the count is 1 with a single en entry.
                formatter.Serialize(stream, 1); //Name Collection

                formatter.Serialize(stream, "en"); //Locale
                formatter.Serialize(stream, _parent.Definition.Type.DisplayName); //Name

                formatter.Serialize(stream, 1); //Description Collection
                formatter.Serialize(stream, "en"); //Locale
                formatter.Serialize(stream, _parent.Definition.Type.Description); //Description value
                if (version > 8)
                {
                    int requiresSSL = 0;
                    if (_parent.Definition == SsoProviderDefinitions.DorverenFs)
                    {
                        requiresSSL = 1;
                    }
                    else if (_parent.Definition == SsoProviderDefinitions.Ldap && InterfaceVersion.Version >= new Version(1, 11, 0, 0))
                    {
                        requiresSSL = 1;
                    }

                    formatter.Serialize(stream, requiresSSL); 
                }                

                // Caching the result means later Save calls write the same bytes.
                _informationStream = stream.ToArray();
                return _informationStream;
            }
        }

        private int GetInformationStreamVersion()
        {
            //if builder version is not greater then stream version, then force it to use older SSO
            if (InterfaceVersion.Version <= new Version(1, 10, 0, 0))
            {
                return 8;
            }
            else
            {
                return 9;
            }
        }

        #endregion
    }
}
