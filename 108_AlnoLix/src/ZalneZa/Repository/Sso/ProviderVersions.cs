/*
 * Maps database interface versions to the folder holding the matching SSO provider assembly. A
 * lazily created singleton keeps a fixed, ordered list of version ranges. GetVersionFolder takes
 * the first range that contains the version and builds a path from RootPath, the Provider folder,
 * a per-type folder and the range's source folder. RootPath must be set first, either directly or
 * through SetRootPathFromProvider. GetVersionAssembly then returns the first DLL found in that
 * folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using AlnoLix.Global;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Common;
using System.Linq;
using ZalneZa.Common.Extenders;


namespace ZalneZa.Repository.Sso
{
    public class ProviderVersions : IEnumerable<ProviderVersion>
    {
        #region Internal

        private readonly List<ProviderVersion> _versions;

        private ProviderVersions()
        {
            _versions = new List<ProviderVersion>();

            // Ordered oldest to newest. Current returns the last entry, so newer ranges must be
            // appended at the end.
            _versions.Add(new ProviderVersion("Repository 5.0 - 5.1 (CLR 1.1)", "1.0", new DatabaseVersion(1, 0, 0, 0), new DatabaseVersion(1, 3, 0, 0), new Version(1,1)));
            _versions.Add(new ProviderVersion("Repository 5.2 - Repository 10.1.7 (CLR 2.0)", "1.4", new DatabaseVersion(1, 4, 0, 0), new DatabaseVersion(1, 9, 0, 0), new Version(2, 0)));
            _versions.Add(new ProviderVersion("Repository 10.3 (CLR 4.0)", "1.10", new DatabaseVersion(1, 10, 0, 0), new DatabaseVersion(1, 10, 0, 0), new Version(4, 0)));
            _versions.Add(new ProviderVersion("Repository 10.3.1 - ... (CLR 4.0)", "1.11", new DatabaseVersion(1, 11, 0, 0), null, new Version(4,0)));

        }

        #endregion

        #region Properties

        public const string ProviderFolder = "Provider";

        private static ProviderVersions _instance;

        public static ProviderVersions Singleton
        {
            get
            {
                // Created on first access and reused for the rest of the process.
                return _instance ?? (_instance = new ProviderVersions());
            }
        }

        private String _rootPath;
        public String RootPath
        {
            get
            {
                return _rootPath;
            }
            set
            {
                _rootPath = value;
                if (_rootPath != null)
                {
                    // ProviderRootPath and GetVersionFolder append ProviderFolder without a
                    // separator, so the stored root passes through EnsureLastCharacter('\\'). A
                    // null value is stored as is.
                    _rootPath = _rootPath.EnsureLastCharacter('\\');
                }
            }
        }
        public String ProviderRootPath
        {
            get
            {
                return String.Format("{0}{1}", _rootPath, ProviderFolder);
            }
        }

        public ISsoProviderVersion Current
        {
            get
            {
                return _versions[_versions.Count - 1];
            }
        }

        #endregion

        #region Methods

        public void SetRootPathFromProvider(String path)
        {
            String providersfolder =  String.Format("\\{0}\\", ProviderFolder);
            // Keeps everything before the first \Provider\ segment. For C:\App\Provider\X\p.dll
            // the index is 6, giving C:\App, which the setter turns into C:\App\. A path with no
            // such segment, or one starting with it (index 0), clears RootPath to null.
            RootPath = path.IndexOf(providersfolder) > 0 ? path.Substring(0, path.IndexOf(providersfolder)) : null;
        }

        public String GetVersionFolder(IDatabaseInterfaceInfo version, String providerType)
        {
            return GetVersionFolder(new DatabaseVersion(version.Version), providerType);
        }

        public String GetVersionFolder(DatabaseVersion version, String providerType)
        {
            // Takes the first range that claims the version. If no range matches, the method
            // returns null.
            ProviderVersion providerVersion = _versions.FirstOrDefault(v => v.BelongsTo(version));
            if (providerVersion != null)
            {
                String providerFolder = SsoDefinition.GetProviderFolder(providerType);
                if (providerFolder == null) //--without provider type
                {
                    return String.Format("{0}{1}", _rootPath, ProviderFolder);
                }
                else
                {
                    // For example, root C:\App\, type folder X and source folder S give
                    // C:\App\Provider\X\S.
                    return String.Format("{0}{1}\\{2}\\{3}", _rootPath, ProviderFolder, providerFolder, providerVersion.SourceFolder);
                }
            }
            return null;
        }

        public IEnumerator<ProviderVersion> GetEnumerator()
        {
            return _versions.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _versions.GetEnumerator();
        }

        /// <summary>
        /// Sets RootPath on the shared singleton as a side effect, so later calls on any overload
        /// use this root too.
        /// </summary>
        public String GetVersionAssembly(DatabaseVersion databaseVersion, String rootPath, String driver)
        {
            SetRootPathFromProvider(rootPath);
            return GetVersionAssembly(databaseVersion, driver);
        }

        public String GetVersionAssembly(DatabaseVersion databaseVersion, String driver)
        {
            String provPath = GetVersionFolder(databaseVersion, driver);
            // Directory.Exists returns false for null, so a version with no matching range yields
            // null here.
            if (Directory.Exists(provPath))
            {
                // Takes whichever DLL GetFiles lists first. The folder is expected to hold a
                // single provider assembly.
                String filename = Directory.GetFiles(provPath, "*.dll").FirstOrDefault();
                if (!String.IsNullOrEmpty(filename))
                {
                    return filename;
                }
            }
            return null;
        }

        #endregion
    }
}
