using QuateTo.Tools.Xml;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using AlnoLix.ObjectModel;
using AlnoLix.Tree;
using EltaNor.Common;

namespace QuateTo.ObjectModel
{
   /// <summary>
   /// An extended version of a <b><see cref="IVariable"/></b> object that can be used in a Content Package project.
   /// The object is of the project-version.
   /// </summary>
   internal sealed class ProjectVariableEx : ProjectVariable, IVariable, IContentPackageObject, IContentPackageObjectService
   {
      #region Constructors

      /// <summary>
      /// Constructs a new <b>ProjectVariableEx</b> initializing the parent to the given argument.
      /// No data are copied from the given parent in this constructor.
      /// </summary>
      /// <param name="parent">Parent object. If it is not <b>null</b> the new variable will be added to a collection in the variable.</param>
      public ProjectVariableEx(DataCollectionBase parent) : base(parent, false) { }

      #endregion


      #region Public Properties

      /// <summary>
      /// Gets or sets the unique name that can be used as a reference in the expressions (code and sql).
      /// </summary>
      /// <value>The unique name that can be used as a reference in the expressions (code and sql).</value>
      public string UniqueName
      {
         get { return Name; }
         set 
         {
            // The value is passed by ref to be limited to 50 characters, and the limited value is
            // what is stored. Checking out happens before the name changes.
            MaxValues.EnsureStringMaxLength(ref value, 50, ((IProject) Project).Parent.Parent.Parent.ApplicationLog);
            CheckOut();
            this.Name = value;
         } 
      }


      /// <summary>
      /// Gets or sets the description of the variable.
      /// </summary>
      /// <value>The description of the variable.</value>
      public string Description
      {
         get { return base.Description; }
         set 
         {
            // The value is passed by ref to be limited to 200 characters before the check-out and
            // assignment.
            MaxValues.EnsureStringMaxLength(ref value, 200, ((IProject) Project).Parent.Parent.Parent.ApplicationLog);
            CheckOut();
            base.Description = value; 
         }
      }


      /// <summary>
      /// Gets the permission(s) to the variable.
      /// </summary>
      /// <value>The permission(s) to the variable.</value>
      public ObjectPermissionAccess Permission
      {
         // The permission is that of the project's children, not one held by the variable itself.
         get { return DWCoreObjectUpdater.GetChildPermissions(this.Project); }
      }


      /// <summary>
      /// Gets the status of how the variable has been checked out.
      /// </summary>
      /// <value>The status of how the variable has been checked out.</value>
      public CheckStatus CheckStatus
      {
         get { return DWCoreObjectUpdater.GetCheckStatus(this); }
      }


      /// <summary>
      /// Gets the name of the person who checked out the variable locally or who is at the moment checking the variable out to the server.
      /// </summary>
      /// <value>The name of the person who checked out the variable locally or who is at the moment checking the variable out to the server..</value>
      public string CheckedOutBy
      {
         get { return DWCoreObjectUpdater.GetCheckOutBy(this); }
      }


      /// <summary>
      /// Gets a value indicating whether this variable have a newly assigned parent.
      /// </summary>
      /// <value><b>true</b> if this variable have a newly assigned parent; otherwise, <b>false</b>.</value>
      public bool HasNewParent
      {
         // A variable never reports a new parent.
         get { return false; }
      }


      /// <summary>
      /// Gets a value indicating whether the variable is deleted.
      /// </summary>
      /// <value><b>true</b> if the variable are deleted; otherwise, <b>false</b>.</value>
      public bool IsDeleted
      {
         get { return DWCoreObjectUpdater.IsDeleted(this); }
      }


      /// <summary>
      /// Gets a value indicating whether the variable is just created.
      /// </summary>
      /// <value><b>true</b> if the variable are just created; otherwise, <b>false</b>.</value>
      public bool IsNew
      {
         get { return DWCoreObjectUpdater.IsNew(this, false); }
      }


