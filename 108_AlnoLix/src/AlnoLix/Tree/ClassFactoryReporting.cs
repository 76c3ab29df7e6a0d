using System;
using AlnoLix.Page;
using AlnoLix.Tree;
using AlnoLix.Reporting;
using AlnoLix.Library;
namespace AlnoLix.Tree
{
    /// <summary>
    /// Provides access to Reporting class(es).
    /// </summary>
    public class ClassFactoryReporting
    {
        /// <summary>
        /// Class constructor ;
        /// </summary>
        protected internal ClassFactoryReporting() {}
        
        /// <summary>
        /// Creates a new ProjectTaskUser instance.
        /// </summary>
        /// <param name="Parent">A ProjectTaskUser collection object.</param>
        /// <returns>Returns ProjectTaskUser object.</returns>
        protected internal virtual ProjectTaskUser CreateProjectTaskUser(DataCollectionBase<ProjectTaskUser> Parent,
                                                               Boolean ReadOnly)
        {
            // Each item and collection factory takes the ReadOnly flag, so a derived factory that
            // overrides one step must pass the flag on to keep the caller's read-only choice.
            return new ProjectTaskUser(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ProjectTaskUsers instance.
        /// </summary>
        /// <param name="Parent">The parent object.</param>
        /// <returns>Returns ProjectTaskUsers collection.</returns>
        protected internal virtual ProjectTaskUsers CreateProjectTaskUsers(DataObjectBase Parent,
                                                        Boolean ReadOnly)
        {
            // A collection is created against its owning data object, not another collection. This
            // is why the parent type here is DataObjectBase, while the item factory above takes
            // the typed collection.
            return new ProjectTaskUsers(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ProjectTaskUserHistory instance.
        /// </summary>
        /// <param name="Parent">A ProjectTaskUserHistory collection object.</param>
        /// <returns>Returns ProjectTaskUserHistory object.</returns>
        protected internal virtual ProjectTaskUserHistory CreateProjectTaskUserHistory(DataObjectBase Parent)
        {
            // History entries take only a parent and no ReadOnly flag. Whatever history records do
            // about editing is decided inside the history type, not by the caller.
            return new ProjectTaskUserHistory(Parent);
        }
        
        /// <summary>
        /// Creates a new ProjectTaskUserHistories instance.
        /// </summary>
        /// <returns>Returns ProjectTaskUserHistories collection.</returns>
        protected internal virtual ProjectTaskUserHistories CreateProjectTaskUserHistories()
        {
            // History collections are created with no parent. A caller that needs the collection
            // tied to an owner must make that link after this returns.
            return new ProjectTaskUserHistories();
        }
        
        /// <summary>
        /// Creates a new Reporting instance.
        /// </summary>
        /// <param name="Parent">A Reporting collection object.</param>
        /// <returns>Returns Reporting object.</returns>
        protected internal virtual Reporting CreateReporting(DataCollectionBase<Reporting> Parent, System.Guid idType,
                                                               Boolean ReadOnly)
        {
            // The idType argument is part of the signature so that an override can pick a
            // different Reporting subtype per type id. This base step builds the plain Reporting
            // for every id.
            return new Reporting(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new Reportings instance.
        /// </summary>
        /// <param name="Parent">The parent object.</param>
        /// <returns>Returns Reportings collection.</returns>
        protected internal virtual Reportings CreateReportings(DataObjectBase Parent,
                                                        Boolean ReadOnly)
        {
            // Overriding this lets a derived factory supply its own Reportings collection class.
            // Callers keep receiving the declared Reportings type.
            return new Reportings(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingHistory instance.
        /// </summary>
        /// <param name="Parent">A ReportingHistory collection object.</param>
        /// <returns>Returns ReportingHistory object.</returns>
        protected internal virtual ReportingHistory CreateReportingHistory(DataObjectBase Parent)
        {
            // Same shape as the other history steps: only the parent object is passed, with no
            // ReadOnly flag.
            return new ReportingHistory(Parent);
        }
        
        /// <summary>
        /// Creates a new ReportingHistories instance.
        /// </summary>
        /// <returns>Returns ReportingHistories collection.</returns>
        protected internal virtual ReportingHistories CreateReportingHistories()
        {
            // A parentless history collection, as for every other history kind in this factory.
            return new ReportingHistories();
        }
        
        /// <summary>
        /// Creates a new ReportingAlias instance.
        /// </summary>
        /// <param name="Parent">A ReportingAlias collection object.</param>
        /// <returns>Returns ReportingAlias object.</returns>
        protected internal virtual ReportingAlias CreateReportingAlias(DataCollectionBase<ReportingAlias> Parent,
                                                               Boolean ReadOnly)
        {
            // Alias items follow the item pattern: typed parent collection plus ReadOnly.
            return new ReportingAlias(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingAliass instance.
        /// </summary>
        /// <param name="Parent">The parent object.</param>
        /// <returns>Returns ReportingAliass collection.</returns>
        protected internal virtual ReportingAliass CreateReportingAliass(DataObjectBase Parent,
                                                        Boolean ReadOnly)
        {
            // The collection class name ends in a double "s" and is used as it stands. Renaming it
            // here alone would break the override signature in derived factories.
            return new ReportingAliass(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingAliasHistory instance.
        /// </summary>
        /// <param name="Parent">A ReportingAliasHistory collection object.</param>
        /// <returns>Returns ReportingAliasHistory object.</returns>
        protected internal virtual ReportingAliasHistory CreateReportingAliasHistory(DataObjectBase Parent)
        {
            // This alias history entry is parented by a data object, not by an alias collection.
            return new ReportingAliasHistory(Parent);
        }
        
        /// <summary>
        /// Creates a new ReportingAliasHistories instance.
        /// </summary>
        /// <returns>Returns ReportingAliasHistories collection.</returns>
        protected internal virtual ReportingAliasHistories CreateReportingAliasHistories()
        {
            // This alias history collection is created without an owner.
            return new ReportingAliasHistories();
        }
        
        /// <summary>
        /// Creates a new ReportingBookFolderRolePermission instance.
        /// </summary>
        /// <param name="Parent">A ReportingBookFolderRolePermission collection object.</param>
        /// <returns>Returns ReportingBookFolderRolePermission object.</returns>
        protected internal virtual ReportingBookFolderRolePermission CreateReportingBookFolderRolePermission(DataCollectionBase<ReportingBookFolderRolePermission> Parent,
                                                               Boolean ReadOnly)
        {
            // Book folder role permission items follow the item pattern. Each of the role/user and
            // permission/setting combinations below repeats it with its own types.
            return new ReportingBookFolderRolePermission(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingBookFolderRolePermissions instance.
        /// </summary>
        /// <param name="Parent">The parent object.</param>
        /// <returns>Returns ReportingBookFolderRolePermissions collection.</returns>
        protected internal virtual ReportingBookFolderRolePermissions CreateReportingBookFolderRolePermissions(DataObjectBase Parent,
                                                        Boolean ReadOnly)
        {
            // Permission collections hang off a data object and carry the same ReadOnly flag as
            // their items.
            return new ReportingBookFolderRolePermissions(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingBookFolderRolePermissionHistory instance.
        /// </summary>
        /// <param name="Parent">A ReportingBookFolderRolePermissionHistory collection object.</param>
        /// <returns>Returns ReportingBookFolderRolePermissionHistory object.</returns>
        protected internal virtual ReportingBookFolderRolePermissionHistory CreateReportingBookFolderRolePermissionHistory(DataObjectBase Parent)
        {
            // This permission history entry gets only its parent.
            return new ReportingBookFolderRolePermissionHistory(Parent);
        }
        
        /// <summary>
        /// Creates a new ReportingBookFolderRolePermissionHistories instance.
        /// </summary>
        /// <returns>Returns ReportingBookFolderRolePermissionHistories collection.</returns>
        protected internal virtual ReportingBookFolderRolePermissionHistories CreateReportingBookFolderRolePermissionHistories()
        {
            // This permission history collection is created without an owner.
            return new ReportingBookFolderRolePermissionHistories();
        }
        
        /// <summary>
        /// Creates a new ReportingBookFolderRoleSetting instance.
        /// </summary>
        /// <param name="Parent">A ReportingBookFolderRoleSetting collection object.</param>
        /// <returns>Returns ReportingBookFolderRoleSetting object.</returns>
        protected internal virtual ReportingBookFolderRoleSetting CreateReportingBookFolderRoleSetting(DataCollectionBase<ReportingBookFolderRoleSetting> Parent,
                                                               Boolean ReadOnly)
        {
            // Role setting items are built exactly like role permission items. They differ only in
            // type, so overrides for the two are independent.
            return new ReportingBookFolderRoleSetting(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingBookFolderRoleSettings instance.
        /// </summary>
        /// <param name="Parent">The parent object.</param>
        /// <returns>Returns ReportingBookFolderRoleSettings collection.</returns>
        protected internal virtual ReportingBookFolderRoleSettings CreateReportingBookFolderRoleSettings(DataObjectBase Parent,
                                                        Boolean ReadOnly)
        {
            // The settings collection is created under the owning data object.
            return new ReportingBookFolderRoleSettings(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingBookFolderRoleSettingHistory instance.
        /// </summary>
        /// <param name="Parent">A ReportingBookFolderRoleSettingHistory collection object.</param>
        /// <returns>Returns ReportingBookFolderRoleSettingHistory object.</returns>
        protected internal virtual ReportingBookFolderRoleSettingHistory CreateReportingBookFolderRoleSettingHistory(DataObjectBase Parent)
        {
            // This settings history entry takes only its parent.
            return new ReportingBookFolderRoleSettingHistory(Parent);
        }
        
        /// <summary>
        /// Creates a new ReportingBookFolderRoleSettingHistories instance.
        /// </summary>
        /// <returns>Returns ReportingBookFolderRoleSettingHistories collection.</returns>
        protected internal virtual ReportingBookFolderRoleSettingHistories CreateReportingBookFolderRoleSettingHistories()
        {
            // This settings history collection is created without a parent.
            return new ReportingBookFolderRoleSettingHistories();
        }
        
        /// <summary>
        /// Creates a new ReportingBookFolderUserPermission instance.
        /// </summary>
        /// <param name="Parent">A ReportingBookFolderUserPermission collection object.</param>
        /// <returns>Returns ReportingBookFolderUserPermission object.</returns>
        protected internal virtual ReportingBookFolderUserPermission CreateReportingBookFolderUserPermission(DataCollectionBase<ReportingBookFolderUserPermission> Parent,
                                                               Boolean ReadOnly)
        {
            // User permission items mirror the role permission items for the same book folder.
            return new ReportingBookFolderUserPermission(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingBookFolderUserPermissions instance.
        /// </summary>
        /// <param name="Parent">The parent object.</param>
        /// <returns>Returns ReportingBookFolderUserPermissions collection.</returns>
        protected internal virtual ReportingBookFolderUserPermissions CreateReportingBookFolderUserPermissions(DataObjectBase Parent,
                                                        Boolean ReadOnly)
        {
            // The user permission collection is created under the owning data object, with
            // ReadOnly passed through.
            return new ReportingBookFolderUserPermissions(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingBookFolderUserPermissionHistory instance.
        /// </summary>
        /// <param name="Parent">A ReportingBookFolderUserPermissionHistory collection object.</param>
        /// <returns>Returns ReportingBookFolderUserPermissionHistory object.</returns>
        protected internal virtual ReportingBookFolderUserPermissionHistory CreateReportingBookFolderUserPermissionHistory(DataObjectBase Parent)
        {
            // This user permission history entry takes only its parent.
            return new ReportingBookFolderUserPermissionHistory(Parent);
        }
        
        /// <summary>
        /// Creates a new ReportingBookFolderUserPermissionHistories instance.
        /// </summary>
        /// <returns>Returns ReportingBookFolderUserPermissionHistories collection.</returns>
        protected internal virtual ReportingBookFolderUserPermissionHistories CreateReportingBookFolderUserPermissionHistories()
        {
            // This user permission history collection is created without a parent.
            return new ReportingBookFolderUserPermissionHistories();
        }
        
        /// <summary>
        /// Creates a new ReportingBookFolderUserSetting instance.
        /// </summary>
        /// <param name="Parent">A ReportingBookFolderUserSetting collection object.</param>
        /// <returns>Returns ReportingBookFolderUserSetting object.</returns>
        protected internal virtual ReportingBookFolderUserSetting CreateReportingBookFolderUserSetting(DataCollectionBase<ReportingBookFolderUserSetting> Parent,
                                                               Boolean ReadOnly)
        {
            // User setting items mirror the role setting items.
            return new ReportingBookFolderUserSetting(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingBookFolderUserSettings instance.
        /// </summary>
        /// <param name="Parent">The parent object.</param>
        /// <returns>Returns ReportingBookFolderUserSettings collection.</returns>
        protected internal virtual ReportingBookFolderUserSettings CreateReportingBookFolderUserSettings(DataObjectBase Parent,
                                                        Boolean ReadOnly)
        {
            // The user settings collection is created under its owner with ReadOnly.
            return new ReportingBookFolderUserSettings(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingBookFolderUserSettingHistory instance.
        /// </summary>
        /// <param name="Parent">A ReportingBookFolderUserSettingHistory collection object.</param>
        /// <returns>Returns ReportingBookFolderUserSettingHistory object.</returns>
        protected internal virtual ReportingBookFolderUserSettingHistory CreateReportingBookFolderUserSettingHistory(DataObjectBase Parent)
        {
            // This user setting history entry takes only its parent.
            return new ReportingBookFolderUserSettingHistory(Parent);
        }
        
        /// <summary>
        /// Creates a new ReportingBookFolderUserSettingHistories instance.
        /// </summary>
        /// <returns>Returns ReportingBookFolderUserSettingHistories collection.</returns>
        protected internal virtual ReportingBookFolderUserSettingHistories CreateReportingBookFolderUserSettingHistories()
        {
            // This user setting history collection is created without a parent.
            return new ReportingBookFolderUserSettingHistories();
        }
        
        /// <summary>
        /// Creates a new ReportingBookRolePermission instance.
        /// </summary>
        /// <param name="Parent">A ReportingBookRolePermission collection object.</param>
        /// <returns>Returns ReportingBookRolePermission object.</returns>
        protected internal virtual ReportingBookRolePermission CreateReportingBookRolePermission(DataCollectionBase<ReportingBookRolePermission> Parent,
                                                               Boolean ReadOnly)
        {
            // Book-level role permissions repeat the book folder pattern one level up, with
            // separate types.
            return new ReportingBookRolePermission(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingBookRolePermissions instance.
        /// </summary>
        /// <param name="Parent">The parent object.</param>
        /// <returns>Returns ReportingBookRolePermissions collection.</returns>
        protected internal virtual ReportingBookRolePermissions CreateReportingBookRolePermissions(DataObjectBase Parent,
                                                        Boolean ReadOnly)
        {
            // This collection of book role permissions is created under the owning object.
            return new ReportingBookRolePermissions(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingBookRolePermissionHistory instance.
        /// </summary>
        /// <param name="Parent">A ReportingBookRolePermissionHistory collection object.</param>
        /// <returns>Returns ReportingBookRolePermissionHistory object.</returns>
        protected internal virtual ReportingBookRolePermissionHistory CreateReportingBookRolePermissionHistory(DataObjectBase Parent)
        {
            // This history entry takes only its parent.
            return new ReportingBookRolePermissionHistory(Parent);
        }
        
        /// <summary>
        /// Creates a new ReportingBookRolePermissionHistories instance.
        /// </summary>
        /// <returns>Returns ReportingBookRolePermissionHistories collection.</returns>
        protected internal virtual ReportingBookRolePermissionHistories CreateReportingBookRolePermissionHistories()
        {
            // This history collection is created without a parent.
            return new ReportingBookRolePermissionHistories();
        }
        
        /// <summary>
        /// Creates a new ReportingBookRoleSetting instance.
        /// </summary>
        /// <param name="Parent">A ReportingBookRoleSetting collection object.</param>
        /// <returns>Returns ReportingBookRoleSetting object.</returns>
        protected internal virtual ReportingBookRoleSetting CreateReportingBookRoleSetting(DataCollectionBase<ReportingBookRoleSetting> Parent,
                                                               Boolean ReadOnly)
        {
            // Book role setting items follow the item pattern.
            return new ReportingBookRoleSetting(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingBookRoleSettings instance.
        /// </summary>
        /// <param name="Parent">The parent object.</param>
        /// <returns>Returns ReportingBookRoleSettings collection.</returns>
        protected internal virtual ReportingBookRoleSettings CreateReportingBookRoleSettings(DataObjectBase Parent,
                                                        Boolean ReadOnly)
        {
            // This collection of book role settings is created under the owning object.
            return new ReportingBookRoleSettings(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingBookRoleSettingHistory instance.
        /// </summary>
        /// <param name="Parent">A ReportingBookRoleSettingHistory collection object.</param>
        /// <returns>Returns ReportingBookRoleSettingHistory object.</returns>
        protected internal virtual ReportingBookRoleSettingHistory CreateReportingBookRoleSettingHistory(DataObjectBase Parent)
        {
            // This history entry takes only its parent.
            return new ReportingBookRoleSettingHistory(Parent);
        }
        
        /// <summary>
        /// Creates a new ReportingBookRoleSettingHistories instance.
        /// </summary>
        /// <returns>Returns ReportingBookRoleSettingHistories collection.</returns>
        protected internal virtual ReportingBookRoleSettingHistories CreateReportingBookRoleSettingHistories()
        {
            // This history collection is created without a parent.
            return new ReportingBookRoleSettingHistories();
        }
        
        /// <summary>
        /// Creates a new ReportingBookUserPermission instance.
        /// </summary>
        /// <param name="Parent">A ReportingBookUserPermission collection object.</param>
        /// <returns>Returns ReportingBookUserPermission object.</returns>
        protected internal virtual ReportingBookUserPermission CreateReportingBookUserPermission(DataCollectionBase<ReportingBookUserPermission> Parent,
                                                               Boolean ReadOnly)
        {
            // Book user permission items follow the item pattern.
            return new ReportingBookUserPermission(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingBookUserPermissions instance.
        /// </summary>
        /// <param name="Parent">The parent object.</param>
        /// <returns>Returns ReportingBookUserPermissions collection.</returns>
        protected internal virtual ReportingBookUserPermissions CreateReportingBookUserPermissions(DataObjectBase Parent,
                                                        Boolean ReadOnly)
        {
            // This collection of book user permissions is created under the owning object.
            return new ReportingBookUserPermissions(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingBookUserPermissionHistory instance.
        /// </summary>
        /// <param name="Parent">A ReportingBookUserPermissionHistory collection object.</param>
        /// <returns>Returns ReportingBookUserPermissionHistory object.</returns>
        protected internal virtual ReportingBookUserPermissionHistory CreateReportingBookUserPermissionHistory(DataObjectBase Parent)
        {
            // This history entry takes only its parent.
            return new ReportingBookUserPermissionHistory(Parent);
        }
        
        /// <summary>
        /// Creates a new ReportingBookUserPermissionHistories instance.
        /// </summary>
        /// <returns>Returns ReportingBookUserPermissionHistories collection.</returns>
        protected internal virtual ReportingBookUserPermissionHistories CreateReportingBookUserPermissionHistories()
        {
            // This history collection is created without a parent.
            return new ReportingBookUserPermissionHistories();
        }
        
        /// <summary>
        /// Creates a new ReportingBookUserSetting instance.
        /// </summary>
        /// <param name="Parent">A ReportingBookUserSetting collection object.</param>
        /// <returns>Returns ReportingBookUserSetting object.</returns>
        protected internal virtual ReportingBookUserSetting CreateReportingBookUserSetting(DataCollectionBase<ReportingBookUserSetting> Parent,
                                                               Boolean ReadOnly)
        {
            // Book user setting items follow the item pattern.
            return new ReportingBookUserSetting(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingBookUserSettings instance.
        /// </summary>
        /// <param name="Parent">The parent object.</param>
        /// <returns>Returns ReportingBookUserSettings collection.</returns>
        protected internal virtual ReportingBookUserSettings CreateReportingBookUserSettings(DataObjectBase Parent,
                                                        Boolean ReadOnly)
        {
            // This collection of book user settings is created under the owning object.
            return new ReportingBookUserSettings(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingBookUserSettingHistory instance.
        /// </summary>
        /// <param name="Parent">A ReportingBookUserSettingHistory collection object.</param>
        /// <returns>Returns ReportingBookUserSettingHistory object.</returns>
        protected internal virtual ReportingBookUserSettingHistory CreateReportingBookUserSettingHistory(DataObjectBase Parent)
        {
            // This history entry takes only its parent.
            return new ReportingBookUserSettingHistory(Parent);
        }
        
        /// <summary>
        /// Creates a new ReportingBookUserSettingHistories instance.
        /// </summary>
        /// <returns>Returns ReportingBookUserSettingHistories collection.</returns>
        protected internal virtual ReportingBookUserSettingHistories CreateReportingBookUserSettingHistories()
        {
            // This history collection is created without a parent.
            return new ReportingBookUserSettingHistories();
        }
        
        /// <summary>
        /// Creates a new ReportingFolder instance.
        /// </summary>
        /// <param name="Parent">A ReportingFolder collection object.</param>
        /// <returns>Returns ReportingFolder object.</returns>
        protected internal virtual ReportingFolder CreateReportingFolder(DataCollectionBase<ReportingFolder> Parent, System.Guid idIDReportingFolderType,
                                                               Boolean ReadOnly)
        {
            // The folder type id is offered to overrides so they can return a folder subtype per
            // type. This base step returns a plain ReportingFolder for any id.
            return new ReportingFolder(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingFolders instance.
        /// </summary>
        /// <param name="Parent">The parent object.</param>
        /// <returns>Returns ReportingFolders collection.</returns>
        protected internal virtual ReportingFolders CreateReportingFolders(DataObjectBase Parent,
                                                        Boolean ReadOnly)
        {
            // This folder collection is created under the owning data object.
            return new ReportingFolders(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingFolderHistory instance.
        /// </summary>
        /// <param name="Parent">A ReportingFolderHistory collection object.</param>
        /// <returns>Returns ReportingFolderHistory object.</returns>
        protected internal virtual ReportingFolderHistory CreateReportingFolderHistory(DataObjectBase Parent)
        {
            // This folder history entry takes only its parent.
            return new ReportingFolderHistory(Parent);
        }
        
        /// <summary>
        /// Creates a new ReportingFolderHistories instance.
        /// </summary>
        /// <returns>Returns ReportingFolderHistories collection.</returns>
        protected internal virtual ReportingFolderHistories CreateReportingFolderHistories()
        {
            // This folder history collection is created without a parent.
            return new ReportingFolderHistories();
        }
        
        /// <summary>
        /// Creates a new ReportingFolderPrint instance.
        /// </summary>
        /// <param name="Parent">A ReportingFolderPrint collection object.</param>
        /// <returns>Returns ReportingFolderPrint object.</returns>
        protected internal virtual ReportingFolderPrint CreateReportingFolderPrint(DataCollectionBase<ReportingFolderPrint> Parent,
                                                               Boolean ReadOnly)
        {
            // Folder print items follow the item pattern.
            return new ReportingFolderPrint(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingFolderPrints instance.
        /// </summary>
        /// <param name="Parent">The parent object.</param>
        /// <returns>Returns ReportingFolderPrints collection.</returns>
        protected internal virtual ReportingFolderPrints CreateReportingFolderPrints(DataObjectBase Parent,
                                                        Boolean ReadOnly)
        {
            // This print collection is created under the owning folder object.
            return new ReportingFolderPrints(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingFolderPrintHistory instance.
        /// </summary>
        /// <param name="Parent">A ReportingFolderPrintHistory collection object.</param>
        /// <returns>Returns ReportingFolderPrintHistory object.</returns>
        protected internal virtual ReportingFolderPrintHistory CreateReportingFolderPrintHistory(DataObjectBase Parent)
        {
            // This history entry takes only its parent.
            return new ReportingFolderPrintHistory(Parent);
        }
        
        /// <summary>
        /// Creates a new ReportingFolderPrintHistories instance.
        /// </summary>
        /// <returns>Returns ReportingFolderPrintHistories collection.</returns>
        protected internal virtual ReportingFolderPrintHistories CreateReportingFolderPrintHistories()
        {
            // This history collection is created without a parent.
            return new ReportingFolderPrintHistories();
        }
        
        /// <summary>
        /// Creates a new ReportingFolderRolePermission instance.
        /// </summary>
        /// <param name="Parent">A ReportingFolderRolePermission collection object.</param>
        /// <returns>Returns ReportingFolderRolePermission object.</returns>
        protected internal virtual ReportingFolderRolePermission CreateReportingFolderRolePermission(DataCollectionBase<ReportingFolderRolePermission> Parent,
                                                               Boolean ReadOnly)
        {
            // Folder role permission items follow the item pattern.
            return new ReportingFolderRolePermission(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingFolderRolePermissions instance.
        /// </summary>
        /// <param name="Parent">The parent object.</param>
        /// <returns>Returns ReportingFolderRolePermissions collection.</returns>
        protected internal virtual ReportingFolderRolePermissions CreateReportingFolderRolePermissions(DataObjectBase Parent,
                                                        Boolean ReadOnly)
        {
            // This collection is created under the owning object with ReadOnly.
            return new ReportingFolderRolePermissions(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingFolderRolePermissionHistory instance.
        /// </summary>
        /// <param name="Parent">A ReportingFolderRolePermissionHistory collection object.</param>
        /// <returns>Returns ReportingFolderRolePermissionHistory object.</returns>
        protected internal virtual ReportingFolderRolePermissionHistory CreateReportingFolderRolePermissionHistory(DataObjectBase Parent)
        {
            // This history entry takes only its parent.
            return new ReportingFolderRolePermissionHistory(Parent);
        }
        
        /// <summary>
        /// Creates a new ReportingFolderRolePermissionHistories instance.
        /// </summary>
        /// <returns>Returns ReportingFolderRolePermissionHistories collection.</returns>
        protected internal virtual ReportingFolderRolePermissionHistories CreateReportingFolderRolePermissionHistories()
        {
            // This history collection is created without a parent.
            return new ReportingFolderRolePermissionHistories();
        }
        
        /// <summary>
        /// Creates a new ReportingFolderRoleSetting instance.
        /// </summary>
        /// <param name="Parent">A ReportingFolderRoleSetting collection object.</param>
        /// <returns>Returns ReportingFolderRoleSetting object.</returns>
        protected internal virtual ReportingFolderRoleSetting CreateReportingFolderRoleSetting(DataCollectionBase<ReportingFolderRoleSetting> Parent,
                                                               Boolean ReadOnly)
        {
            // Folder role setting items follow the item pattern.
            return new ReportingFolderRoleSetting(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingFolderRoleSettings instance.
        /// </summary>
        /// <param name="Parent">The parent object.</param>
        /// <returns>Returns ReportingFolderRoleSettings collection.</returns>
        protected internal virtual ReportingFolderRoleSettings CreateReportingFolderRoleSettings(DataObjectBase Parent,
                                                        Boolean ReadOnly)
        {
            // This collection is created under the owning object with ReadOnly.
            return new ReportingFolderRoleSettings(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingFolderRoleSettingHistory instance.
        /// </summary>
        /// <param name="Parent">A ReportingFolderRoleSettingHistory collection object.</param>
        /// <returns>Returns ReportingFolderRoleSettingHistory object.</returns>
        protected internal virtual ReportingFolderRoleSettingHistory CreateReportingFolderRoleSettingHistory(DataObjectBase Parent)
        {
            // This history entry takes only its parent.
            return new ReportingFolderRoleSettingHistory(Parent);
        }
        
        /// <summary>
        /// Creates a new ReportingFolderRoleSettingHistories instance.
        /// </summary>
        /// <returns>Returns ReportingFolderRoleSettingHistories collection.</returns>
        protected internal virtual ReportingFolderRoleSettingHistories CreateReportingFolderRoleSettingHistories()
        {
            // This history collection is created without a parent.
            return new ReportingFolderRoleSettingHistories();
        }
        
        /// <summary>
        /// Creates a new ReportingFolderType instance.
        /// </summary>
        /// <param name="Parent">A ReportingFolderType collection object.</param>
        /// <returns>Returns ReportingFolderType object.</returns>
        protected internal virtual ReportingFolderType CreateReportingFolderType(DataCollectionBase<ReportingFolderType> Parent,
                                                               Boolean ReadOnly)
        {
            // Folder types have item and collection steps but no history steps in this factory.
            return new ReportingFolderType(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingFolderTypes instance.
        /// </summary>
        /// <param name="Parent">The parent object.</param>
        /// <returns>Returns ReportingFolderTypes collection.</returns>
        protected internal virtual ReportingFolderTypes CreateReportingFolderTypes(DataObjectBase Parent,
                                                        Boolean ReadOnly)
        {
            // This collection of folder types is created under its owner.
            return new ReportingFolderTypes(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingFolderUserPermission instance.
        /// </summary>
        /// <param name="Parent">A ReportingFolderUserPermission collection object.</param>
        /// <returns>Returns ReportingFolderUserPermission object.</returns>
        protected internal virtual ReportingFolderUserPermission CreateReportingFolderUserPermission(DataCollectionBase<ReportingFolderUserPermission> Parent,
                                                               Boolean ReadOnly)
        {
            // Folder user permission items follow the item pattern.
            return new ReportingFolderUserPermission(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingFolderUserPermissions instance.
        /// </summary>
        /// <param name="Parent">The parent object.</param>
        /// <returns>Returns ReportingFolderUserPermissions collection.</returns>
        protected internal virtual ReportingFolderUserPermissions CreateReportingFolderUserPermissions(DataObjectBase Parent,
                                                        Boolean ReadOnly)
        {
            // This collection is created under the owning object with ReadOnly.
            return new ReportingFolderUserPermissions(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingFolderUserPermissionHistory instance.
        /// </summary>
        /// <param name="Parent">A ReportingFolderUserPermissionHistory collection object.</param>
        /// <returns>Returns ReportingFolderUserPermissionHistory object.</returns>
        protected internal virtual ReportingFolderUserPermissionHistory CreateReportingFolderUserPermissionHistory(DataObjectBase Parent)
        {
            // This history entry takes only its parent.
            return new ReportingFolderUserPermissionHistory(Parent);
        }
        
        /// <summary>
        /// Creates a new ReportingFolderUserPermissionHistories instance.
        /// </summary>
        /// <returns>Returns ReportingFolderUserPermissionHistories collection.</returns>
        protected internal virtual ReportingFolderUserPermissionHistories CreateReportingFolderUserPermissionHistories()
        {
            // This history collection is created without a parent.
            return new ReportingFolderUserPermissionHistories();
        }
        
        /// <summary>
        /// Creates a new ReportingFolderUserSetting instance.
        /// </summary>
        /// <param name="Parent">A ReportingFolderUserSetting collection object.</param>
        /// <returns>Returns ReportingFolderUserSetting object.</returns>
        protected internal virtual ReportingFolderUserSetting CreateReportingFolderUserSetting(DataCollectionBase<ReportingFolderUserSetting> Parent,
                                                               Boolean ReadOnly)
        {
            // Folder user setting items follow the item pattern.
            return new ReportingFolderUserSetting(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingFolderUserSettings instance.
        /// </summary>
        /// <param name="Parent">The parent object.</param>
        /// <returns>Returns ReportingFolderUserSettings collection.</returns>
        protected internal virtual ReportingFolderUserSettings CreateReportingFolderUserSettings(DataObjectBase Parent,
                                                        Boolean ReadOnly)
        {
            // This collection is created under the owning object with ReadOnly.
            return new ReportingFolderUserSettings(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingFolderUserSettingHistory instance.
        /// </summary>
        /// <param name="Parent">A ReportingFolderUserSettingHistory collection object.</param>
        /// <returns>Returns ReportingFolderUserSettingHistory object.</returns>
        protected internal virtual ReportingFolderUserSettingHistory CreateReportingFolderUserSettingHistory(DataObjectBase Parent)
        {
            // This history entry takes only its parent.
            return new ReportingFolderUserSettingHistory(Parent);
        }
        
        /// <summary>
        /// Creates a new ReportingFolderUserSettingHistories instance.
        /// </summary>
        /// <returns>Returns ReportingFolderUserSettingHistories collection.</returns>
        protected internal virtual ReportingFolderUserSettingHistories CreateReportingFolderUserSettingHistories()
        {
            // This history collection is created without a parent.
            return new ReportingFolderUserSettingHistories();
        }
        
        /// <summary>
        /// Creates a new ReportingJoinedUser instance.
        /// </summary>
        /// <param name="Parent">A ReportingJoinedUser collection object.</param>
        /// <returns>Returns ReportingJoinedUser object.</returns>
        protected internal virtual ReportingJoinedUser CreateReportingJoinedUser(DataCollectionBase<ReportingJoinedUser> Parent,
                                                               Boolean ReadOnly)
        {
            // Joined user items follow the item pattern.
            return new ReportingJoinedUser(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingJoinedUsers instance.
        /// </summary>
        /// <param name="Parent">The parent object.</param>
        /// <returns>Returns ReportingJoinedUsers collection.</returns>
        protected internal virtual ReportingJoinedUsers CreateReportingJoinedUsers(DataObjectBase Parent,
                                                        Boolean ReadOnly)
        {
            // This collection is created under the owning object with ReadOnly.
            return new ReportingJoinedUsers(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingJoinedUserHistory instance.
        /// </summary>
        /// <param name="Parent">A ReportingJoinedUserHistory collection object.</param>
        /// <returns>Returns ReportingJoinedUserHistory object.</returns>
        protected internal virtual ReportingJoinedUserHistory CreateReportingJoinedUserHistory(DataObjectBase Parent)
        {
            // This history entry takes only its parent.
            return new ReportingJoinedUserHistory(Parent);
        }
        
        /// <summary>
        /// Creates a new ReportingJoinedUserHistories instance.
        /// </summary>
        /// <returns>Returns ReportingJoinedUserHistories collection.</returns>
        protected internal virtual ReportingJoinedUserHistories CreateReportingJoinedUserHistories()
        {
            // This history collection is created without a parent.
            return new ReportingJoinedUserHistories();
        }
        
        /// <summary>
        /// Creates a new ReportingPOV instance.
        /// </summary>
        /// <param name="Parent">A ReportingPOV collection object.</param>
        /// <returns>Returns ReportingPOV object.</returns>
        protected internal virtual ReportingPOV CreateReportingPOV(DataCollectionBase<ReportingPOV> Parent,
                                                               Boolean ReadOnly)
        {
            // POV items follow the item pattern. The area background, layout, media and setting
            // kinds below each have their own steps.
            return new ReportingPOV(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingPOVs instance.
        /// </summary>
        /// <param name="Parent">The parent object.</param>
        /// <returns>Returns ReportingPOVs collection.</returns>
        protected internal virtual ReportingPOVs CreateReportingPOVs(DataObjectBase Parent,
                                                        Boolean ReadOnly)
        {
            // This collection is created under the owning object with ReadOnly.
            return new ReportingPOVs(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingPOVHistory instance.
        /// </summary>
        /// <param name="Parent">A ReportingPOVHistory collection object.</param>
        /// <returns>Returns ReportingPOVHistory object.</returns>
        protected internal virtual ReportingPOVHistory CreateReportingPOVHistory(DataObjectBase Parent)
        {
            // This history entry takes only its parent.
            return new ReportingPOVHistory(Parent);
        }
        
        /// <summary>
        /// Creates a new ReportingPOVHistories instance.
        /// </summary>
        /// <returns>Returns ReportingPOVHistories collection.</returns>
        protected internal virtual ReportingPOVHistories CreateReportingPOVHistories()
        {
            // This history collection is created without a parent.
            return new ReportingPOVHistories();
        }
        
        /// <summary>
        /// Creates a new ReportingPOVAreaBackground instance.
        /// </summary>
        /// <param name="Parent">A ReportingPOVAreaBackground collection object.</param>
        /// <returns>Returns ReportingPOVAreaBackground object.</returns>
        protected internal virtual ReportingPOVAreaBackground CreateReportingPOVAreaBackground(DataCollectionBase<ReportingPOVAreaBackground> Parent,
                                                               Boolean ReadOnly)
        {
            // Area background items follow the item pattern.
            return new ReportingPOVAreaBackground(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingPOVAreaBackgrounds instance.
        /// </summary>
        /// <param name="Parent">The parent object.</param>
        /// <returns>Returns ReportingPOVAreaBackgrounds collection.</returns>
        protected internal virtual ReportingPOVAreaBackgrounds CreateReportingPOVAreaBackgrounds(DataObjectBase Parent,
                                                        Boolean ReadOnly)
        {
            // This collection is created under the owning object with ReadOnly.
            return new ReportingPOVAreaBackgrounds(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingPOVAreaBackgroundHistory instance.
        /// </summary>
        /// <param name="Parent">A ReportingPOVAreaBackgroundHistory collection object.</param>
        /// <returns>Returns ReportingPOVAreaBackgroundHistory object.</returns>
        protected internal virtual ReportingPOVAreaBackgroundHistory CreateReportingPOVAreaBackgroundHistory(DataObjectBase Parent)
        {
            // This history entry takes only its parent.
            return new ReportingPOVAreaBackgroundHistory(Parent);
        }
        
        /// <summary>
        /// Creates a new ReportingPOVAreaBackgroundHistories instance.
        /// </summary>
        /// <returns>Returns ReportingPOVAreaBackgroundHistories collection.</returns>
        protected internal virtual ReportingPOVAreaBackgroundHistories CreateReportingPOVAreaBackgroundHistories()
        {
            // This history collection is created without a parent.
            return new ReportingPOVAreaBackgroundHistories();
        }
        
        /// <summary>
        /// Creates a new ReportingPOVLayout instance.
        /// </summary>
        /// <param name="Parent">A ReportingPOVLayout collection object.</param>
        /// <returns>Returns ReportingPOVLayout object.</returns>
        protected internal virtual ReportingPOVLayout CreateReportingPOVLayout(DataCollectionBase<ReportingPOVLayout> Parent,
                                                               Boolean ReadOnly)
        {
            // Layout items follow the item pattern.
            return new ReportingPOVLayout(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingPOVLayouts instance.
        /// </summary>
        /// <param name="Parent">The parent object.</param>
        /// <returns>Returns ReportingPOVLayouts collection.</returns>
        protected internal virtual ReportingPOVLayouts CreateReportingPOVLayouts(DataObjectBase Parent,
                                                        Boolean ReadOnly)
        {
            // This collection is created under the owning object with ReadOnly.
            return new ReportingPOVLayouts(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingPOVLayoutHistory instance.
        /// </summary>
        /// <param name="Parent">A ReportingPOVLayoutHistory collection object.</param>
        /// <returns>Returns ReportingPOVLayoutHistory object.</returns>
        protected internal virtual ReportingPOVLayoutHistory CreateReportingPOVLayoutHistory(DataObjectBase Parent)
        {
            // This history entry takes only its parent.
            return new ReportingPOVLayoutHistory(Parent);
        }
        
        /// <summary>
        /// Creates a new ReportingPOVLayoutHistories instance.
        /// </summary>
        /// <returns>Returns ReportingPOVLayoutHistories collection.</returns>
        protected internal virtual ReportingPOVLayoutHistories CreateReportingPOVLayoutHistories()
        {
            // This history collection is created without a parent.
            return new ReportingPOVLayoutHistories();
        }
        
        /// <summary>
        /// Creates a new ReportingPOVLayoutMedia instance.
        /// </summary>
        /// <param name="Parent">A ReportingPOVLayoutMedia collection object.</param>
        /// <returns>Returns ReportingPOVLayoutMedia object.</returns>
        protected internal virtual ReportingPOVLayoutMedia CreateReportingPOVLayoutMedia(DataCollectionBase<ReportingPOVLayoutMedia> Parent,
                                                               Boolean ReadOnly)
        {
            // Layout media items follow the item pattern. The collection name adds "s" to "Media"
            // as it stands.
            return new ReportingPOVLayoutMedia(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingPOVLayoutMedias instance.
        /// </summary>
        /// <param name="Parent">The parent object.</param>
        /// <returns>Returns ReportingPOVLayoutMedias collection.</returns>
        protected internal virtual ReportingPOVLayoutMedias CreateReportingPOVLayoutMedias(DataObjectBase Parent,
                                                        Boolean ReadOnly)
        {
            // This collection is created under the owning object with ReadOnly.
            return new ReportingPOVLayoutMedias(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingPOVLayoutMediaHistory instance.
        /// </summary>
        /// <param name="Parent">A ReportingPOVLayoutMediaHistory collection object.</param>
        /// <returns>Returns ReportingPOVLayoutMediaHistory object.</returns>
        protected internal virtual ReportingPOVLayoutMediaHistory CreateReportingPOVLayoutMediaHistory(DataObjectBase Parent)
        {
            // This history entry takes only its parent.
            return new ReportingPOVLayoutMediaHistory(Parent);
        }
        
        /// <summary>
        /// Creates a new ReportingPOVLayoutMediaHistories instance.
        /// </summary>
        /// <returns>Returns ReportingPOVLayoutMediaHistories collection.</returns>
        protected internal virtual ReportingPOVLayoutMediaHistories CreateReportingPOVLayoutMediaHistories()
        {
            // This history collection is created without a parent.
            return new ReportingPOVLayoutMediaHistories();
        }
        
        /// <summary>
        /// Creates a new ReportingPOVSetting instance.
        /// </summary>
        /// <param name="Parent">A ReportingPOVSetting collection object.</param>
        /// <returns>Returns ReportingPOVSetting object.</returns>
        protected internal virtual ReportingPOVSetting CreateReportingPOVSetting(DataCollectionBase<ReportingPOVSetting> Parent,
                                                               Boolean ReadOnly)
        {
            // POV setting items follow the item pattern.
            return new ReportingPOVSetting(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingPOVSettings instance.
        /// </summary>
        /// <param name="Parent">The parent object.</param>
        /// <returns>Returns ReportingPOVSettings collection.</returns>
        protected internal virtual ReportingPOVSettings CreateReportingPOVSettings(DataObjectBase Parent,
                                                        Boolean ReadOnly)
        {
            // This collection is created under the owning object with ReadOnly.
            return new ReportingPOVSettings(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingPOVSettingHistory instance.
        /// </summary>
        /// <param name="Parent">A ReportingPOVSettingHistory collection object.</param>
        /// <returns>Returns ReportingPOVSettingHistory object.</returns>
        protected internal virtual ReportingPOVSettingHistory CreateReportingPOVSettingHistory(DataObjectBase Parent)
        {
            // This history entry takes only its parent.
            return new ReportingPOVSettingHistory(Parent);
        }
        
        /// <summary>
        /// Creates a new ReportingPOVSettingHistories instance.
        /// </summary>
        /// <returns>Returns ReportingPOVSettingHistories collection.</returns>
        protected internal virtual ReportingPOVSettingHistories CreateReportingPOVSettingHistories()
        {
            // This history collection is created without a parent.
            return new ReportingPOVSettingHistories();
        }
        
        /// <summary>
        /// Creates a new ReportingReport instance.
        /// </summary>
        /// <param name="Parent">A ReportingReport collection object.</param>
        /// <returns>Returns ReportingReport object.</returns>
        protected internal virtual ReportingReport CreateReportingReport(DataCollectionBase<ReportingReport> Parent, System.Guid idIDReportingReportType,
                                                               Boolean ReadOnly)
        {
            // The report type id is available to overrides for choosing a report subtype. This
            // base step builds a plain ReportingReport regardless of the id.
            return new ReportingReport(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingReports instance.
        /// </summary>
        /// <param name="Parent">The parent object.</param>
        /// <returns>Returns ReportingReports collection.</returns>
        protected internal virtual ReportingReports CreateReportingReports(DataObjectBase Parent,
                                                        Boolean ReadOnly)
        {
            // This report collection is created under the owning object with ReadOnly.
            return new ReportingReports(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingReportHistory instance.
        /// </summary>
        /// <param name="Parent">A ReportingReportHistory collection object.</param>
        /// <returns>Returns ReportingReportHistory object.</returns>
        protected internal virtual ReportingReportHistory CreateReportingReportHistory(DataObjectBase Parent)
        {
            // This history entry takes only its parent.
            return new ReportingReportHistory(Parent);
        }
        
        /// <summary>
        /// Creates a new ReportingReportHistories instance.
        /// </summary>
        /// <returns>Returns ReportingReportHistories collection.</returns>
        protected internal virtual ReportingReportHistories CreateReportingReportHistories()
        {
            // This history collection is created without a parent.
            return new ReportingReportHistories();
        }
        
        /// <summary>
        /// Creates a new ReportingReportPrint instance.
        /// </summary>
        /// <param name="Parent">A ReportingReportPrint collection object.</param>
        /// <returns>Returns ReportingReportPrint object.</returns>
        protected internal virtual ReportingReportPrint CreateReportingReportPrint(DataCollectionBase<ReportingReportPrint> Parent,
                                                               Boolean ReadOnly)
        {
            // Report print items follow the item pattern.
            return new ReportingReportPrint(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingReportPrints instance.
        /// </summary>
        /// <param name="Parent">The parent object.</param>
        /// <returns>Returns ReportingReportPrints collection.</returns>
        protected internal virtual ReportingReportPrints CreateReportingReportPrints(DataObjectBase Parent,
                                                        Boolean ReadOnly)
        {
            // This collection is created under the owning object with ReadOnly.
            return new ReportingReportPrints(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingReportPrintHistory instance.
        /// </summary>
        /// <param name="Parent">A ReportingReportPrintHistory collection object.</param>
        /// <returns>Returns ReportingReportPrintHistory object.</returns>
        protected internal virtual ReportingReportPrintHistory CreateReportingReportPrintHistory(DataObjectBase Parent)
        {
            // This history entry takes only its parent.
            return new ReportingReportPrintHistory(Parent);
        }
        
        /// <summary>
        /// Creates a new ReportingReportPrintHistories instance.
        /// </summary>
        /// <returns>Returns ReportingReportPrintHistories collection.</returns>
        protected internal virtual ReportingReportPrintHistories CreateReportingReportPrintHistories()
        {
            // This history collection is created without a parent.
            return new ReportingReportPrintHistories();
        }
        
        /// <summary>
        /// Creates a new ReportingReportRolePermission instance.
        /// </summary>
        /// <param name="Parent">A ReportingReportRolePermission collection object.</param>
        /// <returns>Returns ReportingReportRolePermission object.</returns>
        protected internal virtual ReportingReportRolePermission CreateReportingReportRolePermission(DataCollectionBase<ReportingReportRolePermission> Parent,
                                                               Boolean ReadOnly)
        {
            // Report role permission items follow the item pattern.
            return new ReportingReportRolePermission(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingReportRolePermissions instance.
        /// </summary>
        /// <param name="Parent">The parent object.</param>
        /// <returns>Returns ReportingReportRolePermissions collection.</returns>
        protected internal virtual ReportingReportRolePermissions CreateReportingReportRolePermissions(DataObjectBase Parent,
                                                        Boolean ReadOnly)
        {
            // This collection is created under the owning object with ReadOnly.
            return new ReportingReportRolePermissions(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingReportRolePermissionHistory instance.
        /// </summary>
        /// <param name="Parent">A ReportingReportRolePermissionHistory collection object.</param>
        /// <returns>Returns ReportingReportRolePermissionHistory object.</returns>
        protected internal virtual ReportingReportRolePermissionHistory CreateReportingReportRolePermissionHistory(DataObjectBase Parent)
        {
            // This history entry takes only its parent.
            return new ReportingReportRolePermissionHistory(Parent);
        }
        
        /// <summary>
        /// Creates a new ReportingReportRolePermissionHistories instance.
        /// </summary>
        /// <returns>Returns ReportingReportRolePermissionHistories collection.</returns>
        protected internal virtual ReportingReportRolePermissionHistories CreateReportingReportRolePermissionHistories()
        {
            // This history collection is created without a parent.
            return new ReportingReportRolePermissionHistories();
        }
        
        /// <summary>
        /// Creates a new ReportingReportRoleSetting instance.
        /// </summary>
        /// <param name="Parent">A ReportingReportRoleSetting collection object.</param>
        /// <returns>Returns ReportingReportRoleSetting object.</returns>
        protected internal virtual ReportingReportRoleSetting CreateReportingReportRoleSetting(DataCollectionBase<ReportingReportRoleSetting> Parent,
                                                               Boolean ReadOnly)
        {
            // Report role setting items follow the item pattern.
            return new ReportingReportRoleSetting(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingReportRoleSettings instance.
        /// </summary>
        /// <param name="Parent">The parent object.</param>
        /// <returns>Returns ReportingReportRoleSettings collection.</returns>
        protected internal virtual ReportingReportRoleSettings CreateReportingReportRoleSettings(DataObjectBase Parent,
                                                        Boolean ReadOnly)
        {
            // This collection is created under the owning object with ReadOnly.
            return new ReportingReportRoleSettings(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingReportRoleSettingHistory instance.
        /// </summary>
        /// <param name="Parent">A ReportingReportRoleSettingHistory collection object.</param>
        /// <returns>Returns ReportingReportRoleSettingHistory object.</returns>
        protected internal virtual ReportingReportRoleSettingHistory CreateReportingReportRoleSettingHistory(DataObjectBase Parent)
        {
            // This history entry takes only its parent.
            return new ReportingReportRoleSettingHistory(Parent);
        }
        
        /// <summary>
        /// Creates a new ReportingReportRoleSettingHistories instance.
        /// </summary>
        /// <returns>Returns ReportingReportRoleSettingHistories collection.</returns>
        protected internal virtual ReportingReportRoleSettingHistories CreateReportingReportRoleSettingHistories()
        {
            // This history collection is created without a parent.
            return new ReportingReportRoleSettingHistories();
        }
        
        /// <summary>
        /// Creates a new ReportingReportScript instance.
        /// </summary>
        /// <param name="Parent">A ReportingReportScript collection object.</param>
        /// <returns>Returns ReportingReportScript object.</returns>
        protected internal virtual ReportingReportScript CreateReportingReportScript(DataCollectionBase<ReportingReportScript> Parent,
                                                               Boolean ReadOnly)
        {
            // Report script items follow the item pattern.
            return new ReportingReportScript(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingReportScripts instance.
        /// </summary>
        /// <param name="Parent">The parent object.</param>
        /// <returns>Returns ReportingReportScripts collection.</returns>
        protected internal virtual ReportingReportScripts CreateReportingReportScripts(DataObjectBase Parent,
                                                        Boolean ReadOnly)
        {
            // This collection is created under the owning object with ReadOnly.
            return new ReportingReportScripts(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingReportScriptHistory instance.
        /// </summary>
        /// <param name="Parent">A ReportingReportScriptHistory collection object.</param>
        /// <returns>Returns ReportingReportScriptHistory object.</returns>
        protected internal virtual ReportingReportScriptHistory CreateReportingReportScriptHistory(DataObjectBase Parent)
        {
            // This history entry takes only its parent.
            return new ReportingReportScriptHistory(Parent);
        }
        
        /// <summary>
        /// Creates a new ReportingReportScriptHistories instance.
        /// </summary>
        /// <returns>Returns ReportingReportScriptHistories collection.</returns>
        protected internal virtual ReportingReportScriptHistories CreateReportingReportScriptHistories()
        {
            // This history collection is created without a parent.
            return new ReportingReportScriptHistories();
        }
        
        /// <summary>
        /// Creates a new ReportingReportType instance.
        /// </summary>
        /// <param name="Parent">A ReportingReportType collection object.</param>
        /// <returns>Returns ReportingReportType object.</returns>
        protected internal virtual ReportingReportType CreateReportingReportType(DataCollectionBase<ReportingReportType> Parent,
                                                               Boolean ReadOnly)
        {
            // Report types, like folder types, have no history steps here.
            return new ReportingReportType(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingReportTypes instance.
        /// </summary>
        /// <param name="Parent">The parent object.</param>
        /// <returns>Returns ReportingReportTypes collection.</returns>
        protected internal virtual ReportingReportTypes CreateReportingReportTypes(DataObjectBase Parent,
                                                        Boolean ReadOnly)
        {
            // This collection of report types is created under its owner.
            return new ReportingReportTypes(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingReportUserPermission instance.
        /// </summary>
        /// <param name="Parent">A ReportingReportUserPermission collection object.</param>
        /// <returns>Returns ReportingReportUserPermission object.</returns>
        protected internal virtual ReportingReportUserPermission CreateReportingReportUserPermission(DataCollectionBase<ReportingReportUserPermission> Parent,
                                                               Boolean ReadOnly)
        {
            // Report user permission items follow the item pattern.
            return new ReportingReportUserPermission(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingReportUserPermissions instance.
        /// </summary>
        /// <param name="Parent">The parent object.</param>
        /// <returns>Returns ReportingReportUserPermissions collection.</returns>
        protected internal virtual ReportingReportUserPermissions CreateReportingReportUserPermissions(DataObjectBase Parent,
                                                        Boolean ReadOnly)
        {
            // This collection is created under the owning object with ReadOnly.
            return new ReportingReportUserPermissions(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingReportUserPermissionHistory instance.
        /// </summary>
        /// <param name="Parent">A ReportingReportUserPermissionHistory collection object.</param>
        /// <returns>Returns ReportingReportUserPermissionHistory object.</returns>
        protected internal virtual ReportingReportUserPermissionHistory CreateReportingReportUserPermissionHistory(DataObjectBase Parent)
        {
            // This history entry takes only its parent.
            return new ReportingReportUserPermissionHistory(Parent);
        }
        
        /// <summary>
        /// Creates a new ReportingReportUserPermissionHistories instance.
        /// </summary>
        /// <returns>Returns ReportingReportUserPermissionHistories collection.</returns>
        protected internal virtual ReportingReportUserPermissionHistories CreateReportingReportUserPermissionHistories()
        {
            // This history collection is created without a parent.
            return new ReportingReportUserPermissionHistories();
        }
        
        /// <summary>
        /// Creates a new ReportingReportUserSetting instance.
        /// </summary>
        /// <param name="Parent">A ReportingReportUserSetting collection object.</param>
        /// <returns>Returns ReportingReportUserSetting object.</returns>
        protected internal virtual ReportingReportUserSetting CreateReportingReportUserSetting(DataCollectionBase<ReportingReportUserSetting> Parent,
                                                               Boolean ReadOnly)
        {
            // Report user setting items follow the item pattern.
            return new ReportingReportUserSetting(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingReportUserSettings instance.
        /// </summary>
        /// <param name="Parent">The parent object.</param>
        /// <returns>Returns ReportingReportUserSettings collection.</returns>
        protected internal virtual ReportingReportUserSettings CreateReportingReportUserSettings(DataObjectBase Parent,
                                                        Boolean ReadOnly)
        {
            // This collection is created under the owning object with ReadOnly.
            return new ReportingReportUserSettings(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingReportUserSettingHistory instance.
        /// </summary>
        /// <param name="Parent">A ReportingReportUserSettingHistory collection object.</param>
        /// <returns>Returns ReportingReportUserSettingHistory object.</returns>
        protected internal virtual ReportingReportUserSettingHistory CreateReportingReportUserSettingHistory(DataObjectBase Parent)
        {
            // This history entry takes only its parent.
            return new ReportingReportUserSettingHistory(Parent);
        }
        
        /// <summary>
        /// Creates a new ReportingReportUserSettingHistories instance.
        /// </summary>
        /// <returns>Returns ReportingReportUserSettingHistories collection.</returns>
        protected internal virtual ReportingReportUserSettingHistories CreateReportingReportUserSettingHistories()
        {
            // This history collection is created without a parent.
            return new ReportingReportUserSettingHistories();
        }
        
        /// <summary>
        /// Creates a new ReportingReportVariable instance.
        /// </summary>
        /// <param name="Parent">A ReportingReportVariable collection object.</param>
        /// <returns>Returns ReportingReportVariable object.</returns>
        protected internal virtual ReportingReportVariable CreateReportingReportVariable(DataCollectionBase<ReportingReportVariable> Parent,
                                                               Boolean ReadOnly)
        {
            // Report variable items follow the item pattern.
            return new ReportingReportVariable(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingReportVariables instance.
        /// </summary>
        /// <param name="Parent">The parent object.</param>
        /// <returns>Returns ReportingReportVariables collection.</returns>
        protected internal virtual ReportingReportVariables CreateReportingReportVariables(DataObjectBase Parent,
                                                        Boolean ReadOnly)
        {
            // This collection is created under the owning object with ReadOnly.
            return new ReportingReportVariables(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingReportVariableHistory instance.
        /// </summary>
        /// <param name="Parent">A ReportingReportVariableHistory collection object.</param>
        /// <returns>Returns ReportingReportVariableHistory object.</returns>
        protected internal virtual ReportingReportVariableHistory CreateReportingReportVariableHistory(DataObjectBase Parent)
        {
            // This history entry takes only its parent.
            return new ReportingReportVariableHistory(Parent);
        }
        
        /// <summary>
        /// Creates a new ReportingReportVariableHistories instance.
        /// </summary>
        /// <returns>Returns ReportingReportVariableHistories collection.</returns>
        protected internal virtual ReportingReportVariableHistories CreateReportingReportVariableHistories()
        {
            // This history collection is created without a parent.
            return new ReportingReportVariableHistories();
        }
        
        /// <summary>
        /// Creates a new ReportingReportVariableVar instance.
        /// </summary>
        /// <param name="Parent">A ReportingReportVariableVar collection object.</param>
        /// <returns>Returns ReportingReportVariableVar object.</returns>
        protected internal virtual ReportingReportVariableVar CreateReportingReportVariableVar(DataCollectionBase<ReportingReportVariableVar> Parent,
                                                               Boolean ReadOnly)
        {
            // Variable var items follow the item pattern.
            return new ReportingReportVariableVar(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingReportVariableVars instance.
        /// </summary>
        /// <param name="Parent">The parent object.</param>
        /// <returns>Returns ReportingReportVariableVars collection.</returns>
        protected internal virtual ReportingReportVariableVars CreateReportingReportVariableVars(DataObjectBase Parent,
                                                        Boolean ReadOnly)
        {
            // This collection is created under the owning object with ReadOnly.
            return new ReportingReportVariableVars(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingReportVariableVarHistory instance.
        /// </summary>
        /// <param name="Parent">A ReportingReportVariableVarHistory collection object.</param>
        /// <returns>Returns ReportingReportVariableVarHistory object.</returns>
        protected internal virtual ReportingReportVariableVarHistory CreateReportingReportVariableVarHistory(DataObjectBase Parent)
        {
            // This history entry takes only its parent.
            return new ReportingReportVariableVarHistory(Parent);
        }
        
        /// <summary>
        /// Creates a new ReportingReportVariableVarHistories instance.
        /// </summary>
        /// <returns>Returns ReportingReportVariableVarHistories collection.</returns>
        protected internal virtual ReportingReportVariableVarHistories CreateReportingReportVariableVarHistories()
        {
            // This history collection is created without a parent.
            return new ReportingReportVariableVarHistories();
        }
        
        /// <summary>
        /// Creates a new ReportingScript instance.
        /// </summary>
        /// <param name="Parent">A ReportingScript collection object.</param>
        /// <returns>Returns ReportingScript object.</returns>
        protected internal virtual ReportingScript CreateReportingScript(DataCollectionBase<ReportingScript> Parent,
                                                               Boolean ReadOnly)
        {
            // Script items follow the item pattern.
            return new ReportingScript(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingScripts instance.
        /// </summary>
        /// <param name="Parent">The parent object.</param>
        /// <returns>Returns ReportingScripts collection.</returns>
        protected internal virtual ReportingScripts CreateReportingScripts(DataObjectBase Parent,
                                                        Boolean ReadOnly)
        {
            // This collection is created under the owning object with ReadOnly.
            return new ReportingScripts(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingScriptHistory instance.
        /// </summary>
        /// <param name="Parent">A ReportingScriptHistory collection object.</param>
        /// <returns>Returns ReportingScriptHistory object.</returns>
        protected internal virtual ReportingScriptHistory CreateReportingScriptHistory(DataObjectBase Parent)
        {
            // This history entry takes only its parent.
            return new ReportingScriptHistory(Parent);
        }
        
        /// <summary>
        /// Creates a new ReportingScriptHistories instance.
        /// </summary>
        /// <returns>Returns ReportingScriptHistories collection.</returns>
        protected internal virtual ReportingScriptHistories CreateReportingScriptHistories()
        {
            // This history collection is created without a parent.
            return new ReportingScriptHistories();
        }
        
        /// <summary>
        /// Creates a new ReportingScriptEvent instance.
        /// </summary>
        /// <param name="Parent">A ReportingScriptEvent collection object.</param>
        /// <returns>Returns ReportingScriptEvent object.</returns>
        protected internal virtual ReportingScriptEvent CreateReportingScriptEvent(DataCollectionBase<ReportingScriptEvent> Parent,
                                                               Boolean ReadOnly)
        {
            // Script events have item and collection steps but no history steps here.
            return new ReportingScriptEvent(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingScriptEvents instance.
        /// </summary>
        /// <param name="Parent">The parent object.</param>
        /// <returns>Returns ReportingScriptEvents collection.</returns>
        protected internal virtual ReportingScriptEvents CreateReportingScriptEvents(DataObjectBase Parent,
                                                        Boolean ReadOnly)
        {
            // This collection of script events is created under its owner.
            return new ReportingScriptEvents(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingScriptLanguage instance.
        /// </summary>
        /// <param name="Parent">A ReportingScriptLanguage collection object.</param>
        /// <returns>Returns ReportingScriptLanguage object.</returns>
        protected internal virtual ReportingScriptLanguage CreateReportingScriptLanguage(DataCollectionBase<ReportingScriptLanguage> Parent,
                                                               Boolean ReadOnly)
        {
            // Script languages, like events, have no history steps here.
            return new ReportingScriptLanguage(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingScriptLanguages instance.
        /// </summary>
        /// <param name="Parent">The parent object.</param>
        /// <returns>Returns ReportingScriptLanguages collection.</returns>
        protected internal virtual ReportingScriptLanguages CreateReportingScriptLanguages(DataObjectBase Parent,
                                                        Boolean ReadOnly)
        {
            // This collection of script languages is created under its owner.
            return new ReportingScriptLanguages(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingTaskListview instance.
        /// </summary>
        /// <param name="Parent">A ReportingTaskListview collection object.</param>
        /// <returns>Returns ReportingTaskListview object.</returns>
        protected internal virtual ReportingTaskListview CreateReportingTaskListview(DataCollectionBase<ReportingTaskListview> Parent,
                                                               Boolean ReadOnly)
        {
            // Task listview items follow the item pattern.
            return new ReportingTaskListview(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingTaskListviews instance.
        /// </summary>
        /// <param name="Parent">The parent object.</param>
        /// <returns>Returns ReportingTaskListviews collection.</returns>
        protected internal virtual ReportingTaskListviews CreateReportingTaskListviews(DataObjectBase Parent,
                                                        Boolean ReadOnly)
        {
            // This collection is created under the owning object with ReadOnly.
            return new ReportingTaskListviews(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingTaskListviewHistory instance.
        /// </summary>
        /// <param name="Parent">A ReportingTaskListviewHistory collection object.</param>
        /// <returns>Returns ReportingTaskListviewHistory object.</returns>
        protected internal virtual ReportingTaskListviewHistory CreateReportingTaskListviewHistory(DataObjectBase Parent)
        {
            // This history entry takes only its parent.
            return new ReportingTaskListviewHistory(Parent);
        }
        
        /// <summary>
        /// Creates a new ReportingTaskListviewHistories instance.
        /// </summary>
        /// <returns>Returns ReportingTaskListviewHistories collection.</returns>
        protected internal virtual ReportingTaskListviewHistories CreateReportingTaskListviewHistories()
        {
            // This history collection is created without a parent.
            return new ReportingTaskListviewHistories();
        }
        
        /// <summary>
        /// Creates a new ReportingTaskPOV instance.
        /// </summary>
        /// <param name="Parent">A ReportingTaskPOV collection object.</param>
        /// <returns>Returns ReportingTaskPOV object.</returns>
        protected internal virtual ReportingTaskPOV CreateReportingTaskPOV(DataCollectionBase<ReportingTaskPOV> Parent,
                                                               Boolean ReadOnly)
        {
            // Task POV items follow the item pattern.
            return new ReportingTaskPOV(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingTaskPOVs instance.
        /// </summary>
        /// <param name="Parent">The parent object.</param>
        /// <returns>Returns ReportingTaskPOVs collection.</returns>
        protected internal virtual ReportingTaskPOVs CreateReportingTaskPOVs(DataObjectBase Parent,
                                                        Boolean ReadOnly)
        {
            // This collection is created under the owning object with ReadOnly.
            return new ReportingTaskPOVs(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingTaskPOVHistory instance.
        /// </summary>
        /// <param name="Parent">A ReportingTaskPOVHistory collection object.</param>
        /// <returns>Returns ReportingTaskPOVHistory object.</returns>
        protected internal virtual ReportingTaskPOVHistory CreateReportingTaskPOVHistory(DataObjectBase Parent)
        {
            // This history entry takes only its parent.
            return new ReportingTaskPOVHistory(Parent);
        }
        
        /// <summary>
        /// Creates a new ReportingTaskPOVHistories instance.
        /// </summary>
        /// <returns>Returns ReportingTaskPOVHistories collection.</returns>
        protected internal virtual ReportingTaskPOVHistories CreateReportingTaskPOVHistories()
        {
            // This history collection is created without a parent.
            return new ReportingTaskPOVHistories();
        }
        
        /// <summary>
        /// Creates a new ReportingTaskReport instance.
        /// </summary>
        /// <param name="Parent">A ReportingTaskReport collection object.</param>
        /// <returns>Returns ReportingTaskReport object.</returns>
        protected internal virtual ReportingTaskReport CreateReportingTaskReport(DataCollectionBase<ReportingTaskReport> Parent,
                                                               Boolean ReadOnly)
        {
            // Task report items follow the item pattern.
            return new ReportingTaskReport(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingTaskReports instance.
        /// </summary>
        /// <param name="Parent">The parent object.</param>
        /// <returns>Returns ReportingTaskReports collection.</returns>
        protected internal virtual ReportingTaskReports CreateReportingTaskReports(DataObjectBase Parent,
                                                        Boolean ReadOnly)
        {
            // This collection is created under the owning object with ReadOnly.
            return new ReportingTaskReports(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingTaskReportHistory instance.
        /// </summary>
        /// <param name="Parent">A ReportingTaskReportHistory collection object.</param>
        /// <returns>Returns ReportingTaskReportHistory object.</returns>
        protected internal virtual ReportingTaskReportHistory CreateReportingTaskReportHistory(DataObjectBase Parent)
        {
            // This history entry takes only its parent.
            return new ReportingTaskReportHistory(Parent);
        }
        
        /// <summary>
        /// Creates a new ReportingTaskReportHistories instance.
        /// </summary>
        /// <returns>Returns ReportingTaskReportHistories collection.</returns>
        protected internal virtual ReportingTaskReportHistories CreateReportingTaskReportHistories()
        {
            // This history collection is created without a parent.
            return new ReportingTaskReportHistories();
        }
        
        /// <summary>
        /// Creates a new ReportingType instance.
        /// </summary>
        /// <param name="Parent">A ReportingType collection object.</param>
        /// <returns>Returns ReportingType object.</returns>
        protected internal virtual ReportingType CreateReportingType(DataCollectionBase<ReportingType> Parent,
                                                               Boolean ReadOnly)
        {
            // Reporting types have item and collection steps but no history steps here.
            return new ReportingType(Parent, ReadOnly);
        }
        
        /// <summary>
        /// Creates a new ReportingTypes instance.
        /// </summary>
        /// <param name="Parent">The parent object.</param>
        /// <returns>Returns ReportingTypes collection.</returns>
        protected internal virtual ReportingTypes CreateReportingTypes(DataObjectBase Parent,
                                                        Boolean ReadOnly)
        {
            // This collection of reporting types is created under its owner with ReadOnly.
            return new ReportingTypes(Parent, ReadOnly);
        }
        
    }
}
