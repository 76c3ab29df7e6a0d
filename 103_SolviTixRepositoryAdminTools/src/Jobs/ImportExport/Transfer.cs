/*
 * Exports and imports repository and SSO content through the replication library. Transfer holds
 * the argument provider and a connected Root and exposes values derived from the arguments. It
 * also supplies helpers that queue objects on an ObjectsReplication and AND their results
 * together. ReplicaExportBox wraps one export: its constructor opens a source connection, begins a
 * transaction and starts writing to the file; Finish ends the export and commits; Dispose releases
 * the replication object. TransferSso applies these to the SSO area and checks the SSO admin right
 * before exporting, merging or replacing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using SolviTix.Repository.AdminTools.Arguments.ImportExport;
using SolviTix.Repository.AdminTools.Arguments.Repository;
using QuateTo.Tools.CliTools;
using QuateTo.Tools.CliTools.Arguments;
using AlnoLix.Replication;
using AlnoLix.ServerLibrary;
using AlnoLix.Tree;

namespace SolviTix.Repository.AdminTools.Jobs.ImportExport
{
  abstract class Transfer
  {
    private readonly IArgumentProvider _arguments;
    private readonly Root _root;

    protected Transfer(IArgumentProvider arguments, Root root)
    {
      _arguments = arguments;
      _root = root;
    }

    protected string Filename { get { return GetValue(FilenameArg.ID); } }

    protected bool IsSsoAdmin { get { return _root.SsoManagement.HasAdminRight(); } }

    protected bool IsDBAdmin { get { return _root.GetInheritedPermission(PermissionID.RepositoryPermission.AdministerCOS); } }

    /// <summary>
    /// True only when the argument was given and evaluates true; an absent argument counts as
    /// false.
    /// </summary>
    protected bool IsReplaceDriver { get { return IsPresent(ReplaceDriverArg.ID) && GetArgument<ReplaceDriverArg>().IsTrue; } }

    /// <summary>
    /// Null when no project argument is given; otherwise looks the project up in Root.Projects by
    /// the argument's value.
    /// </summary>
    protected Project Project
    {
      get
      {
        Project project = null;

        if (IsPresent(ProjectArg.ID))
        {
          project = _root.Projects[GetValue(ProjectArg.ID)];
        }

        return project;
      }
    }

    protected Root Root
    {
      get { return _root; }
    }

    public virtual void Merge()
    {
      ProceedMergeOrReplace(false);
    }

    public virtual void Replace()
    {
      ProceedMergeOrReplace(true);
    }

    public abstract void Export();

    protected abstract void ProceedMergeOrReplace(bool replace);

    protected T GetArgument<T>()
      where T : Argument
    {
      return _arguments.GetArgument<T>();
    }

    protected string GetValue(ArgId id)
    {
      return _arguments.GetValue(id);
    }

    private bool IsPresent(ArgId id)
    {
      return _arguments.IsPresent(id);
    }

    #region Helpers

    /// <summary>
    /// Reads Root's non-public Data property by reflection. Returns null when Root is disconnected
    /// or no such property exists.
    /// </summary>
    protected DWCoreDataObject GetDataDWCoreDataObject()
    {
      DWCoreDataObject result = null;

      if (_root.Connected)
      {
        var dataProperty = _root.GetType().GetProperty("Data", BindingFlags.Instance | BindingFlags.NonPublic);
        if (dataProperty != null)
        {
          var dataGetMethod = dataProperty.GetGetMethod(true);
          result = (DWCoreDataObject)dataGetMethod.Invoke(_root, null);
        }
      }

      return result;
    }

    /// <summary>
    /// Same reflection lookup as above, for the non-public SsoData property, with the same null
    /// cases.
    /// </summary>
    protected DWCoreDataObject GetSsoDWCoreDataObject()
    {
      DWCoreDataObject result = null;

      if (_root.Connected)
      {
        var dataProperty = _root.GetType().GetProperty("SsoData", BindingFlags.Instance | BindingFlags.NonPublic);
        if (dataProperty != null)
        {
          var dataGetMethod = dataProperty.GetGetMethod(true);
          result = (DWCoreDataObject)dataGetMethod.Invoke(_root, null);
        }
      }

      return result;
    }

    /// <summary>
    /// Each value is cast to DataObjectBase and queued by type and identification. &amp;= on bool
    /// does not short-circuit, so every member is attempted even after a failure, and the result is
    /// false if any one failed. An empty collection yields true.
    /// </summary>
    protected static bool PrepareExport(ref ObjectsReplication objsReplica, DataCollectionBase members)
    {
      var doexp = true;
      foreach (DictionaryEntry de in members)
      {
        doexp &= objsReplica.ExportObject(((DataObjectBase)de.Value).ObjectType(), ((DataObjectBase)de.Value).Identification());
      }
      return doexp;
    }

    /// <summary>
    /// Queries all SsoProviderEntry rows from the SSO data object and exports each by its ID,
    /// uppercased and parsed as a Guid. An ID not in Guid format makes the Guid constructor throw.
    /// A null result set exports nothing and returns true.
    /// </summary>
    protected bool PrepareExportAuthenticationDrivers(ref ObjectsReplication objsReplica)
    {
      var exportIsDone = true;

      var data = GetSsoDWCoreDataObject();
      using (var authDrivers = data.SelectObjects("SsoProviderEntry", string.Empty, string.Empty, false))
      {
        if (authDrivers != null)
        {
          for (var rowIndex = 0; rowIndex < authDrivers.Rows.Count; rowIndex++)
          {
            var object_id = authDrivers.Rows[rowIndex]["ID"].ToString().ToUpper();
            var object_id_guid = new Guid(object_id);
            exportIsDone &= objsReplica.ExportObject("SsoProviderEntry", object_id_guid);
          }
        }
      }

      return exportIsDone;
    }

    /// <summary>
    /// Exports settings parents-first, one tree level per pass. Example: A has no parent, B's
    /// parent is A, C's parent is B; pass one exports A, pass two B, pass three C, then no
    /// candidates remain and the loop ends. A setting whose parent is never exported is never
    /// exported itself.
    /// </summary>
    private bool PrepareSettingsExport(ref ObjectsReplication objsReplica)
    {
      var doexp = true;

      // The Refresh result is folded into the return value, but the export proceeds even if it
      // failed.
      doexp &= _root.Settings.Refresh();

      var dbslist = new List<Guid>();
      var nest = new List<Guid>();

      for (var i = 0; i < _root.Settings.Count; i++)
      {
        if (_root.Settings[i].IDParentSetting == Guid.Empty)
          nest.Add(_root.Settings[i].ID);
      }

      while (nest.Count > 0)
      {
        for (var i = 0; i < nest.Count; i++)
        {
          var o = _root.Settings[nest[i]];
          doexp &= objsReplica.ExportObject(o.ObjectType(), o.Identification());
          dbslist.Add(o.ID);
        }
        nest.Clear();
        for (var i = 0; i < _root.Settings.Count; i++)
        {
          if (!dbslist.Contains(_root.Settings[i].ID) && dbslist.Contains(_root.Settings[i].IDParentSetting)) //not acquired yet but has acquired parent
            nest.Add(_root.Settings[i].ID);
        }
      }

      return doexp;
    }

    protected static bool ExportObject(ref ObjectsReplication objsReplica, DataObjectBase treeobject)
    {
      var retval = true;
      retval &= objsReplica.ExportObject(treeobject.ObjectType(), treeobject.Identification());
      return retval;
    }

    /// <summary>
    /// Queues projects, authorization objects, permissions, repository roles and then settings,
    /// continuing past failures and returning false if any step failed.
    /// </summary>
    protected bool ExportProjects(ObjectsReplication objsReplica)
    {
      var retval = true;

      retval &= PrepareExport(ref objsReplica, _root.Projects);
      retval &= PrepareExport(ref objsReplica, _root.AuthorizationObjects);
      retval &= PrepareExport(ref objsReplica, _root.Permissions);
      retval &= PrepareExport(ref objsReplica, _root.RepositoryRoles);
      retval &= PrepareSettingsExport(ref objsReplica);

      return retval;
    }

    /// <summary>
    /// Queues SSO users, groups, permissions, roles and authentication drivers with the same
    /// continue-and-AND pattern.
    /// </summary>
    protected bool ExportSso(ObjectsReplication objsReplica)
    {
      var retval = true;

      retval &= PrepareExport(ref objsReplica, _root.SsoManagement.ManualUsers);
      retval &= PrepareExport(ref objsReplica, _root.SsoManagement.ManualGroups);
      retval &= PrepareExport(ref objsReplica, _root.SsoManagement.CustomUsers);
      retval &= PrepareExport(ref objsReplica, _root.SsoManagement.CustomGroups);
      retval &= PrepareExport(ref objsReplica, _root.SsoManagement.Permissions);
      retval &= PrepareExport(ref objsReplica, _root.SsoManagement.Roles);
      retval &= PrepareExportAuthenticationDrivers(ref objsReplica);

      return retval;
    }

    #endregion

    protected class ReplicaExportBox : IDisposable
    {
      private readonly Transfer _transfer;
      private readonly string _manualIdentifier;
      private ObjectsReplication _objsReplica;

      public ReplicaExportBox(Transfer transfer, ReplicationArea area)
        : this(transfer, ReplicationBase.ScopeIdentifier(area))
      {
      }

      public ReplicaExportBox(Transfer transfer, string manualIdentifier)
      {
        _transfer = transfer;
        _manualIdentifier = manualIdentifier;

        Begin();
      }

      public ObjectsReplication ReplicaObjects
      {
        get { return _objsReplica; }
        set { _objsReplica = value; }
      }

      /// <summary>
      /// Runs from the constructor, so if it throws no box is returned and using never calls
      /// Dispose for it. The data object is used without a null check, so Root must be connected.
      /// </summary>
      private void Begin()
      {
        var data = _transfer.GetDataDWCoreDataObject();

        _objsReplica = new ObjectsReplication();

        _objsReplica.SetSourceConnection(data.ConnectionString, data.DatabaseType);
        _objsReplica.BeginTransaction();

        _objsReplica.StartExport(_transfer.Filename);
      }

      /// <summary>
      /// If Finish is never reached, Dispose releases the replication object without
      /// CommitTransaction being called.
      /// </summary>
      public void Finish(bool save)
      {
        _objsReplica.FinishExport(save, _manualIdentifier);
        _objsReplica.CommitTransaction();
      }

      public void Dispose()
      {
        if (_objsReplica != null)
        {
          _objsReplica.Dispose();
          _objsReplica = null;
        }
      }
    }
  }

  class TransferSso : Transfer
  {
    public TransferSso(IArgumentProvider arguments, Root root)
      : base(arguments, root)
    {
    }

    /// <summary>
    /// Without the SSO admin right it logs an error and returns normally, so callers see no
    /// exception. The overall success of ExportSso is passed to Finish as its save flag.
    /// </summary>
    public override void Export()
    {
      if (IsSsoAdmin)
      {
        try
        {
          using (var replicaBox = new ReplicaExportBox(this, ReplicationArea.Sso))
          {
            var done = ExportSso(replicaBox.ReplicaObjects);

            replicaBox.Finish(done);
          }
        }
        catch (Exception ex)
        {
          throw ex;
        }
      }
      else
      {
        QuateTo.Tools.CliTools.Logging.Logger.Error( "No permissions to export SSO");
      }
    }

    /// <summary>
    /// Replace first empties the target's SSO area in a separate ContentReplication transaction.
    /// Both modes then import the file in a second transaction on ObjectsReplication. The deletion
    /// is committed before the import starts, so an import failure rolls back only the import.
    /// </summary>
    protected override void ProceedMergeOrReplace(bool replace)
    {
      if (IsSsoAdmin)
      {
        try
        {
          var data = GetSsoDWCoreDataObject();

          var objsReplica = new ObjectsReplication();
          objsReplica.SetTargetConnection(data.ConnectionString, data.DatabaseType);

          if (replace)
          {
            using (var ctx = new ContentReplication())
            {
              ctx.SetTargetConnection(data.ConnectionString, data.DatabaseType);
              ctx.Area = ReplicationArea.Sso;

              ctx.BeginTransaction();
              try
              {
                // Unless the replace-driver argument is true, the oCustomSSO table is excluded
                // from deletion.
                if (IsReplaceDriver == false)
                  ctx.NoDeleteOnTargetTable("oCustomSSO");

                ctx.DeleteTarget();

                ctx.CommitTransaction();
              }
              catch (Exception exc)
              {
                ctx.RollbackTransaction();
                throw exc;
              }
            }
          }

          objsReplica.BeginTransaction();
          try
          {

            // Imports the file named by the filename argument into the SSO scope.
            objsReplica.Import(Guid.Empty, null, Filename, ReplicationBase.ScopeIdentifier(ReplicationArea.Sso));

            objsReplica.CommitTransaction();
          }
          catch (Exception exc)
          {
            objsReplica.RollbackTransaction();
            throw exc;
          }
        }
        catch (Exception ex)
        {
          throw ex;
        }
      }
      else
      {
        QuateTo.Tools.CliTools.Logging.Logger.Error(string.Format("No permissions to merge/replace SSO"));
      }
    }
  }
}