      /// <summary>
      /// Clears the cached values. This causes that the values are retrieved again when they getting accessed.
      /// </summary>
      public void ClearCachedValues()
      {
         cachedValue = null;
         cachedDefaultValue = null;
      }


      /// <summary>
      /// Gets or sets the default value of the variable in the current context.
      /// </summary>
      /// <value>The default value of the variable in the current context.</value>
      /// <remarks>This 'global' default value is used when a user's value don't exists. This value overridden by a context object's default value if it has a value.</remarks>
      public string DefaultValue
      {
         get
         {
            SystemVariableType systemType = SystemVariable;
            if ((systemType == SystemVariableType.Unknown) || (systemType == SystemVariableType.Language))
            {
               if (cachedDefaultValue == null)
               {
                  ProjectVariableRoleValue defaultValue = CurrentGlobalValue();
                  // If the stored content is null, the cache stays null and the global value is
                  // read again on every access.
                  cachedDefaultValue = defaultValue.Content;
               }

               return cachedDefaultValue;
            }
            // Group, Role, User and SystemUser variables have no default value.
            return null;
         }
         set
         {
            SystemVariableType systemType = SystemVariable;
            if ((systemType == SystemVariableType.Unknown) || (systemType == SystemVariableType.Language))
            {
               // The comparison is against the cache, so when the cache holds the same string,
               // nothing is written.
               if (cachedDefaultValue != value)
               { 
                  ProjectVariableRoleValue defaultValue = CurrentGlobalValue();
                  DWCoreObjectUpdater.CheckOut(defaultValue);
                  defaultValue.Content = value;
                  DWCoreObjectUpdater.Update(defaultValue);
                  cachedDefaultValue = value;
                  // The effective value may fall back to the default, so it is recomputed on the
                  // next read.
                  cachedValue = null;
               }
            }
         }
      }


