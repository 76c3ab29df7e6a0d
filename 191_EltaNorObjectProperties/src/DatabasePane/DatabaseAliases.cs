/*
 * Property-pane item for database aliases that shows the alias count and a switch for client list
 * caching. Count has no setter and is reported as read-only, while ClientCacheEnabled reads and
 * writes the reporting settings reached through the item's ApplicationConnection.
 */
using AlnoLix.ObjectModel;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using EltaNor.ObjectProperties.Common;
using EltaNor.ObjectProperties.Resources;

namespace EltaNor.ObjectProperties.DatabasePane
{
  class DatabaseAliases : PropertiesPaneItem, IChangeable
  {
    private readonly IDatabaseAliases _databaseAliases;

    public DatabaseAliases(IDatabaseAliases databaseAliases)
      : base()
    {
      _databaseAliases = databaseAliases;
    }

    public override string ObjectName
    {
      get { return Strings.Name_DatabaseAliases; }
    }

    public override bool IsReadOnly
    {
      get { return false; }
    }

    /// <summary>
    /// Attribute strings are resource keys that UniTypeConverter resolves into localized category,
    /// name and description.
    /// </summary>
    [Property(Category = "Category_Advanced",
      Name = "Name_Count",
      Description = "Description_Count")]
    public float Count
    {
      get { return _databaseAliases.Count; }
    }

    /// <summary>
    /// Changes the caching setting for the whole connection's reporting settings, not just the
    /// aliases object.
    /// </summary>
    [Property(Category = "Category_ClientCache",
      Name = "Name_ClientCacheEnabled",
      Description = "Description_ClientCacheEnabled")]
    public bool ClientCacheEnabled
    {
      get { return ApplicationConnection.ReportCatalog.RealReporting.Settings.UseClientListCache; }
      set { ApplicationConnection.ReportCatalog.RealReporting.Settings.UseClientListCache = value; }
    }
  }
}
