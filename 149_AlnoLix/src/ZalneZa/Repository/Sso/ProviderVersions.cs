/*
 * Finds the folder, and the first DLL inside it, that holds the SSO provider build matching a
 * database version. One shared instance, created on first access, holds an ordered list of
 * provider versions. A lookup takes the first entry that accepts the version and joins its source
 * folder onto RootPath. RootPath must be set first, either directly or from a provider file path,
 * because it is prepended exactly as stored.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Linq;
using AlnoLix.Global;
using AlnoLix.ServerAPI.Database;

namespace ZalneZa.Repository.Sso
{
    public class ProviderVersions : IEnumerable<ProviderVersion>
    {
        #region Class Members

        public const string ProviderFolder = "Provider";

        private readonly List<ProviderVersion> _versions;
        /// <summary>
        /// Stays null until set, and is always stored with a trailing separator.
        /// </summary>
        private string _rootPath;

        #endregion

        #region Static Accessors

        private static ProviderVersions _instance;

        public static ProviderVersions Singleton
        {
            get { return _instance ?? (_instance = new ProviderVersions()); }
        }

        #endregion

        #region Construction and Destruction

        private ProviderVersions()
        {
            _versions = new List<ProviderVersion>();

            // Order matters here: lookups take the first entry whose BelongsTo accepts the
            // version, and Current returns the last entry added.
            _versions.Add(new ProviderVersion("Repository 5.0 - 5.1 (CLR 1.1)", 
                                              "1.0",
                                              new DatabaseVersion(1, 0, 0, 0),
                                              new DatabaseVersion(1, 3, 0, 0),
                                              new Version(1, 1)));
            
            _versions.Add(new ProviderVersion("Repository 5.2 - Repository 10.1.7 (CLR 2.0)", 
                                              "1.4",
                                              new DatabaseVersion(1, 4, 0, 0),
                                              new DatabaseVersion(1, 9, 0, 0),
                                              new Version(2, 0)));

            _versions.Add(new ProviderVersion("Repository 10.3 (CLR 4.0)",
                                              "1.10",
                                              new DatabaseVersion(1, 10, 0, 0),
                                              new DatabaseVersion(1, 10, 0, 0),
                                              new Version(4, 0)));

            // 10.3.1 version
            _versions.Add(new ProviderVersion("Repository 10.3.1 - ... (CLR 4.0)",
                                              "1.11",
                                              new DatabaseVersion(1, 11, 0, 0),
                                              null,
                                              new Version(4, 0)));
        }

        #endregion

        #region Public Properties

        public string RootPath
        {
            get { return _rootPath; }
            set
            {
                _rootPath = value;

                if (_rootPath != null)
                {
                    // The trailing separator lets GetVersionFolder append "Provider" directly, so
                    // "C:\App" becomes "C:\App\". A null value stays null.
                    if (!_rootPath.EndsWith("\\") && !_rootPath.EndsWith("/"))
                        _rootPath += "\\";
                }
            }
        }

        public ISsoProviderVersion Current
        {
            // The constructor always adds entries, so the list is never empty here.
            get { return _versions[_versions.Count - 1]; }
        }

        #endregion
        
        #region Public Methods

        public void SetRootPathFromProvider(string path)
        {
            string providerPatten = string.Format("\\{0}\\", ProviderFolder);
            // Example: "C:\App\Provider\X\a.dll" gives "C:\App", which the RootPath setter turns
            // into "C:\App\". Only backslash separators match. A match at index 0, or no match at
            // all, sets RootPath to null.
            RootPath = path.IndexOf(providerPatten) > 0 ? path.Substring(0, path.IndexOf(providerPatten)) : null;
        }

        public string GetVersionFolder(IDatabaseInterfaceInfo version, string providerType)
        {
            return GetVersionFolder(new DatabaseVersion(version.Version), providerType);
        }

        public string GetVersionFolder(DatabaseVersion version, string providerType)
        {
            // go trough the provider version and find the correct one
            ProviderVersion providerVersion = _versions.FirstOrDefault(v => v.BelongsTo(version));
            if (providerVersion != null)
            {
                // Example: root "C:\App\", provider folder F and source "1.4" give
                // "C:\App\Provider\F\1.4". A null root formats as empty, which yields a relative
                // path.
                return string.Format("{0}{1}\\{2}\\{3}", _rootPath, ProviderFolder, 
                                                         SsoDefinition.GetProviderFolder(providerType), 
                                                         providerVersion.SourceFolder);
            }

            // Returned when no entry accepts the version.
            return null;
        }

        #endregion

        #region IEnumerable members

        public IEnumerator<ProviderVersion> GetEnumerator()
        {
            return _versions.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _versions.GetEnumerator();
        }

        #endregion
        public string GetVersionAssembly(DatabaseVersion databaseVersion, string rootPath, string driver)
        {
            // This changes RootPath on the shared instance, so later calls also see the new root.
            this.SetRootPathFromProvider(rootPath);

            return this.GetVersionAssembly(databaseVersion, driver);
        }

        public string GetVersionAssembly(DatabaseVersion databaseVersion, string driver)
        {
            string folderName = this.GetVersionFolder(databaseVersion, driver);
            // Directory.Exists returns false for a null folder, so an unmatched version falls
            // through to null.
            if (Directory.Exists(folderName))
            {
                // Takes the first file in the order GetFiles returns, which is not guaranteed to
                // be sorted.
                string assemblyFile = Directory.GetFiles(folderName, "*.dll").FirstOrDefault();
                if (!string.IsNullOrEmpty(assemblyFile))
                {
                    return assemblyFile;
                }
            }
            return null;
        }

    }
}