      /// <summary>
      /// Gets or sets the value of the variable in the current context against the current user.
      /// </summary>
      /// <value>The value of the variable in the current context against the current user.</value>
      public string Value
      {
         get
         {
            // A null cache means "not yet computed". The Unknown and Language branch always leaves
            // a non-null string, but Group and Role leave null when nothing matches, so those are
            // recomputed on every read.
            if (cachedValue == null)
            {
               SystemVariableType systemType = SystemVariable;
               if ((systemType == SystemVariableType.Unknown) || (systemType == SystemVariableType.Language))
               {
                  AlnoLix.Tree.Reporting reporting = (this.Project as IProject).Parent.Parent.Parent.GetService(typeof(AlnoLix.Tree.Reporting), this.ID) as AlnoLix.Tree.Reporting;
                  // The "" returned here is not cached, so the lookup is retried on the next read.
                  if (reporting == null)
                     return "";

                  object value = GetInheritedValue(reporting);

                  if (value != null)
                  {
                     // The inherited value is either a user value (ProjectVariableValue) or a role
                     // or global value (ProjectVariableRoleValue).
                     if (value is ProjectVariableValue)
                        cachedValue = (value as ProjectVariableValue).Content;
                     else
                        cachedValue = (value as ProjectVariableRoleValue).Content;
                  }

                  // A missing inherited value is cached as "" so it is not looked up again.
                  if (cachedValue == null)
                     cachedValue = "";
               }
               else
               {
                  string separator = "";
                  AlnoLix.Tree.Reporting reporting;
                  List<ProjectRole> projectRoles;
                  List<ReportingRole> reportingRoles;
                  switch (systemType)
                  {
                     // Only custom (provider) and manual groups are listed, joined by "; ", e.g. "Sales;
                     // Admins".
                     case SystemVariableType.Group:
                        foreach (AuthorizationObject group in Root().AuthorizationObjectsOfUser())
                        {
                           if ((group.AuthorizationObjectTypeEnum == EAuthorizationObjectType.CustomGroup) || (group.AuthorizationObjectTypeEnum == EAuthorizationObjectType.ManualGroup))
                           {
                              cachedValue += separator + group.Name;
                              separator = "; ";
                           }
                        }
                        break;
                     // Direct project roles come first, then direct reporting roles, then roles
                     // granted through effective groups; Contains removes duplicates. All project
                     // roles are listed before all reporting roles, e.g. "Editor; Viewer; Reader".
                     case SystemVariableType.Role:
                        reporting = (this.Project as IProject).Parent.Parent.Parent.GetService(typeof(AlnoLix.Tree.Reporting), this.ID) as AlnoLix.Tree.Reporting;
                        projectRoles = new List<ProjectRole>();
                        reportingRoles = new List<ReportingRole>();

                        foreach (ProjectRoleAuthorizationObject user in Root().User().ProjectRoleAuthorizationObjects(this.Project))
                        {
                           if (!projectRoles.Contains(user.ProjectRole))
                           {
                              projectRoles.Add(user.ProjectRole);
                           }
                        }
                        foreach (ReportingRoleAuthorizationObject user in Root().User().ReportingRoleAuthorizationObjects(reporting))
                        {
                           if (!reportingRoles.Contains(user.ReportingRole))
                           {
                              reportingRoles.Add(user.ReportingRole);
                           }
                        }

                        foreach (AuthorizationObject group in Root().User().GetEffectiveAuthorizationGroups())
                        {
                           foreach (ProjectRoleAuthorizationObject role in group.ProjectRoleAuthorizationObjects(this.Project))
                           {
                              if (!projectRoles.Contains(role.ProjectRole))
                              {
                                 projectRoles.Add(role.ProjectRole);
                              }
                           }
                           foreach (ReportingRoleAuthorizationObject role in group.ReportingRoleAuthorizationObjects(reporting))
                           {
                              if (!reportingRoles.Contains(role.ReportingRole))
                              {
                                 reportingRoles.Add(role.ReportingRole);
                              }
                           }
                        }

                        foreach (ProjectRole role in projectRoles)
                        {
                           cachedValue += separator + role.Name;
                           separator = "; ";
                        }
                        foreach (ReportingRole role in reportingRoles)
                        {
                           cachedValue += separator + role.Name;
                           separator = "; ";
                        }

                        break;
                     case SystemVariableType.User:
                        cachedValue = Root().User().Name;
                        break;
                     case SystemVariableType.SystemUser:
                        // This is the Windows account of the running process, e.g. "DOMAIN\name",
                        // not the reporting user.
                        cachedValue = WindowsIdentity.GetCurrent().Name;
                        break;
                  }
               }
            }

            return cachedValue;
         }
         set
         {
            // The limit is int.MaxValue, so the length check applies no practical limit here.
            MaxValues.EnsureStringMaxLength(ref value, int.MaxValue, ((IProject)Project).Parent.Parent.Parent.ApplicationLog);

            SystemVariableType systemType = SystemVariable;
            // Writing to the Group, Role, User or SystemUser variables is silently ignored.
            if ((systemType == SystemVariableType.Unknown) || (systemType == SystemVariableType.Language))
            {
               if (IsPersistent)
               {
                  ProjectVariableValue value2 = CurrentUserValue();

                  // Nothing is written and no event is raised when the stored user value already
                  // equals the new one.
                  if ((value2 == null) || (value2.Content != value))
                  {
                     if (this.ValueChanging != null)
                     {
                        VariableCancelEventArgs e = new VariableCancelEventArgs(this, value);
                        this.ValueChanging(this, e);
                        // A cancelled change leaves both the stored value and the cache untouched.
                        if (e.Cancel)
                           return;
                     }

                     if (value2 == null)
                     {
                        value2 = CreateVariableValue(value);
                     }

                     // The user value is written without a check-out of its own.
                     value2.SetContentWithoutCheckout(value);
                     cachedValue = value;

                     if (this.ValueChanged != null)
                        this.ValueChanged(this, EventArgs.Empty);
                  }
               }
               else
               {
                  if (this.ValueChanging != null)
                  {
                     VariableCancelEventArgs e = new VariableCancelEventArgs(this, value);
                     this.ValueChanging(this, e);
                     if (e.Cancel)
                        return;
                  }

                  // A non-persistent value lives only in the cache, so ClearCachedValues, Refresh
                  // or OnValueSet discards it. Unlike the persistent path, the events are raised
                  // even if the value is unchanged.
                  cachedValue = value;
                  if (this.ValueChanged != null)
                     this.ValueChanged(this, EventArgs.Empty);
               }
            }
         }
      }


