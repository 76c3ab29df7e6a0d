#pragma warning disable 1591

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Every member is protected internal and virtual. Code in the same assembly can call the
    /// methods, and a subclass can replace any one of them while inheriting the rest unchanged.
    /// </summary>
    public class ClassFactoryReporting
    {
        /// <summary>
        /// Instances can be made only inside this assembly or through a derived class. The body is
        /// empty because the factory holds no state to set up.
        /// </summary>
        protected internal ClassFactoryReporting()
        {
        }

        /// <summary>
        /// The type id reaches overrides, so a derived factory can choose a Reporting subclass from
        /// it; this base version returns a plain Reporting.
        /// </summary>
        protected internal virtual Reporting CreateReporting(ZalneZa.Common.ObjectId idType)
        {
            return new Reporting();
        }

        /// <summary>
        /// The parent goes straight to the Reportings constructor, so whether null is accepted and
        /// what the list does with its owner are decided there, not here.
        /// </summary>
        protected internal virtual Reportings CreateReportings(DataObjectBase parent)
        {
            return new Reportings(parent);
        }

        /// <summary>
        /// A single history record is bound to a parent when it is created, unlike the history list
        /// built by the next method.
        /// </summary>
        protected internal virtual ReportingHistory CreateReportingHistory(DataObjectBase parent)
        {
            return new ReportingHistory(parent);
        }

        /// <summary>
        /// Takes no parent, so a ReportingHistories list can be built before, or apart from, any
        /// owning object.
        /// </summary>
        protected internal virtual ReportingHistories CreateReportingHistories()
        {
            return new ReportingHistories();
        }

        /// <summary>
        /// Alias items come from a parameterless call, unlike Reporting, so an override for this
        /// type gets no id to choose a subtype by.
        /// </summary>
        protected internal virtual ReportingAlias CreateReportingAlias()
        {
            return new ReportingAlias();
        }

        /// <summary>
        /// Builds the alias list for the given parent. Overriding only this method changes alias
        /// lists without changing how single aliases are made by the method above.
        /// </summary>
        protected internal virtual ReportingAliass CreateReportingAliass(DataObjectBase parent)
        {
            return new ReportingAliass(parent);
        }

        /// <summary>
        /// Nothing is cached, so two calls with the same parent give two distinct history
        /// instances.
        /// </summary>
        protected internal virtual ReportingAliasHistory CreateReportingAliasHistory(DataObjectBase parent)
        {
            return new ReportingAliasHistory(parent);
        }

        /// <summary>
        /// Alias history lists, like the other history lists in this factory, are created without a
        /// parent argument.
        /// </summary>
        protected internal virtual ReportingAliasHistories CreateReportingAliasHistories()
        {
            return new ReportingAliasHistories();
        }

        /// <summary>
        /// Book folder role permissions start a run of permission and setting types for book
        /// folders. Each has a role variant and a user variant, and each variant gets the same four
        /// creation methods.
        /// </summary>
        protected internal virtual ReportingBookFolderRolePermission CreateReportingBookFolderRolePermission()
        {
            return new ReportingBookFolderRolePermission();
        }

        /// <summary>
        /// The permission list is tied to the parent passed in; this method adds no entries, so the
        /// list starts in whatever state its constructor sets.
        /// </summary>
        protected internal virtual ReportingBookFolderRolePermissions CreateReportingBookFolderRolePermissions(DataObjectBase parent)
        {
            return new ReportingBookFolderRolePermissions(parent);
        }

        protected internal virtual ReportingBookFolderRolePermissionHistory CreateReportingBookFolderRolePermissionHistory(DataObjectBase parent)
        {
            return new ReportingBookFolderRolePermissionHistory(parent);
        }

        protected internal virtual ReportingBookFolderRolePermissionHistories CreateReportingBookFolderRolePermissionHistories()
        {
            return new ReportingBookFolderRolePermissionHistories();
        }

        /// <summary>
        /// Role settings for book folders follow the permission methods exactly: item, parented
        /// list, parented history, parentless history list.
        /// </summary>
        protected internal virtual ReportingBookFolderRoleSetting CreateReportingBookFolderRoleSetting()
        {
            return new ReportingBookFolderRoleSetting();
        }

        protected internal virtual ReportingBookFolderRoleSettings CreateReportingBookFolderRoleSettings(DataObjectBase parent)
        {
            return new ReportingBookFolderRoleSettings(parent);
        }

        protected internal virtual ReportingBookFolderRoleSettingHistory CreateReportingBookFolderRoleSettingHistory(DataObjectBase parent)
        {
            return new ReportingBookFolderRoleSettingHistory(parent);
        }

        protected internal virtual ReportingBookFolderRoleSettingHistories CreateReportingBookFolderRoleSettingHistories()
        {
            return new ReportingBookFolderRoleSettingHistories();
        }

        /// <summary>
        /// User permissions mirror the role permissions above. A factory that customizes one
        /// variant must override the other separately if both should change.
        /// </summary>
        protected internal virtual ReportingBookFolderUserPermission CreateReportingBookFolderUserPermission()
        {
            return new ReportingBookFolderUserPermission();
        }

        protected internal virtual ReportingBookFolderUserPermissions CreateReportingBookFolderUserPermissions(DataObjectBase parent)
        {
            return new ReportingBookFolderUserPermissions(parent);
        }

        protected internal virtual ReportingBookFolderUserPermissionHistory CreateReportingBookFolderUserPermissionHistory(DataObjectBase parent)
        {
            return new ReportingBookFolderUserPermissionHistory(parent);
        }

        protected internal virtual ReportingBookFolderUserPermissionHistories CreateReportingBookFolderUserPermissionHistories()
        {
            return new ReportingBookFolderUserPermissionHistories();
        }

        /// <summary>
        /// The setting item is built with no arguments, so any per-user data has to be filled in by
        /// the caller after creation.
        /// </summary>
        protected internal virtual ReportingBookFolderUserSetting CreateReportingBookFolderUserSetting()
        {
            return new ReportingBookFolderUserSetting();
        }

        protected internal virtual ReportingBookFolderUserSettings CreateReportingBookFolderUserSettings(DataObjectBase parent)
        {
            return new ReportingBookFolderUserSettings(parent);
        }

        protected internal virtual ReportingBookFolderUserSettingHistory CreateReportingBookFolderUserSettingHistory(DataObjectBase parent)
        {
            return new ReportingBookFolderUserSettingHistory(parent);
        }

        /// <summary>
        /// Last method of the book folder group; the book methods that follow are separate, so
        /// overrides here do not affect them.
        /// </summary>
        protected internal virtual ReportingBookFolderUserSettingHistories CreateReportingBookFolderUserSettingHistories()
        {
            return new ReportingBookFolderUserSettingHistories();
        }

        /// <summary>
        /// The same role and user, permission and setting pattern repeats for books. Overriding a
        /// book folder method leaves book objects untouched, and the reverse also holds.
        /// </summary>
        protected internal virtual ReportingBookRolePermission CreateReportingBookRolePermission()
        {
            return new ReportingBookRolePermission();
        }

        protected internal virtual ReportingBookRolePermissions CreateReportingBookRolePermissions(DataObjectBase parent)
        {
            return new ReportingBookRolePermissions(parent);
        }

        /// <summary>
        /// The history item needs a parent, while the history list two lines down does not, the
        /// same split as in every other group.
        /// </summary>
        protected internal virtual ReportingBookRolePermissionHistory CreateReportingBookRolePermissionHistory(DataObjectBase parent)
        {
            return new ReportingBookRolePermissionHistory(parent);
        }

        protected internal virtual ReportingBookRolePermissionHistories CreateReportingBookRolePermissionHistories()
        {
            return new ReportingBookRolePermissionHistories();
        }

        /// <summary>
        /// Book role settings use the same four methods as book role permissions.
        /// </summary>
        protected internal virtual ReportingBookRoleSetting CreateReportingBookRoleSetting()
        {
            return new ReportingBookRoleSetting();
        }

        protected internal virtual ReportingBookRoleSettings CreateReportingBookRoleSettings(DataObjectBase parent)
        {
            return new ReportingBookRoleSettings(parent);
        }

        protected internal virtual ReportingBookRoleSettingHistory CreateReportingBookRoleSettingHistory(DataObjectBase parent)
        {
            return new ReportingBookRoleSettingHistory(parent);
        }

        protected internal virtual ReportingBookRoleSettingHistories CreateReportingBookRoleSettingHistories()
        {
            return new ReportingBookRoleSettingHistories();
        }

        /// <summary>
        /// Book user permissions. The parent of the list and of the history is typed as
        /// DataObjectBase, so any data object can be passed, not only a book.
        /// </summary>
        protected internal virtual ReportingBookUserPermission CreateReportingBookUserPermission()
        {
            return new ReportingBookUserPermission();
        }

        protected internal virtual ReportingBookUserPermissions CreateReportingBookUserPermissions(DataObjectBase parent)
        {
            return new ReportingBookUserPermissions(parent);
        }

        protected internal virtual ReportingBookUserPermissionHistory CreateReportingBookUserPermissionHistory(DataObjectBase parent)
        {
            return new ReportingBookUserPermissionHistory(parent);
        }

        protected internal virtual ReportingBookUserPermissionHistories CreateReportingBookUserPermissionHistories()
        {
            return new ReportingBookUserPermissionHistories();
        }

        /// <summary>
        /// Book user settings close the book group before the folder methods begin.
        /// </summary>
        protected internal virtual ReportingBookUserSetting CreateReportingBookUserSetting()
        {
            return new ReportingBookUserSetting();
        }

        protected internal virtual ReportingBookUserSettings CreateReportingBookUserSettings(DataObjectBase parent)
        {
            return new ReportingBookUserSettings(parent);
        }

        protected internal virtual ReportingBookUserSettingHistory CreateReportingBookUserSettingHistory(DataObjectBase parent)
        {
            return new ReportingBookUserSettingHistory(parent);
        }

        protected internal virtual ReportingBookUserSettingHistories CreateReportingBookUserSettingHistories()
        {
            return new ReportingBookUserSettingHistories();
        }

        /// <summary>
        /// Like CreateReporting, this receives a folder type id that an override can use to return
        /// a ReportingFolder subclass; the base version returns a plain ReportingFolder.
        /// </summary>
        protected internal virtual ReportingFolder CreateReportingFolder(ZalneZa.Common.ObjectId idIDReportingFolderType)
        {
            return new ReportingFolder();
        }

        /// <summary>
        /// The parent is the only input. The method loads no data and adds no folders, so the list
        /// starts empty unless its constructor fills it.
        /// </summary>
        protected internal virtual ReportingFolders CreateReportingFolders(DataObjectBase parent)
        {
            return new ReportingFolders(parent);
        }

        protected internal virtual ReportingFolderHistory CreateReportingFolderHistory(DataObjectBase parent)
        {
            return new ReportingFolderHistory(parent);
        }

        /// <summary>
        /// Folder history lists take no owner, matching the other history lists.
        /// </summary>
        protected internal virtual ReportingFolderHistories CreateReportingFolderHistories()
        {
            return new ReportingFolderHistories();
        }

        /// <summary>
        /// Folder prints are the first of several folder child types, each with the usual item,
        /// list, history and history list methods.
        /// </summary>
        protected internal virtual ReportingFolderPrint CreateReportingFolderPrint()
        {
            return new ReportingFolderPrint();
        }

        protected internal virtual ReportingFolderPrints CreateReportingFolderPrints(DataObjectBase parent)
        {
            return new ReportingFolderPrints(parent);
        }

        protected internal virtual ReportingFolderPrintHistory CreateReportingFolderPrintHistory(DataObjectBase parent)
        {
            return new ReportingFolderPrintHistory(parent);
        }

        protected internal virtual ReportingFolderPrintHistories CreateReportingFolderPrintHistories()
        {
            return new ReportingFolderPrintHistories();
        }

        /// <summary>
        /// Folder role permissions repeat the permission pattern used for book folders and books,
        /// now for plain folders.
        /// </summary>
        protected internal virtual ReportingFolderRolePermission CreateReportingFolderRolePermission()
        {
            return new ReportingFolderRolePermission();
        }

        protected internal virtual ReportingFolderRolePermissions CreateReportingFolderRolePermissions(DataObjectBase parent)
        {
            return new ReportingFolderRolePermissions(parent);
        }

        protected internal virtual ReportingFolderRolePermissionHistory CreateReportingFolderRolePermissionHistory(DataObjectBase parent)
        {
            return new ReportingFolderRolePermissionHistory(parent);
        }

        protected internal virtual ReportingFolderRolePermissionHistories CreateReportingFolderRolePermissionHistories()
        {
            return new ReportingFolderRolePermissionHistories();
        }

        /// <summary>
        /// Folder role settings keep the same four-method shape, so an override for any one of them
        /// can be written without touching the other three.
        /// </summary>
        protected internal virtual ReportingFolderRoleSetting CreateReportingFolderRoleSetting()
        {
            return new ReportingFolderRoleSetting();
        }

        protected internal virtual ReportingFolderRoleSettings CreateReportingFolderRoleSettings(DataObjectBase parent)
        {
            return new ReportingFolderRoleSettings(parent);
        }

        protected internal virtual ReportingFolderRoleSettingHistory CreateReportingFolderRoleSettingHistory(DataObjectBase parent)
        {
            return new ReportingFolderRoleSettingHistory(parent);
        }

        protected internal virtual ReportingFolderRoleSettingHistories CreateReportingFolderRoleSettingHistories()
        {
            return new ReportingFolderRoleSettingHistories();
        }

        /// <summary>
        /// Folder types have only an item method and a list method, with no history pair, so this
        /// factory builds no history objects for folder types.
        /// </summary>
        protected internal virtual ReportingFolderType CreateReportingFolderType()
        {
            return new ReportingFolderType();
        }

        /// <summary>
        /// The folder type list still takes a parent, like every other list in this factory.
        /// </summary>
        protected internal virtual ReportingFolderTypes CreateReportingFolderTypes(DataObjectBase parent)
        {
            return new ReportingFolderTypes(parent);
        }

        /// <summary>
        /// Folder user permissions mirror the folder role permissions above.
        /// </summary>
        protected internal virtual ReportingFolderUserPermission CreateReportingFolderUserPermission()
        {
            return new ReportingFolderUserPermission();
        }

        protected internal virtual ReportingFolderUserPermissions CreateReportingFolderUserPermissions(DataObjectBase parent)
        {
            return new ReportingFolderUserPermissions(parent);
        }

        protected internal virtual ReportingFolderUserPermissionHistory CreateReportingFolderUserPermissionHistory(DataObjectBase parent)
        {
            return new ReportingFolderUserPermissionHistory(parent);
        }

        protected internal virtual ReportingFolderUserPermissionHistories CreateReportingFolderUserPermissionHistories()
        {
            return new ReportingFolderUserPermissionHistories();
        }

        /// <summary>
        /// Folder user settings close the folder group with the usual four methods.
        /// </summary>
        protected internal virtual ReportingFolderUserSetting CreateReportingFolderUserSetting()
        {
            return new ReportingFolderUserSetting();
        }

        protected internal virtual ReportingFolderUserSettings CreateReportingFolderUserSettings(DataObjectBase parent)
        {
            return new ReportingFolderUserSettings(parent);
        }

        protected internal virtual ReportingFolderUserSettingHistory CreateReportingFolderUserSettingHistory(DataObjectBase parent)
        {
            return new ReportingFolderUserSettingHistory(parent);
        }

        protected internal virtual ReportingFolderUserSettingHistories CreateReportingFolderUserSettingHistories()
        {
            return new ReportingFolderUserSettingHistories();
        }

        /// <summary>
        /// Joined users use the full pattern: item, parented list, parented history and parentless
        /// history list.
        /// </summary>
        protected internal virtual ReportingJoinedUser CreateReportingJoinedUser()
        {
            return new ReportingJoinedUser();
        }

        protected internal virtual ReportingJoinedUsers CreateReportingJoinedUsers(DataObjectBase parent)
        {
            return new ReportingJoinedUsers(parent);
        }

        protected internal virtual ReportingJoinedUserHistory CreateReportingJoinedUserHistory(DataObjectBase parent)
        {
            return new ReportingJoinedUserHistory(parent);
        }

        protected internal virtual ReportingJoinedUserHistories CreateReportingJoinedUserHistories()
        {
            return new ReportingJoinedUserHistories();
        }

        /// <summary>
        /// The POV group begins here. A POV item is followed by separate types for area
        /// backgrounds, layouts, layout media and settings, each with its own four methods.
        /// </summary>
        protected internal virtual ReportingPOV CreateReportingPOV()
        {
            return new ReportingPOV();
        }

        protected internal virtual ReportingPOVs CreateReportingPOVs(DataObjectBase parent)
        {
            return new ReportingPOVs(parent);
        }

        /// <summary>
        /// The history item needs the owning object at creation, while the POV history list below
        /// is built without one.
        /// </summary>
        protected internal virtual ReportingPOVHistory CreateReportingPOVHistory(DataObjectBase parent)
        {
            return new ReportingPOVHistory(parent);
        }

        protected internal virtual ReportingPOVHistories CreateReportingPOVHistories()
        {
            return new ReportingPOVHistories();
        }

        /// <summary>
        /// Area backgrounds use the same shape as the POV methods, so a derived factory can replace
        /// them on their own.
        /// </summary>
        protected internal virtual ReportingPOVAreaBackground CreateReportingPOVAreaBackground()
        {
            return new ReportingPOVAreaBackground();
        }

        protected internal virtual ReportingPOVAreaBackgrounds CreateReportingPOVAreaBackgrounds(DataObjectBase parent)
        {
            return new ReportingPOVAreaBackgrounds(parent);
        }

        protected internal virtual ReportingPOVAreaBackgroundHistory CreateReportingPOVAreaBackgroundHistory(DataObjectBase parent)
        {
            return new ReportingPOVAreaBackgroundHistory(parent);
        }

        protected internal virtual ReportingPOVAreaBackgroundHistories CreateReportingPOVAreaBackgroundHistories()
        {
            return new ReportingPOVAreaBackgroundHistories();
        }

        /// <summary>
        /// Layouts have their own methods, separate from layout media, so changing how layouts are
        /// built does not change media objects.
        /// </summary>
        protected internal virtual ReportingPOVLayout CreateReportingPOVLayout()
        {
            return new ReportingPOVLayout();
        }

        protected internal virtual ReportingPOVLayouts CreateReportingPOVLayouts(DataObjectBase parent)
        {
            return new ReportingPOVLayouts(parent);
        }

        protected internal virtual ReportingPOVLayoutHistory CreateReportingPOVLayoutHistory(DataObjectBase parent)
        {
            return new ReportingPOVLayoutHistory(parent);
        }

        protected internal virtual ReportingPOVLayoutHistories CreateReportingPOVLayoutHistories()
        {
            return new ReportingPOVLayoutHistories();
        }

        /// <summary>
        /// Layout media items are built with no arguments, like most single items here; the list
        /// and the history item take the parent.
        /// </summary>
        protected internal virtual ReportingPOVLayoutMedia CreateReportingPOVLayoutMedia()
        {
            return new ReportingPOVLayoutMedia();
        }

        protected internal virtual ReportingPOVLayoutMedias CreateReportingPOVLayoutMedias(DataObjectBase parent)
        {
            return new ReportingPOVLayoutMedias(parent);
        }

        protected internal virtual ReportingPOVLayoutMediaHistory CreateReportingPOVLayoutMediaHistory(DataObjectBase parent)
        {
            return new ReportingPOVLayoutMediaHistory(parent);
        }

        protected internal virtual ReportingPOVLayoutMediaHistories CreateReportingPOVLayoutMediaHistories()
        {
            return new ReportingPOVLayoutMediaHistories();
        }

        /// <summary>
        /// POV settings end the POV group.
        /// </summary>
        protected internal virtual ReportingPOVSetting CreateReportingPOVSetting()
        {
            return new ReportingPOVSetting();
        }

        protected internal virtual ReportingPOVSettings CreateReportingPOVSettings(DataObjectBase parent)
        {
            return new ReportingPOVSettings(parent);
        }

        protected internal virtual ReportingPOVSettingHistory CreateReportingPOVSettingHistory(DataObjectBase parent)
        {
            return new ReportingPOVSettingHistory(parent);
        }

        protected internal virtual ReportingPOVSettingHistories CreateReportingPOVSettingHistories()
        {
            return new ReportingPOVSettingHistories();
        }

        /// <summary>
        /// A report type id is passed in, as for Reporting and ReportingFolder, so an override can
        /// pick a ReportingReport subclass from it; here a plain ReportingReport is returned.
        /// </summary>
        protected internal virtual ReportingReport CreateReportingReport(ZalneZa.Common.ObjectId idIDReportingReportType)
        {
            return new ReportingReport();
        }

        /// <summary>
        /// The report list is bound to the given parent; the method itself creates no reports.
        /// </summary>
        protected internal virtual ReportingReports CreateReportingReports(DataObjectBase parent)
        {
            return new ReportingReports(parent);
        }

        protected internal virtual ReportingReportHistory CreateReportingReportHistory(DataObjectBase parent)
        {
            return new ReportingReportHistory(parent);
        }

        protected internal virtual ReportingReportHistories CreateReportingReportHistories()
        {
            return new ReportingReportHistories();
        }

        /// <summary>
        /// Report prints begin the report child types, each with the usual four methods.
        /// </summary>
        protected internal virtual ReportingReportPrint CreateReportingReportPrint()
        {
            return new ReportingReportPrint();
        }

        protected internal virtual ReportingReportPrints CreateReportingReportPrints(DataObjectBase parent)
        {
            return new ReportingReportPrints(parent);
        }

        protected internal virtual ReportingReportPrintHistory CreateReportingReportPrintHistory(DataObjectBase parent)
        {
            return new ReportingReportPrintHistory(parent);
        }

        protected internal virtual ReportingReportPrintHistories CreateReportingReportPrintHistories()
        {
            return new ReportingReportPrintHistories();
        }

        /// <summary>
        /// Report role permissions follow the same permission pattern used for folders and books.
        /// </summary>
        protected internal virtual ReportingReportRolePermission CreateReportingReportRolePermission()
        {
            return new ReportingReportRolePermission();
        }

        protected internal virtual ReportingReportRolePermissions CreateReportingReportRolePermissions(DataObjectBase parent)
        {
            return new ReportingReportRolePermissions(parent);
        }

        protected internal virtual ReportingReportRolePermissionHistory CreateReportingReportRolePermissionHistory(DataObjectBase parent)
        {
            return new ReportingReportRolePermissionHistory(parent);
        }

        protected internal virtual ReportingReportRolePermissionHistories CreateReportingReportRolePermissionHistories()
        {
            return new ReportingReportRolePermissionHistories();
        }

        /// <summary>
        /// Report role settings use the four-method shape, with the history list again built
        /// without a parent.
        /// </summary>
        protected internal virtual ReportingReportRoleSetting CreateReportingReportRoleSetting()
        {
            return new ReportingReportRoleSetting();
        }

        protected internal virtual ReportingReportRoleSettings CreateReportingReportRoleSettings(DataObjectBase parent)
        {
            return new ReportingReportRoleSettings(parent);
        }

        protected internal virtual ReportingReportRoleSettingHistory CreateReportingReportRoleSettingHistory(DataObjectBase parent)
        {
            return new ReportingReportRoleSettingHistory(parent);
        }

        protected internal virtual ReportingReportRoleSettingHistories CreateReportingReportRoleSettingHistories()
        {
            return new ReportingReportRoleSettingHistories();
        }

        /// <summary>
        /// Report scripts are a report-level type, separate from the general scripts near the end
        /// of the class, so overrides of one do not affect the other.
        /// </summary>
        protected internal virtual ReportingReportScript CreateReportingReportScript()
        {
            return new ReportingReportScript();
        }

        protected internal virtual ReportingReportScripts CreateReportingReportScripts(DataObjectBase parent)
        {
            return new ReportingReportScripts(parent);
        }

        protected internal virtual ReportingReportScriptHistory CreateReportingReportScriptHistory(DataObjectBase parent)
        {
            return new ReportingReportScriptHistory(parent);
        }

        protected internal virtual ReportingReportScriptHistories CreateReportingReportScriptHistories()
        {
            return new ReportingReportScriptHistories();
        }

        /// <summary>
        /// Report types, like folder types, have only item and list methods, and no history.
        /// </summary>
        protected internal virtual ReportingReportType CreateReportingReportType()
        {
            return new ReportingReportType();
        }

        protected internal virtual ReportingReportTypes CreateReportingReportTypes(DataObjectBase parent)
        {
            return new ReportingReportTypes(parent);
        }

        /// <summary>
        /// Report user permissions mirror the report role permissions.
        /// </summary>
        protected internal virtual ReportingReportUserPermission CreateReportingReportUserPermission()
        {
            return new ReportingReportUserPermission();
        }

        protected internal virtual ReportingReportUserPermissions CreateReportingReportUserPermissions(DataObjectBase parent)
        {
            return new ReportingReportUserPermissions(parent);
        }

        protected internal virtual ReportingReportUserPermissionHistory CreateReportingReportUserPermissionHistory(DataObjectBase parent)
        {
            return new ReportingReportUserPermissionHistory(parent);
        }

        protected internal virtual ReportingReportUserPermissionHistories CreateReportingReportUserPermissionHistories()
        {
            return new ReportingReportUserPermissionHistories();
        }

        /// <summary>
        /// Report user settings complete the role and user pairs for reports.
        /// </summary>
        protected internal virtual ReportingReportUserSetting CreateReportingReportUserSetting()
        {
            return new ReportingReportUserSetting();
        }

        protected internal virtual ReportingReportUserSettings CreateReportingReportUserSettings(DataObjectBase parent)
        {
            return new ReportingReportUserSettings(parent);
        }

        protected internal virtual ReportingReportUserSettingHistory CreateReportingReportUserSettingHistory(DataObjectBase parent)
        {
            return new ReportingReportUserSettingHistory(parent);
        }

        protected internal virtual ReportingReportUserSettingHistories CreateReportingReportUserSettingHistories()
        {
            return new ReportingReportUserSettingHistories();
        }

        /// <summary>
        /// Report variables have their own four methods; the variable vars below are a separate
        /// type with their own methods.
        /// </summary>
        protected internal virtual ReportingReportVariable CreateReportingReportVariable()
        {
            return new ReportingReportVariable();
        }

        protected internal virtual ReportingReportVariables CreateReportingReportVariables(DataObjectBase parent)
        {
            return new ReportingReportVariables(parent);
        }

        protected internal virtual ReportingReportVariableHistory CreateReportingReportVariableHistory(DataObjectBase parent)
        {
            return new ReportingReportVariableHistory(parent);
        }

        protected internal virtual ReportingReportVariableHistories CreateReportingReportVariableHistories()
        {
            return new ReportingReportVariableHistories();
        }

        /// <summary>
        /// Variable vars use the full pattern, so a history item and a history list can be built
        /// for them as for the variables above.
        /// </summary>
        protected internal virtual ReportingReportVariableVar CreateReportingReportVariableVar()
        {
            return new ReportingReportVariableVar();
        }

        protected internal virtual ReportingReportVariableVars CreateReportingReportVariableVars(DataObjectBase parent)
        {
            return new ReportingReportVariableVars(parent);
        }

        protected internal virtual ReportingReportVariableVarHistory CreateReportingReportVariableVarHistory(DataObjectBase parent)
        {
            return new ReportingReportVariableVarHistory(parent);
        }

        protected internal virtual ReportingReportVariableVarHistories CreateReportingReportVariableVarHistories()
        {
            return new ReportingReportVariableVarHistories();
        }

        /// <summary>
        /// General scripts have the full four methods, unlike script events and script languages,
        /// which follow with only item and list methods.
        /// </summary>
        protected internal virtual ReportingScript CreateReportingScript()
        {
            return new ReportingScript();
        }

        protected internal virtual ReportingScripts CreateReportingScripts(DataObjectBase parent)
        {
            return new ReportingScripts(parent);
        }

        protected internal virtual ReportingScriptHistory CreateReportingScriptHistory(DataObjectBase parent)
        {
            return new ReportingScriptHistory(parent);
        }

        protected internal virtual ReportingScriptHistories CreateReportingScriptHistories()
        {
            return new ReportingScriptHistories();
        }

        /// <summary>
        /// Script events get only an item and a parented list, with no history methods.
        /// </summary>
        protected internal virtual ReportingScriptEvent CreateReportingScriptEvent()
        {
            return new ReportingScriptEvent();
        }

        protected internal virtual ReportingScriptEvents CreateReportingScriptEvents(DataObjectBase parent)
        {
            return new ReportingScriptEvents(parent);
        }

        /// <summary>
        /// Script languages get the same two methods as script events.
        /// </summary>
        protected internal virtual ReportingScriptLanguage CreateReportingScriptLanguage()
        {
            return new ReportingScriptLanguage();
        }

        protected internal virtual ReportingScriptLanguages CreateReportingScriptLanguages(DataObjectBase parent)
        {
            return new ReportingScriptLanguages(parent);
        }

        /// <summary>
        /// Slices use the full four methods, with the history list again built without a parent.
        /// </summary>
        protected internal virtual ReportingSlice CreateReportingSlice()
        {
            return new ReportingSlice();
        }

        protected internal virtual ReportingSlices CreateReportingSlices(DataObjectBase parent)
        {
            return new ReportingSlices(parent);
        }

        protected internal virtual ReportingSliceHistory CreateReportingSliceHistory(DataObjectBase parent)
        {
            return new ReportingSliceHistory(parent);
        }

        protected internal virtual ReportingSliceHistories CreateReportingSliceHistories()
        {
            return new ReportingSliceHistories();
        }

        /// <summary>
        /// Reporting types get only item and list methods, with no history pair.
        /// </summary>
        protected internal virtual ReportingType CreateReportingType()
        {
            return new ReportingType();
        }

        /// <summary>
        /// The last list method in the class. As with every other list here, the parent is passed
        /// unchanged to the constructor.
        /// </summary>
        protected internal virtual ReportingTypes CreateReportingTypes(DataObjectBase parent)
        {
            return new ReportingTypes(parent);
        }
    }
}
