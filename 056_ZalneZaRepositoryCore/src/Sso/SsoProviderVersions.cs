/*
 * Finds the provider assembly to load for a database version. A static table, filled once in
 * ascending order, maps inclusive version ranges to folder names, and its last range has no upper
 * bound. GetProviderAssembly picks the first range that holds the version and looks for a dll in
 * that range's folder under the application root. When there is none, it moves to the next newer
 * range until a dll is found or the table ends, then throws or returns null as asked.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ZalneZa.Common.Application;
using ZalneZa.Common.Extenders;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Core.Sso
{
  internal static class SsoProviderVersions
  {
    private class SsoProviderVersion
    {
      public SsoProviderVersion(string folder, DatabaseVersion from, DatabaseVersion to)
      {
        SourceFolder = folder;
        FromDatabaseVersion = from;
        ToDatabaseVersion = to;
      }

      public string SourceFolder
      {
        get;
        private set;
      }

      public DatabaseVersion FromDatabaseVersion
      {
        get;
        private set;
      }

      public DatabaseVersion ToDatabaseVersion
      {
        get;
        private set;
      }

      public bool BelongsTo(DatabaseVersion version)
      {
        return version >= FromDatabaseVersion && (ToDatabaseVersion == null || version <= ToDatabaseVersion);
      }

      public bool BelongsTo(DatabaseInterfaceInfo version)
      {
        return BelongsTo(new DatabaseVersion(version.Version));
      }
    }

    public static readonly DatabaseVersion ProviderCompatibilityThreshold = new DatabaseVersion(1, 14, 0, 0);//use this to set the threashold for second end to end release.


    private static List<SsoProviderVersion> _versions;

    /// <summary>
    /// Entries must stay in ascending order, because the first matching range wins and the fallback
    /// steps to the next index to reach a newer folder.
    /// </summary>
    static SsoProviderVersions()
    {
      _versions = new List<SsoProviderVersion>();
      _versions.Add(new SsoProviderVersion("1.0", new DatabaseVersion(1, 0, 0, 0), new DatabaseVersion(1, 3, 0, 0)));
      _versions.Add(new SsoProviderVersion("1.4", new DatabaseVersion(1, 4, 0, 0), new DatabaseVersion(1, 9, 0, 0)));
      _versions.Add(new SsoProviderVersion("1.10", new DatabaseVersion(1, 10, 0, 0), new DatabaseVersion(1, 10, 0, 0)));
      _versions.Add(new SsoProviderVersion("1.11", new DatabaseVersion(1, 11, 0, 0), new DatabaseVersion(1, 13, 0, 0)));
      _versions.Add(new SsoProviderVersion("1.14", ProviderCompatibilityThreshold, null));
    }

    public static string GetProviderAssembly(DatabaseInterfaceInfo databaseInterface, SsoProvider provider, bool throwException = true)
    {
      return GetProviderAssembly(new DatabaseVersion(databaseInterface.Version), provider, throwException);
    }

    public static string GetProviderAssembly(DatabaseVersion databaseVersion, SsoProvider provider, bool throwException = true)
    {
      SsoProviderVersion sourceVersion = _versions.FirstOrDefault(v => v.BelongsTo(databaseVersion));
      if(sourceVersion == null)
      {
        if(throwException)
        {
          throw new SsoProviderException(typeof(SsoProviderVersions), "Provider assembly not found for provider '{0}' and version '{1}'", provider.Definition.Type.DisplayName, databaseVersion);
        }
        return null;
      }

      // The folder is the application root with a trailing backslash, then Provider, the
      // provider's Location and the range folder, for example <root>\Provider\<location>\1.11.
      string sourceFolder = string.Format("{0}Provider\\{1}\\{2}",
        ApplicationContext.RootPath.EnsureLastCharacter('\\'),
        provider.Definition.Location,
        sourceVersion.SourceFolder);

      string assembly;
      if(Directory.Exists(sourceFolder))
      {
        // Directory.GetFiles returns files in no guaranteed order, so when several dlls are
        // present any one of them may be returned.
        assembly = Directory.GetFiles(sourceFolder, "*.dll").FirstOrDefault();
        if(!string.IsNullOrEmpty(assembly))
        {
          return assembly;
        }
      }

      int idx = _versions.IndexOf(sourceVersion) + 1;
      if(idx < _versions.Count)
      {
        return GetProviderAssembly(_versions[idx].FromDatabaseVersion, provider, throwException);
      }
      if(throwException)
      {
        throw new SsoProviderException(typeof(SsoProviderVersions), "Provider assembly not found for provider '{0}' and version '{1}'", provider.Definition.Type.DisplayName, databaseVersion);
      }
      return null;
    }
  }
}