      /// <summary>
      /// Gets a value indicating whether this variable is system variable.
      /// </summary>
      /// <value><b>true</b> if this variable is system variable; otherwise, <b>false</b>.</value>
      public bool IsSystemVariable
      {
         get 
         {
            // True for every reserved name, including the language variable.
            return SystemVariable != SystemVariableType.Unknown;
         }
      }


      /// <summary>
      /// Gets a value indicating whether this variable is system user variable.
      /// </summary>
      /// <value><b>true</b> if this variable is system user variable; otherwise, <b>false</b>.</value>
      /// <remarks>The system user variables are not stored in the database.</remarks>
      public bool IsSystemUserVariable
      {
         get 
         {
            // Only the language variable counts as a system user variable; it is also a system
            // variable.
            return SystemVariable == SystemVariableType.Language;
         }
      }


      /// <summary>
      /// Gets or sets a value indicating whether the value for this variable should be stored in the database.
      /// </summary>
      /// <value><b>true</b> if this the value for this variable should be stored in the database; otherwise, <b>false</b>.</value>
      /// <remarks>Changing this property causes that all value(s) is deleted.</remarks>
      public bool IsPersistent
      {
         get 
         {
            return Persistency == 1;
         }
         set
         {
            // Persistency is changed before the transaction and is not restored if the deletion
            // fails.
            CheckOut();
            Persistency = value ? 1 : 0;

            // Setting persistency to true deletes nothing. Setting it to false deletes all user
            // values and all role values except the global one, in one transaction; on failure the
            // transaction is rolled back and the exception rethrown.
            if (!value)
            {
               // Delete all user values and all other role values as well.
               // Only the global value is preserved.
               List<ProjectVariableValue> deleteUserValues = new List<ProjectVariableValue>();
               List<ProjectVariableRoleValue> deleteRoleValues = new List<ProjectVariableRoleValue>();
               try
               {
                  Root().BeginTransaction(ProjectVariableValue.ObjectName(), ProjectVariableRoleValue.ObjectName());
                  // The values are first copied into lists so that the collections are not
                  // enumerated while they are being deleted from.
                  foreach (ProjectVariableValue value2 in ProjectVariableValues)
                  {
                     deleteUserValues.Add(value2);
                  }
                  foreach (ProjectVariableRoleValue value2 in ProjectVariableRoleValues)
                  {
                     deleteRoleValues.Add(value2);
                  }

                  // Retain the global value
                  deleteRoleValues.Remove(CurrentGlobalValue());

                  foreach (ProjectVariableValue value2 in deleteUserValues)
                  {
                     DWCoreObjectUpdater.Delete(value2, ProjectVariableValue.ObjectName());
                  }
                  foreach (ProjectVariableRoleValue value2 in deleteRoleValues)
                  {
                     DWCoreObjectUpdater.Delete(value2, ProjectVariableRoleValue.ObjectName());
                  }

                  Root().CommitTransaction();
               }
               catch
               {
                  Root().RollbackTransaction();
                  throw;
               }
            }
         }
      }


      /// <summary>
      /// Gets the context object of this variable.
      /// </summary>
      /// <value>The context object of this variable.</value>
      public IContextObject ContextObject
      {
         get
         {
            // Created lazily on first access and then reused.
            if (contextObject == null)
               contextObject = new ProjectVariableContextObject(this);

            return contextObject;        
         }
      }


