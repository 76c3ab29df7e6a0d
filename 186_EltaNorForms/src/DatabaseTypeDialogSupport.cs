/*
 * Keeps a dialog's pending edits to database provider types in memory and applies them in one
 * batch. Each edit finds or creates a ChangedDatabaseType entry in _changeList, matched by
 * provider type ID for stored types or by tree node ID for new ones, so repeated edits to one item
 * build up on one entry. UpdateDataBasesTypes then deletes marked types, updates edited stored
 * types and adds created ones through the OLAP subsystem, and clears the list afterwards. The
 * uniqueness checks count names across pending entries and the stored types that no pending entry
 * covers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuateTo.Controls;
using AlnoLix.ObjectModel;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using EltaNor.Forms.Resources;

namespace EltaNor.Forms
{
  public class DatabaseTypeDialogSupport
  {
    private readonly IApplicationConnection _appConnection;

    /// <summary>
    /// One pending change. Only the name-based constructor sets Created, and it has no
    /// DataBaseType; the other constructor wraps a stored type.
    /// </summary>
    private class ChangedDatabaseType
    {
      public ChangedDatabaseType(IDatabaseProviderType dataBaseType, int nodeId)
      {
        DataBaseType = dataBaseType;
        // Unique name and caption start empty rather than copied from the type, so the Add*
        // methods backfill whichever field was not edited from the provider type.
        UniqueName = String.Empty;
        Caption = String.Empty;
        Description = dataBaseType.Description;
        NodeId = nodeId;
      }


      public ChangedDatabaseType(string uniqueName, int nodeId)
      {
        DataBaseType = null;
        UniqueName = uniqueName;
        Caption = Strings.DbType_NewCaption;
        Description = null;
        Created = true;
        NodeId = nodeId;
      }

      public string UniqueName { get; set; }

      public int NodeId { get; private set; }

      public string Caption { get; set; }

      public string Description { get; set; }

      public bool Delete { get; set; }

      public bool SetToDefault { get; set; }

      public bool Created { get; private set; }

      public IDatabaseProviderType DataBaseType { get; private set; }

    }
    private readonly List<ChangedDatabaseType> _changeList = new List<ChangedDatabaseType>();

    public DatabaseTypeDialogSupport(IApplicationConnection connection)
    {
      _appConnection = connection;
    }

    /// <summary>
    /// Matching is by provider type ID alone; nodeId is recorded only when a new entry is created.
    /// </summary>
    private ChangedDatabaseType GetDatabaseType(IDatabaseProviderType databaseProviderType, int nodeId)
    {
      ChangedDatabaseType type = _changeList.Where(o => o.DataBaseType != null && o.DataBaseType.ID == databaseProviderType.ID).FirstOrDefault();
      if (type != null)
      {
        return type;
      }

      type = new ChangedDatabaseType(databaseProviderType, nodeId);
      _changeList.Add(type);
      return type;
    }

    /// <summary>
    /// Finds the entry of a not yet stored type by its node ID, creating one with the default new
    /// name if there is none.
    /// </summary>
    private ChangedDatabaseType GetDatabaseType(int nodeId)
    {
      ChangedDatabaseType type = _changeList.Where(o => o.DataBaseType == null && o.NodeId == nodeId).FirstOrDefault();
      if (type != null)
      {
        return type;
      }

      type = new ChangedDatabaseType(Strings.DbType_NewUniqueName, nodeId);
      _changeList.Add(type);
      return type;
    }

    /// <summary>
    /// For a stored type this always has an entry before CanDeleteDataBaseType runs, because
    /// GetDatabaseType adds one. If the type is still used by an alias, the user is asked: any
    /// answer but Yes returns false and leaves the entry unmarked, while Yes also marks
    /// SetToDefault.
    /// </summary>
    private bool DeleteProviderType(IDatabaseProviderType databaseProviderType, int nodeId)
    {
      ChangedDatabaseType dbType = databaseProviderType != null ? GetDatabaseType(databaseProviderType, nodeId) : GetDatabaseType(nodeId);
      if (dbType == null)
      {
        return true;
      }
      // A type that was never stored needs no deletion, so dropping its entry discards the pending
      // creation.
      if (databaseProviderType == null)
      {
        _changeList.Remove(dbType);
        return true;
      }

      if (!CanDeleteDataBaseType(databaseProviderType))
      {
        if (this._appConnection.Parent.Messages.Question(string.Format(Strings.Question_DeleteType, databaseProviderType.UniqueName)) != QuestionResult.Yes)
        {
          return false;
        }
        else
        {
          dbType.SetToDefault = true;
        }
      }
      dbType.Delete = true;
      return true;
    }

    private void ClearData()
    {
      if (_changeList != null)
      {
        this._changeList.Clear();
      }
    }

    /// <summary>
    /// Every relational alias is saved through Update, whether or not its provider type was
    /// cleared.
    /// </summary>
    private void SetAliasesToDefault(IDatabaseProviderType dataBaseType)
    {
      if (dataBaseType == null)
      {
        return;
      }
      foreach (IRelationalDatabaseAlias databaseAlias in this._appConnection.OlapSubSystem.DatabaseAliases.Where(o => o.Type == DatabaseAliasType.Relational))
      {
        var dbAlias = databaseAlias;
        var setting = dbAlias.Settings as IRelationalSettings;
        if (setting != null && setting.ProviderType != null &&
            dataBaseType.UniqueName == setting.ProviderType.UniqueName)
        {
          setting.ProviderType = null;
        }
        dbAlias.Update();
      }
    }

    /// <summary>
    /// Returns true only when no relational alias refers to the type by UniqueName; a type without
    /// a pending entry counts as not deletable.
    /// </summary>
    private bool CanDeleteDataBaseType(IDatabaseProviderType dataBaseType)
    {
      if (dataBaseType == null)
      {
        return true;
      }

      ChangedDatabaseType dataBaseTypeChange = _changeList.Where(o => o.DataBaseType != null && o.DataBaseType.ID == dataBaseType.ID).FirstOrDefault();
      if (dataBaseTypeChange == null)
      {
        return false;
      }
      return 
        _appConnection.OlapSubSystem.DatabaseAliases.Where(o => o.Type == DatabaseAliasType.Relational).Select(o => o.Settings).Cast<IRelationalSettings>().
          All(setting => setting.ProviderType == null || dataBaseTypeChange.DataBaseType.UniqueName != setting.ProviderType.UniqueName);
    }

    /// <summary>
    /// Deletions run first, then updates of stored types, then additions. Updates and additions
    /// skip entries whose caption or unique name is empty. Nothing is applied when no relational
    /// provider exists.
    /// </summary>
    public void UpdateDataBasesTypes()
    {

      IDatabaseProvider providerDB = this._appConnection.OlapSubSystem.Providers.Where(o => o.Type == DatabaseAliasType.Relational).FirstOrDefault();
      if (providerDB != null)
      {
        foreach (ChangedDatabaseType databaseType in _changeList.Where(o => o.Delete && o.DataBaseType != null))
        {
          if (databaseType.SetToDefault)
          {
            SetAliasesToDefault(databaseType.DataBaseType);
          }

          databaseType.DataBaseType.Delete();
        }

        foreach (ChangedDatabaseType dataBaseType in _changeList.Where(o => !o.Delete && !o.Created && o.DataBaseType != null).Where(a => !string.IsNullOrEmpty(a.Caption) && !string.IsNullOrEmpty(a.UniqueName)))
        {
          dataBaseType.DataBaseType.UniqueName = dataBaseType.UniqueName;
          dataBaseType.DataBaseType.Caption = dataBaseType.Caption;
          dataBaseType.DataBaseType.Description = dataBaseType.Description;
          dataBaseType.DataBaseType.Update();
        }

        foreach (ChangedDatabaseType dataBaseType in _changeList.Where(o => !o.Delete && o.Created && o.DataBaseType == null).Where(c => !string.IsNullOrEmpty(c.Caption) && !string.IsNullOrEmpty(c.UniqueName)))
        {

          _appConnection.OlapSubSystem
            .ProviderTypes.Add(providerDB, dataBaseType.UniqueName, dataBaseType.Caption, dataBaseType.Description);
        }
      }

      // Runs even when no relational provider was found, so in that case the pending changes are
      // discarded.
      ClearData();
    }

    /// <summary>
    /// Reports whether setting a unique name from uniqueName to newValue would clash. Example: one
    /// entry named A and nothing else named A gives valueChanged 1 and newValueRepeat 1, so keeping
    /// A is no clash; with a second entry named A both counts are 2 and a clash is reported.
    /// </summary>
    public bool UniqueNameIsNotUnique(string uniqueName, string newValue)
    {
      int valueChanged = this._changeList.Where(o => !o.Delete && o.UniqueName == uniqueName).Count();
      // Stored types with a non-created entry are taken out by Except, so they are counted through
      // their entry's pending name, and a type marked for deletion no longer counts at all.
      int newValueRepeat = this._changeList.Where(o => !o.Delete && o.UniqueName == newValue).Count()
         +
              (_appConnection.OlapSubSystem.ProviderTypes
              .Except(this._changeList.Where(o => !o.Created).Select(o => o.DataBaseType))
              .Where(o => o.UniqueName == newValue).Count());

      if (String.Compare(uniqueName, newValue) == 0)
      {
        if ((valueChanged == newValueRepeat && newValueRepeat <= 1) || valueChanged == 0)
        {
          return false; //Сами себя не сравниваем
        }
        return true;
      }
      else if (newValueRepeat > 0)
      {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Uses the same count as newValueRepeat above, so the result is how many non-deleted pending
    /// or stored types already use the name.
    /// </summary>
    public int UniqueNameExist(string uniqueName)
    {
      int valueRepeat = this._changeList.Where(o => !o.Delete && o.UniqueName == uniqueName).Count()
           +
                (_appConnection.OlapSubSystem.ProviderTypes
                .Except(this._changeList.Where(o => !o.Created).Select(o => o.DataBaseType))
                .Where(o => o.UniqueName == uniqueName).Count());
      return valueRepeat;
    }

    public bool ToDelete(int nodeId)
    {
      return DeleteProviderType(null, nodeId);
    }

    public bool ToDelete(IDatabaseProviderType databaseProviderType, int nodeId)
    {
      return DeleteProviderType(databaseProviderType, nodeId);
    }

    /// <summary>
    /// Unlike GetDatabaseType(int), this adds an entry without checking for one with the same node
    /// ID.
    /// </summary>
    public void Add(int nodeId)
    {
      _changeList.Add(new ChangedDatabaseType(Strings.DbType_NewUniqueName, nodeId));
    }

    /// <summary>
    /// For a stored type the caption is filled in from it if still empty, so the entry passes the
    /// non-empty filter in UpdateDataBasesTypes.
    /// </summary>
    public void AddUniqueName(IDatabaseProviderType databaseProviderType, string newValue, int nodeId)
    {
      ChangedDatabaseType dbType = (databaseProviderType != null)
        ? GetDatabaseType(databaseProviderType, nodeId)
        : GetDatabaseType(nodeId);
      if (dbType != null)
      {
        dbType.UniqueName = newValue;
        if (databaseProviderType != null && String.IsNullOrEmpty(dbType.Caption))
        {
          dbType.Caption = databaseProviderType.Caption;
        }
      }
    }

    public void AddCaption(IDatabaseProviderType databaseProviderType, string value, int nodeId)
    {
      ChangedDatabaseType dbType = (databaseProviderType != null)
        ? GetDatabaseType(databaseProviderType, nodeId)
        : GetDatabaseType(nodeId);
      if (dbType != null)
      {
        dbType.Caption = value;
        if (databaseProviderType != null && String.IsNullOrEmpty(dbType.UniqueName))
        {
          dbType.UniqueName = databaseProviderType.UniqueName;
        }
      }
    }

    /// <summary>
    /// Both unique name and caption are backfilled from a stored type, so an edit of the
    /// description alone is still applied.
    /// </summary>
    public void AddDescription(IDatabaseProviderType databaseProviderType, string value, int nodeId)
    {
      ChangedDatabaseType dbType = (databaseProviderType != null)
        ? GetDatabaseType(databaseProviderType, nodeId)
        : GetDatabaseType(nodeId);
      if (dbType != null)
      {
        dbType.Description = value;
        if (databaseProviderType != null)
        {
          if (String.IsNullOrEmpty(dbType.UniqueName))
          {
            dbType.UniqueName = databaseProviderType.UniqueName;
          }
          if (String.IsNullOrEmpty(dbType.Caption))
          {
            dbType.Caption = databaseProviderType.Caption;
          }
        }
      }
    }
  }
}