      /// <summary>
      /// Gets the access to the values that is currently persisted in the data source.
      /// </summary>
      /// <value>The access to the values that is currently persisted in the data source.</value>
      public IVariableValues Values
      {
         get
         {
            // Created lazily; Refresh resets it.
            if (values == null)
               values = new ProjectVariableValuesEx(this);

            return values; 
         }
      }


      /// <summary>
      /// Gets the content package that this object belongs to.
      /// </summary>
      /// <value>The content package that this object belongs to.</value>
      public IContentPackage Package
      {
         get
         {
            return ProjectContent as IContentPackage;
         }
      }


      /// <summary>
      /// Gets or sets the state of this object as it relates to the current Content Package.
      /// </summary>
      /// <value>The state of this object as it relates to the current Content Package.</value>
      public ContentObjectState ContentState
      {
         get
         {
            return (ContentObjectState) ProjectContentState;
         }
         set
         {
            CheckOut();
            ProjectContentState = (int) value;
         }
      }

      #endregion


      #region Public Methods

      /// <summary>
      /// Clears all user specific values and role specific values.
      /// </summary>
      /// <returns><b>true</b> if the values was cleared successfully; otherwise, <b>false</b>.</returns>
      public bool ClearAllValues()
      {
         return ClearValues(true, true);
      }


      /// <summary>
      /// Clears the user specific values.
      /// </summary>
      /// <returns><b>true</b> if the values was cleared successfully; otherwise, <b>false</b>.</returns>
      public bool ClearUserValues()
      {
         return ClearValues(false, true);
      }


      /// <summary>
      /// Clears the role specific values.
      /// </summary>
      /// <returns><b>true</b> if the values was cleared successfully; otherwise, <b>false</b>.</returns>
      public bool ClearRoleValues()
      {
         return ClearValues(true, false);
      }


      /// <summary>
      /// Refreshes this variable and linked value(s).
      /// </summary>
      /// <returns><b>true</b> if the variable was refreshed successfully; otherwise, <b>false</b>.</returns>
      /// <remarks>The <b><see cref="Refreshed"/></b> event is raised after the <see cref="IVariable"/> is refreshed. You can use this event to e.g. load associated ProjectVariableContainer that reference this variable.</remarks>
      public bool Refresh()
      {
         // The values wrapper is dropped so that it is rebuilt on next access to Values after the
         // refresh.
         values = null;
         base.Refresh(true);

         if (this.Refreshed != null)
            this.Refreshed(this, EventArgs.Empty);

         return true;
      }


      /// <summary>
      /// Updates the variable and db-persisted child value(s).
      /// </summary>
      /// <returns><b>true</b> if the variable was updated successfully; otherwise, <b>false</b>.</returns>
      public bool Update()
      {
         try
         {
            // The variable and its global value are updated in one transaction; Updated is raised
            // only after the commit.
            Root().BeginTransaction(ProjectVariable.ObjectName(), ProjectVariableRoleValue.ObjectName(), ProjectVariableValue.ObjectName());
            DWCoreObjectUpdater.Update(this);

            SystemVariableType systemType = SystemVariable;
            if ((systemType == SystemVariableType.Unknown) || (systemType == SystemVariableType.Language))
            {
               // The global value is updated only for ordinary and language variables; user and
               // role values are not updated here.
               ProjectVariableRoleValue value = CurrentGlobalValue();
               if (value != null)
               {
                  DWCoreObjectUpdater.Update(value);
               }
            }

            Root().CommitTransaction();

            if (this.Updated != null)
               this.Updated(this, EventArgs.Empty);
         }
         catch (Exception)
         {
            Root().RollbackTransaction();
            throw;
         }
         return true;
      }


      /// <summary>
      /// Deletes the variable. Child objects are also deleted.
      /// </summary>
      /// <returns><b>true</b> if the variable was deleted; otherwise, <b>false</b>.</returns>
      public bool Delete()
      {
         // The variable is deleted together with its role values and user values.
         DWCoreObjectUpdater.Delete(this, ProjectVariable.ObjectName(), ProjectVariableRoleValue.ObjectName(), ProjectVariableValue.ObjectName());

         if (this.Deleted != null)
            this.Deleted(this, EventArgs.Empty);

         return true;
      }


      /// <summary>
      /// Checks whether the object can be checked out.
      /// </summary>
      /// <param name="flag">Type of checkout to check.</param>
      /// <returns><b>true</b> if the object is not checked out by another person; otherwise, <b>false</b>.</returns>
      public bool CanCheckOut(CheckOutFlag flag)
      {
         // Checkouts with children are not used for variables
         if ((flag == CheckOutFlag.Children) || (flag == CheckOutFlag.SelfAndChildren))
            return false;
         
         return !IsCheckedOutByOtherPerson;
      }


      /// <summary>
      /// Checks out the variable. Should always be used if the variable should be modified by the client.
      /// </summary>
      /// <returns><b>true</b> if the variable was checked out successfully; otherwise, <b>false</b>.</returns>
      public bool CheckOut()
      {
         // For ordinary and language variables the global value is checked out as well, so every
         // setter that calls CheckOut also checks out the global value.
         DWCoreObjectUpdater.CheckOut(this);

         SystemVariableType systemType = SystemVariable;
         if ((systemType == SystemVariableType.Unknown) || (systemType == SystemVariableType.Language))
         {
            DWCoreObjectUpdater.CheckOut(CurrentGlobalValue());
         }

         return true;
      }


      /// <summary>
      /// Checks in the variable to the server. This is used when the variable has been checked out with the <b><see cref="CheckOut()"/></b> method and the variable should now be checked in again.
      /// </summary>
      /// <returns><b>true</b> if the variable was checked in successfully; otherwise, <b>false</b>.</returns>
      public bool CheckIn()
      {
         return CheckIn(null);
      }


      /// <summary>
      /// Checks in the variable to the server. This is used when the variable has been checked out with the <b><see cref="CheckOut()"/></b> method and the variable should now be checked in again.
      /// </summary>
      /// <param name="comment">A comment that describes why the change was made.</param>
      /// <returns><b>true</b> if the variable was checked in successfully; otherwise, <b>false</b>.</returns>
      public bool CheckIn(string comment)
      {
         // The variable and its children are checked in.
         DWCoreObjectUpdater.CheckInRecursive(this);
         return true;
      }


      /// <summary>
      /// Undos the check out of the variable.
      /// </summary>
      /// <returns><b>true</b> if the variable was undone for check out successfully; otherwise, <b>false</b>.</returns>
      /// <remarks>If the variable is deleted, then it is not restored at undo.</remarks>
      public bool UndoCheckOut()
      {
         DWCoreObjectUpdater.UndoCheckOutRecursive(this);
         return true;
      }


      /// <summary>
      /// Copies the variable and child objects to the given builder.
      /// </summary>
      /// <param name="builder">The builder object to copy into.</param>
      public void Copy(XmlBuilder builder)
      {
         builder.BeginElement("ProjectVariable");

         builder.AddAttribute("ID", this.ID);
         builder.AddAttribute("SystemVariable", this.IsSystemVariable);
         builder.AddAttribute("Name", this.Name);

         builder.AddElement("ContextObjectID", this.ContextObject.ID.ToString());
         builder.AddElement("Description", this.Description);

         // IsSystemVariable is also true for the language variable, so its default value, value
         // and persistency are not exported even though it stores values.
         if (!IsSystemVariable)
         {
            builder.AddElement("DefaultValue", this.DefaultValue);
            builder.AddElement("Value", this.Value);
            builder.AddElement("Persistent", this.IsPersistent);
         }

         builder.EndElement();
      }


      /// <summary>
      /// Overwrite the variable and child objects from the given loader.
      /// </summary>
      /// <param name="loader">The loader to load variable from.</param>
      /// <remarks>This method is used when the repository is restored from an existing path. The variable and child object must exists in the repository.</remarks>
      public void Overwrite(XmlLoader loader)
      {
         // Only ProjectVariable and ReportVariable nodes are read; any other node is ignored
         // without an error or an Update.
         if ((loader.NodeName.CompareTo("ProjectVariable") == 0) || (loader.NodeName.CompareTo("ReportVariable") == 0))
         {
            string name;
            string description;
            string value;
            string defaultValue;
            bool systemVariable;
            bool persistent;

            loader.ReadAttribute<bool>("SystemVariable", out systemVariable);
            loader.ReadAttribute<string>("Name", out name);

            loader.ReadElement<string>("Description", out description);
            loader.ReadElement<string>("Value", out value);
            loader.ReadElement<string>("DefaultValue", out defaultValue);
            loader.ReadElement<bool>("Persistent", out persistent);

            this.Description = description;
            // Name, values and persistency are restored only for non-system variables; Description
            // is always restored.
            if (!systemVariable)
            {
               this.DefaultValue = defaultValue;
               this.Name = name;
               // Name is assigned before Value and DefaultValue is assigned before Value: the
               // Value setter branches on the kind derived from Name, and setting DefaultValue
               // clears the cached value.
               this.Value = value;
               // IsPersistent is restored after Value, so Value is written using the current
               // persistency; restoring false then deletes every user value, including one the
               // Value setter may just have created.
               this.IsPersistent = persistent;
            }
            Update();
         }
      }


      /// <summary>
      /// Returns the service object supported by the <b><see cref="IContentPackageObject"/></b> object.
      /// </summary>
      /// <typeparam name="T">A type that specifies the type of the requested service.</typeparam>
      /// <returns>A <b><see cref="ContentPackageObjectService"/></b> object, or a null reference (<b>Nothing</b> in Visual Basic) if no service object of type T is available from this instance.</returns>
      public T Service<T>() where T : class
      {
         // The content package service is this object itself; any other service type is resolved
         // through the standard services for ProjectVariable.
         if (typeof(T) == typeof(IContentPackageObjectService))
            return this as T;

         return DWCoreObjectUpdater.StandardServices<T>(this, typeof(ProjectVariable));
      }

      #endregion


      #region Events

      /// <summary>
      /// Occurs when the object has been refreshed.
      /// </summary>
      public event EventHandler<EventArgs> Refreshed;


      /// <summary>
      /// Occurs when the object has been updated.
      /// </summary>
      public event EventHandler<EventArgs> Updated;


      /// <summary>
      /// Occurs when the object has been deleted.
      /// </summary>
      public event EventHandler<EventArgs> Deleted;


      /// <summary>
      /// Occurs when the value of a variable is being changed.
      /// </summary>
      public event EventHandler<VariableCancelEventArgs> ValueChanging;


      /// <summary>
      /// Occurs when a new value has been set.
      /// </summary>
      public event EventHandler<EventArgs> ValueChanged;

      #endregion


      #region IContentPackageObject Members

      /// <summary>
      /// A null package returns false without checking out.
      /// </summary>
      public bool AddToPackage(IContentPackage package)
      {
         if (package == null)
            return false;

         CheckOut();

         ProjectContent = package.Service<ProjectContent>();
         // ContentState checks the variable out again through its own setter.
         ContentState = ContentObjectState.Valid;
         return true;
      }


      /// <summary>
      /// Returns false without a check-out when the variable belongs to no package.
      /// </summary>
      public bool RemoveFromPackage()
      {
         if (ProjectContent == null)
            return false;

         CheckOut();

         ProjectContent = null;
         ContentState = ContentObjectState.Invalid;
         return true;
      }

      #endregion


      #region Overrides

      /// <summary>
      /// The hash depends only on ID, so Equals must treat objects with equal IDs as equal.
      /// </summary>
      public override int GetHashCode()
      {
         return ID.GetHashCode();
      }


      public override bool Equals(object obj)
      {
         return DWCoreObjectUpdater.Equals(this, obj);
      }


      /// <summary>
      /// Returns a String that represents the current object.
      /// </summary>
      /// <returns>A String that represents the current object.</returns>
      public override string ToString()
      {
         // ToString returns the variable name.
         return UniqueName;
      }

      #endregion


      #region Internal Properties and Methods

      /// <summary>
      /// The explicit implementation returns the ID of the base object.
      /// </summary>
      Guid IRepositoryObject.ID
      {
         get
         {
            return base.ID;
         }
      }

      /// <summary>
      /// Setting the global value clears both the default value and the effective value, since the
      /// effective value may fall back to it; otherwise only the effective value is cleared.
      /// </summary>
      internal void OnValueSet(IVariableValue value)
      {
         // Clear the content - it will be retrieved again on demand
         if (value.IsDefault)
         {
            cachedDefaultValue = null;
            cachedValue = null;
         }
         else
         {
            cachedValue = null;
         }
      }

      #endregion

      #region Protected Methods


      /// <summary>
      /// Both caches are cleared so that the refreshed data are read again on next access.
      /// </summary>
      protected override void OnRefreshComplete()
      {
         cachedDefaultValue = null;
         cachedValue = null;
      }

      #endregion

      #region Private Enumerations

      private enum SystemVariableType
      {
         Unknown,
         Language, 
         Group, 
         Role, 
         User, 
         SystemUser
      }

      #endregion


      #region Private Properties and Methods

      /// <summary>
      /// The kind is derived only from the name, compared case-insensitively, so renaming a
      /// variable to or from one of these names changes how it behaves; every name not listed is an
      /// ordinary variable (Unknown).
      /// </summary>
      private SystemVariableType SystemVariable
      {
         get 
         {
            if (string.Compare(Name, "_CurrentLanguage", true) == 0)
               return SystemVariableType.Language;
            else if (string.Compare(Name, "_CurrentGroup", true) == 0)
               return SystemVariableType.Group;
            else if (string.Compare(Name, "_CurrentRole", true) == 0)
               return SystemVariableType.Role;
            else if (string.Compare(Name, "_CurrentUser", true) == 0)
               return SystemVariableType.User;
            else if (string.Compare(Name, "_SystemUser", true) == 0)
               return SystemVariableType.SystemUser;
            else
               return SystemVariableType.Unknown;
         }
      }

      private bool ClearValues(bool role, bool user)
      {
         // Only ordinary and language variables have stored values; for the others nothing is
         // cleared and false is returned.
         if ((SystemVariable != SystemVariableType.Unknown) && (SystemVariable != SystemVariableType.Language))
            return false;

         // Only the value cache is cleared; the default value survives because the global
         // (IsDefault) role value is never deleted here.
         this.cachedValue = null;
         try
         {
            Root().BeginTransaction(ProjectVariableRoleValue.ObjectName(), ProjectVariableValue.ObjectName());
            if (role)
            {
               // ToList takes a snapshot because each Delete removes the value from the collection
               // being iterated.
               foreach (ProjectVariableRoleValue roleValue in ProjectVariableRoleValues.Values<ProjectVariableRoleValue>().ToList())
               {
                  if (!roleValue.IsDefault)
                  {
                     // Each value is checked out, deleted and checked in on its own, all inside
                     // one transaction.
                     roleValue.Checkout(true);
                     roleValue.Delete(true);
                     roleValue.Checkin(true);
                  }
               }
            }

            if (user)
            {
               foreach (ProjectVariableValue userValue in ProjectVariableValues.Values<ProjectVariableValue>().ToList())
               {
                  userValue.Checkout(true);
                  userValue.Delete(true);
                  userValue.Checkin(true);
               }
            }
            Root().CommitTransaction();
         }
         catch (Exception)
         {
            Root().RollbackTransaction();
            throw;
         }
         return true;
      }



      #endregion


      #region Private Fields

      /// <summary>
      /// Null means the value must be computed again; see the Value getter.
      /// </summary>
      private string cachedValue;
      private string cachedDefaultValue;
      private ProjectVariableValuesEx values;
      private ProjectVariableContextObject contextObject;

      #endregion
   }
}
