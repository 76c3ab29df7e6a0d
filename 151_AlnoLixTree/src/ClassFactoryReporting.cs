/*
 * Builds the objects of the reporting part of the tree. There is one overridable method per type,
 * so code that needs a reporting record or list asks this factory for it instead of calling the
 * constructor directly. Most entities get a set of four methods. The item is built with its owning
 * DataCollectionBase and a ReadOnly flag. The collection is built with its owning DataObjectBase
 * and the same flag. The history item is built with an owning DataObjectBase, and the history
 * collection is built with no arguments. No method reads or writes factory state, so calls can
 * come in any order, and each call returns a freshly constructed object.
 */
using System;

using AlnoLix.Resource;
using AlnoLix.ServerAPI;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Declares no fields. Each member is a virtual factory method whose base body passes its
    /// arguments to the matching constructor, so a subclass that overrides one method changes only
    /// what gets built for that one type. C# requires an override to keep the declared return type,
    /// so a replacement method can hand back that type or a class derived from it, and nothing
    /// else.
    /// </summary>
    public class ClassFactoryReporting
    {
        /// <summary>
        /// Protected internal, so instances are created only from inside this assembly or through a
        /// derived factory. The body is empty because the class has nothing to initialise.
        /// </summary>
        protected internal ClassFactoryReporting()
        {
        }

        // override the following functions to allow derived classes to

        // do customizable implementations

        protected internal virtual ProjectTaskUser CreateProjectTaskUser(DataCollectionBase Parent, bool ReadOnly)
        {
            // Item factory for ProjectTaskUser. The new item gets the DataCollectionBase that will
            // hold it, and ReadOnly is passed on unchanged, so any read-only behaviour is decided
            // by the item's constructor and not by the factory.
            return new ProjectTaskUser(Parent, ReadOnly);
        }

        /// <summary>
        /// Collection factory for ProjectTaskUsers. Its parent is a DataObjectBase, while the item
        /// above takes a DataCollectionBase. The parameter types therefore set up a chain in which
        /// objects own collections and collections own items.
        /// </summary>
        protected internal virtual ProjectTaskUsers CreateProjectTaskUsers(DataObjectBase Parent, bool ReadOnly)
        {
            return new ProjectTaskUsers(Parent, ReadOnly);
        }

        /// <summary>
        /// History item factory. Unlike the live item, it takes no ReadOnly flag and is parented by
        /// a DataObjectBase, so an override must keep that single-argument shape.
        /// </summary>
        protected internal virtual ProjectTaskUserHistory CreateProjectTaskUserHistory(DataObjectBase Parent)
        {
            return new ProjectTaskUserHistory(Parent);
        }

        /// <summary>
        /// The history collection receives no parent and no flag, so the factory gives it no link
        /// to any owner.
        /// </summary>
        protected internal virtual ProjectTaskUserHistories CreateProjectTaskUserHistories()
        {
            return new ProjectTaskUserHistories();
        }

        /// <summary>
        /// Factory for the Reporting item. Besides Parent and ReadOnly, the signature carries a
        /// Guid named idType, and an override must declare the same three parameters, in this
        /// order, to replace this method.
        /// </summary>
        protected internal virtual Reporting CreateReporting(DataCollectionBase Parent, Guid idType, bool ReadOnly)
        {
            return new Reporting(Parent, ReadOnly);
        }

        /// <summary>
        /// Builds the Reportings collection under its owning DataObjectBase. A call such as
        /// CreateReportings(owner, true) yields new Reportings(owner, true), with both values
        /// passed through unchanged.
        /// </summary>
        protected internal virtual Reportings CreateReportings(DataObjectBase Parent, bool ReadOnly)
        {
            return new Reportings(Parent, ReadOnly);
        }

        /// <summary>
        /// History record for Reporting, parented by a DataObjectBase and built without a ReadOnly
        /// flag.
        /// </summary>
        protected internal virtual ReportingHistory CreateReportingHistory(DataObjectBase Parent)
        {
            return new ReportingHistory(Parent);
        }

        /// <summary>
        /// Parameterless history list for Reporting; each call returns a separate empty-constructed
        /// instance.
        /// </summary>
        protected internal virtual ReportingHistories CreateReportingHistories()
        {
            return new ReportingHistories();
        }

        /// <summary>
        /// Item factory for ReportingAlias; Parent and ReadOnly go straight to the constructor.
        /// </summary>
        protected internal virtual ReportingAlias CreateReportingAlias(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ReportingAlias(Parent, ReadOnly);
        }

        /// <summary>
        /// Collection factory for ReportingAliass, spelled as the type is named. It follows the
        /// same object-owns-collection parameter pattern as the other collection factories.
        /// </summary>
        protected internal virtual ReportingAliass CreateReportingAliass(DataObjectBase Parent, bool ReadOnly)
        {
            return new ReportingAliass(Parent, ReadOnly);
        }

        /// <summary>
        /// ReportingAliasHistory item, constructed from its owning DataObjectBase only.
        /// </summary>
        protected internal virtual ReportingAliasHistory CreateReportingAliasHistory(DataObjectBase Parent)
        {
            return new ReportingAliasHistory(Parent);
        }

        /// <summary>
        /// ReportingAliasHistories is built with no arguments, like every other history collection
        /// here.
        /// </summary>
        protected internal virtual ReportingAliasHistories CreateReportingAliasHistories()
        {
            return new ReportingAliasHistories();
        }

        /// <summary>
        /// ReportingBookFolderRolePermission item factory. It forwards its DataCollectionBase
        /// parent and ReadOnly flag unchanged.
        /// </summary>
        protected internal virtual ReportingBookFolderRolePermission CreateReportingBookFolderRolePermission(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ReportingBookFolderRolePermission(Parent, ReadOnly);
        }

        /// <summary>
        /// Collection counterpart of the permission item above, owned by a DataObjectBase.
        /// </summary>
        protected internal virtual ReportingBookFolderRolePermissions CreateReportingBookFolderRolePermissions(DataObjectBase Parent, bool ReadOnly)
        {
            return new ReportingBookFolderRolePermissions(Parent, ReadOnly);
        }

        /// <summary>
        /// History item for book folder role permissions, taking only its owner.
        /// </summary>
        protected internal virtual ReportingBookFolderRolePermissionHistory CreateReportingBookFolderRolePermissionHistory(DataObjectBase Parent)
        {
            return new ReportingBookFolderRolePermissionHistory(Parent);
        }

        /// <summary>
        /// Empty-argument history collection for book folder role permissions.
        /// </summary>
        protected internal virtual ReportingBookFolderRolePermissionHistories CreateReportingBookFolderRolePermissionHistories()
        {
            return new ReportingBookFolderRolePermissionHistories();
        }

        /// <summary>
        /// Item factory for ReportingBookFolderRoleSetting. Overriding it affects only this setting
        /// type and leaves the matching permission factories untouched.
        /// </summary>
        protected internal virtual ReportingBookFolderRoleSetting CreateReportingBookFolderRoleSetting(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ReportingBookFolderRoleSetting(Parent, ReadOnly);
        }

        /// <summary>
        /// ReportingBookFolderRoleSettings collection, parented by a DataObjectBase with ReadOnly
        /// passed through.
        /// </summary>
        protected internal virtual ReportingBookFolderRoleSettings CreateReportingBookFolderRoleSettings(DataObjectBase Parent, bool ReadOnly)
        {
            return new ReportingBookFolderRoleSettings(Parent, ReadOnly);
        }

        /// <summary>
        /// Single-argument history item for book folder role settings.
        /// </summary>
        protected internal virtual ReportingBookFolderRoleSettingHistory CreateReportingBookFolderRoleSettingHistory(DataObjectBase Parent)
        {
            return new ReportingBookFolderRoleSettingHistory(Parent);
        }

        /// <summary>
        /// History collection for book folder role settings, constructed without a parent.
        /// </summary>
        protected internal virtual ReportingBookFolderRoleSettingHistories CreateReportingBookFolderRoleSettingHistories()
        {
            return new ReportingBookFolderRoleSettingHistories();
        }

        /// <summary>
        /// ReportingBookFolderUserPermission item. It mirrors the role permission factory but
        /// builds the user-level type.
        /// </summary>
        protected internal virtual ReportingBookFolderUserPermission CreateReportingBookFolderUserPermission(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ReportingBookFolderUserPermission(Parent, ReadOnly);
        }

        /// <summary>
        /// Collection of book folder user permissions, owned by a DataObjectBase.
        /// </summary>
        protected internal virtual ReportingBookFolderUserPermissions CreateReportingBookFolderUserPermissions(DataObjectBase Parent, bool ReadOnly)
        {
            return new ReportingBookFolderUserPermissions(Parent, ReadOnly);
        }

        /// <summary>
        /// History item for book folder user permissions; there is no ReadOnly argument to pass.
        /// </summary>
        protected internal virtual ReportingBookFolderUserPermissionHistory CreateReportingBookFolderUserPermissionHistory(DataObjectBase Parent)
        {
            return new ReportingBookFolderUserPermissionHistory(Parent);
        }

        /// <summary>
        /// Parameterless history collection for book folder user permissions.
        /// </summary>
        protected internal virtual ReportingBookFolderUserPermissionHistories CreateReportingBookFolderUserPermissionHistories()
        {
            return new ReportingBookFolderUserPermissionHistories();
        }

        /// <summary>
        /// Item factory for ReportingBookFolderUserSetting, forwarding Parent and ReadOnly.
        /// </summary>
        protected internal virtual ReportingBookFolderUserSetting CreateReportingBookFolderUserSetting(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ReportingBookFolderUserSetting(Parent, ReadOnly);
        }

        /// <summary>
        /// ReportingBookFolderUserSettings collection, built under its owning object.
        /// </summary>
        protected internal virtual ReportingBookFolderUserSettings CreateReportingBookFolderUserSettings(DataObjectBase Parent, bool ReadOnly)
        {
            return new ReportingBookFolderUserSettings(Parent, ReadOnly);
        }

        /// <summary>
        /// History item for book folder user settings, built from its owner alone.
        /// </summary>
        protected internal virtual ReportingBookFolderUserSettingHistory CreateReportingBookFolderUserSettingHistory(DataObjectBase Parent)
        {
            return new ReportingBookFolderUserSettingHistory(Parent);
        }

        /// <summary>
        /// History collection for book folder user settings, created empty of arguments.
        /// </summary>
        protected internal virtual ReportingBookFolderUserSettingHistories CreateReportingBookFolderUserSettingHistories()
        {
            return new ReportingBookFolderUserSettingHistories();
        }

        /// <summary>
        /// ReportingBookRolePermission item, the book-level counterpart of the book folder role
        /// permission factory.
        /// </summary>
        protected internal virtual ReportingBookRolePermission CreateReportingBookRolePermission(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ReportingBookRolePermission(Parent, ReadOnly);
        }

        /// <summary>
        /// Collection of book role permissions; the parent type is DataObjectBase, not
        /// DataCollectionBase.
        /// </summary>
        protected internal virtual ReportingBookRolePermissions CreateReportingBookRolePermissions(DataObjectBase Parent, bool ReadOnly)
        {
            return new ReportingBookRolePermissions(Parent, ReadOnly);
        }

        /// <summary>
        /// History item for book role permissions, taking a single owner.
        /// </summary>
        protected internal virtual ReportingBookRolePermissionHistory CreateReportingBookRolePermissionHistory(DataObjectBase Parent)
        {
            return new ReportingBookRolePermissionHistory(Parent);
        }

        /// <summary>
        /// History collection for book role permissions with no constructor arguments.
        /// </summary>
        protected internal virtual ReportingBookRolePermissionHistories CreateReportingBookRolePermissionHistories()
        {
            return new ReportingBookRolePermissionHistories();
        }

        /// <summary>
        /// Item factory for ReportingBookRoleSetting; both arguments go to the constructor
        /// untouched.
        /// </summary>
        protected internal virtual ReportingBookRoleSetting CreateReportingBookRoleSetting(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ReportingBookRoleSetting(Parent, ReadOnly);
        }

        /// <summary>
        /// ReportingBookRoleSettings collection, owned by a DataObjectBase.
        /// </summary>
        protected internal virtual ReportingBookRoleSettings CreateReportingBookRoleSettings(DataObjectBase Parent, bool ReadOnly)
        {
            return new ReportingBookRoleSettings(Parent, ReadOnly);
        }

        /// <summary>
        /// History item for book role settings.
        /// </summary>
        protected internal virtual ReportingBookRoleSettingHistory CreateReportingBookRoleSettingHistory(DataObjectBase Parent)
        {
            return new ReportingBookRoleSettingHistory(Parent);
        }

        /// <summary>
        /// Parameterless history collection for book role settings.
        /// </summary>
        protected internal virtual ReportingBookRoleSettingHistories CreateReportingBookRoleSettingHistories()
        {
            return new ReportingBookRoleSettingHistories();
        }

        /// <summary>
        /// ReportingBookUserPermission item, parented by the collection that will contain it.
        /// </summary>
        protected internal virtual ReportingBookUserPermission CreateReportingBookUserPermission(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ReportingBookUserPermission(Parent, ReadOnly);
        }

        /// <summary>
        /// Collection factory for ReportingBookUserPermissions with ReadOnly passed through.
        /// </summary>
        protected internal virtual ReportingBookUserPermissions CreateReportingBookUserPermissions(DataObjectBase Parent, bool ReadOnly)
        {
            return new ReportingBookUserPermissions(Parent, ReadOnly);
        }

        /// <summary>
        /// History item for book user permissions; only the owner is supplied.
        /// </summary>
        protected internal virtual ReportingBookUserPermissionHistory CreateReportingBookUserPermissionHistory(DataObjectBase Parent)
        {
            return new ReportingBookUserPermissionHistory(Parent);
        }

        /// <summary>
        /// History list for book user permissions, built without a parent.
        /// </summary>
        protected internal virtual ReportingBookUserPermissionHistories CreateReportingBookUserPermissionHistories()
        {
            return new ReportingBookUserPermissionHistories();
        }

        /// <summary>
        /// Item factory for ReportingBookUserSetting.
        /// </summary>
        protected internal virtual ReportingBookUserSetting CreateReportingBookUserSetting(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ReportingBookUserSetting(Parent, ReadOnly);
        }

        /// <summary>
        /// ReportingBookUserSettings collection, built under its owning DataObjectBase.
        /// </summary>
        protected internal virtual ReportingBookUserSettings CreateReportingBookUserSettings(DataObjectBase Parent, bool ReadOnly)
        {
            return new ReportingBookUserSettings(Parent, ReadOnly);
        }

        /// <summary>
        /// Single-argument history item for book user settings.
        /// </summary>
        protected internal virtual ReportingBookUserSettingHistory CreateReportingBookUserSettingHistory(DataObjectBase Parent)
        {
            return new ReportingBookUserSettingHistory(Parent);
        }

        /// <summary>
        /// History collection for book user settings, constructed with no arguments.
        /// </summary>
        protected internal virtual ReportingBookUserSettingHistories CreateReportingBookUserSettingHistories()
        {
            return new ReportingBookUserSettingHistories();
        }

        /// <summary>
        /// ReportingFolder item factory. Like the Reporting and ReportingReport item factories, it
        /// carries an extra Guid parameter between Parent and ReadOnly, and an override has to
        /// match that signature exactly.
        /// </summary>
        protected internal virtual ReportingFolder CreateReportingFolder(DataCollectionBase Parent, Guid idIDReportingFolderType, bool ReadOnly)
        {
            return new ReportingFolder(Parent, ReadOnly);
        }

        /// <summary>
        /// ReportingFolders collection, owned by a DataObjectBase with the ReadOnly flag forwarded.
        /// </summary>
        protected internal virtual ReportingFolders CreateReportingFolders(DataObjectBase Parent, bool ReadOnly)
        {
            return new ReportingFolders(Parent, ReadOnly);
        }

        /// <summary>
        /// History item for reporting folders, built from its owner only.
        /// </summary>
        protected internal virtual ReportingFolderHistory CreateReportingFolderHistory(DataObjectBase Parent)
        {
            return new ReportingFolderHistory(Parent);
        }

        /// <summary>
        /// Parameterless history collection for reporting folders.
        /// </summary>
        protected internal virtual ReportingFolderHistories CreateReportingFolderHistories()
        {
            return new ReportingFolderHistories();
        }

        /// <summary>
        /// ReportingFolderPrint item factory; the item is tied to its containing collection.
        /// </summary>
        protected internal virtual ReportingFolderPrint CreateReportingFolderPrint(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ReportingFolderPrint(Parent, ReadOnly);
        }

        /// <summary>
        /// Collection of folder prints under a DataObjectBase owner.
        /// </summary>
        protected internal virtual ReportingFolderPrints CreateReportingFolderPrints(DataObjectBase Parent, bool ReadOnly)
        {
            return new ReportingFolderPrints(Parent, ReadOnly);
        }

        /// <summary>
        /// History item for folder prints, built without a ReadOnly flag.
        /// </summary>
        protected internal virtual ReportingFolderPrintHistory CreateReportingFolderPrintHistory(DataObjectBase Parent)
        {
            return new ReportingFolderPrintHistory(Parent);
        }

        /// <summary>
        /// History collection for folder prints, built without a parent.
        /// </summary>
        protected internal virtual ReportingFolderPrintHistories CreateReportingFolderPrintHistories()
        {
            return new ReportingFolderPrintHistories();
        }

        /// <summary>
        /// ReportingFolderRolePermission item, forwarding Parent and ReadOnly as given.
        /// </summary>
        protected internal virtual ReportingFolderRolePermission CreateReportingFolderRolePermission(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ReportingFolderRolePermission(Parent, ReadOnly);
        }

        /// <summary>
        /// Collection of folder role permissions owned by a DataObjectBase.
        /// </summary>
        protected internal virtual ReportingFolderRolePermissions CreateReportingFolderRolePermissions(DataObjectBase Parent, bool ReadOnly)
        {
            return new ReportingFolderRolePermissions(Parent, ReadOnly);
        }

        /// <summary>
        /// History item for folder role permissions.
        /// </summary>
        protected internal virtual ReportingFolderRolePermissionHistory CreateReportingFolderRolePermissionHistory(DataObjectBase Parent)
        {
            return new ReportingFolderRolePermissionHistory(Parent);
        }

        /// <summary>
        /// Empty-argument history collection for folder role permissions.
        /// </summary>
        protected internal virtual ReportingFolderRolePermissionHistories CreateReportingFolderRolePermissionHistories()
        {
            return new ReportingFolderRolePermissionHistories();
        }

        /// <summary>
        /// Item factory for ReportingFolderRoleSetting.
        /// </summary>
        protected internal virtual ReportingFolderRoleSetting CreateReportingFolderRoleSetting(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ReportingFolderRoleSetting(Parent, ReadOnly);
        }

        /// <summary>
        /// ReportingFolderRoleSettings collection with its owning object and flag.
        /// </summary>
        protected internal virtual ReportingFolderRoleSettings CreateReportingFolderRoleSettings(DataObjectBase Parent, bool ReadOnly)
        {
            return new ReportingFolderRoleSettings(Parent, ReadOnly);
        }

        /// <summary>
        /// History item for folder role settings, taking only its owner.
        /// </summary>
        protected internal virtual ReportingFolderRoleSettingHistory CreateReportingFolderRoleSettingHistory(DataObjectBase Parent)
        {
            return new ReportingFolderRoleSettingHistory(Parent);
        }

        /// <summary>
        /// Parameterless history collection for folder role settings.
        /// </summary>
        protected internal virtual ReportingFolderRoleSettingHistories CreateReportingFolderRoleSettingHistories()
        {
            return new ReportingFolderRoleSettingHistories();
        }

        /// <summary>
        /// ReportingFolderType item factory. This type has an item factory and a collection factory
        /// in this class, but no history pair.
        /// </summary>
        protected internal virtual ReportingFolderType CreateReportingFolderType(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ReportingFolderType(Parent, ReadOnly);
        }

        /// <summary>
        /// Collection of folder types, built under a DataObjectBase and closing this type's pair of
        /// factories.
        /// </summary>
        protected internal virtual ReportingFolderTypes CreateReportingFolderTypes(DataObjectBase Parent, bool ReadOnly)
        {
            return new ReportingFolderTypes(Parent, ReadOnly);
        }

        /// <summary>
        /// ReportingFolderUserPermission item, the user-level match for the folder role permission
        /// factory.
        /// </summary>
        protected internal virtual ReportingFolderUserPermission CreateReportingFolderUserPermission(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ReportingFolderUserPermission(Parent, ReadOnly);
        }

        /// <summary>
        /// Collection factory for folder user permissions.
        /// </summary>
        protected internal virtual ReportingFolderUserPermissions CreateReportingFolderUserPermissions(DataObjectBase Parent, bool ReadOnly)
        {
            return new ReportingFolderUserPermissions(Parent, ReadOnly);
        }

        /// <summary>
        /// History item for folder user permissions, with the owner as its only argument.
        /// </summary>
        protected internal virtual ReportingFolderUserPermissionHistory CreateReportingFolderUserPermissionHistory(DataObjectBase Parent)
        {
            return new ReportingFolderUserPermissionHistory(Parent);
        }

        /// <summary>
        /// History collection for folder user permissions, created with no arguments.
        /// </summary>
        protected internal virtual ReportingFolderUserPermissionHistories CreateReportingFolderUserPermissionHistories()
        {
            return new ReportingFolderUserPermissionHistories();
        }

        /// <summary>
        /// Item factory for ReportingFolderUserSetting, passing Parent and ReadOnly through.
        /// </summary>
        protected internal virtual ReportingFolderUserSetting CreateReportingFolderUserSetting(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ReportingFolderUserSetting(Parent, ReadOnly);
        }

        /// <summary>
        /// ReportingFolderUserSettings collection owned by a DataObjectBase.
        /// </summary>
        protected internal virtual ReportingFolderUserSettings CreateReportingFolderUserSettings(DataObjectBase Parent, bool ReadOnly)
        {
            return new ReportingFolderUserSettings(Parent, ReadOnly);
        }

        /// <summary>
        /// History item for folder user settings.
        /// </summary>
        protected internal virtual ReportingFolderUserSettingHistory CreateReportingFolderUserSettingHistory(DataObjectBase Parent)
        {
            return new ReportingFolderUserSettingHistory(Parent);
        }

        /// <summary>
        /// Parameterless history collection for folder user settings.
        /// </summary>
        protected internal virtual ReportingFolderUserSettingHistories CreateReportingFolderUserSettingHistories()
        {
            return new ReportingFolderUserSettingHistories();
        }

        /// <summary>
        /// ReportingJoinedUser item, tied to its containing DataCollectionBase.
        /// </summary>
        protected internal virtual ReportingJoinedUser CreateReportingJoinedUser(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ReportingJoinedUser(Parent, ReadOnly);
        }

        /// <summary>
        /// Collection of joined users, built under its owning object with ReadOnly forwarded.
        /// </summary>
        protected internal virtual ReportingJoinedUsers CreateReportingJoinedUsers(DataObjectBase Parent, bool ReadOnly)
        {
            return new ReportingJoinedUsers(Parent, ReadOnly);
        }

        /// <summary>
        /// History item for joined users, built from a single owner.
        /// </summary>
        protected internal virtual ReportingJoinedUserHistory CreateReportingJoinedUserHistory(DataObjectBase Parent)
        {
            return new ReportingJoinedUserHistory(Parent);
        }

        /// <summary>
        /// History collection for joined users, constructed without a parent.
        /// </summary>
        protected internal virtual ReportingJoinedUserHistories CreateReportingJoinedUserHistories()
        {
            return new ReportingJoinedUserHistories();
        }

        /// <summary>
        /// ReportingPOV item factory; both arguments reach the constructor unchanged.
        /// </summary>
        protected internal virtual ReportingPOV CreateReportingPOV(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ReportingPOV(Parent, ReadOnly);
        }

        /// <summary>
        /// ReportingPOVs collection, owned by a DataObjectBase.
        /// </summary>
        protected internal virtual ReportingPOVs CreateReportingPOVs(DataObjectBase Parent, bool ReadOnly)
        {
            return new ReportingPOVs(Parent, ReadOnly);
        }

        /// <summary>
        /// History item for ReportingPOV, with no ReadOnly parameter.
        /// </summary>
        protected internal virtual ReportingPOVHistory CreateReportingPOVHistory(DataObjectBase Parent)
        {
            return new ReportingPOVHistory(Parent);
        }

        /// <summary>
        /// Parameterless history collection for ReportingPOV.
        /// </summary>
        protected internal virtual ReportingPOVHistories CreateReportingPOVHistories()
        {
            return new ReportingPOVHistories();
        }

        /// <summary>
        /// Item factory for ReportingPOVAreaBackground.
        /// </summary>
        protected internal virtual ReportingPOVAreaBackground CreateReportingPOVAreaBackground(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ReportingPOVAreaBackground(Parent, ReadOnly);
        }

        /// <summary>
        /// Collection of POV area backgrounds, built under its owning object.
        /// </summary>
        protected internal virtual ReportingPOVAreaBackgrounds CreateReportingPOVAreaBackgrounds(DataObjectBase Parent, bool ReadOnly)
        {
            return new ReportingPOVAreaBackgrounds(Parent, ReadOnly);
        }

        /// <summary>
        /// History item for POV area backgrounds.
        /// </summary>
        protected internal virtual ReportingPOVAreaBackgroundHistory CreateReportingPOVAreaBackgroundHistory(DataObjectBase Parent)
        {
            return new ReportingPOVAreaBackgroundHistory(Parent);
        }

        /// <summary>
        /// History collection for POV area backgrounds, built with no arguments.
        /// </summary>
        protected internal virtual ReportingPOVAreaBackgroundHistories CreateReportingPOVAreaBackgroundHistories()
        {
            return new ReportingPOVAreaBackgroundHistories();
        }

        /// <summary>
        /// ReportingPOVLayout item, parented by its collection.
        /// </summary>
        protected internal virtual ReportingPOVLayout CreateReportingPOVLayout(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ReportingPOVLayout(Parent, ReadOnly);
        }

        /// <summary>
        /// Collection factory for ReportingPOVLayouts.
        /// </summary>
        protected internal virtual ReportingPOVLayouts CreateReportingPOVLayouts(DataObjectBase Parent, bool ReadOnly)
        {
            return new ReportingPOVLayouts(Parent, ReadOnly);
        }

        /// <summary>
        /// History item for POV layouts, taking only its owner.
        /// </summary>
        protected internal virtual ReportingPOVLayoutHistory CreateReportingPOVLayoutHistory(DataObjectBase Parent)
        {
            return new ReportingPOVLayoutHistory(Parent);
        }

        /// <summary>
        /// Parameterless history collection for POV layouts.
        /// </summary>
        protected internal virtual ReportingPOVLayoutHistories CreateReportingPOVLayoutHistories()
        {
            return new ReportingPOVLayoutHistories();
        }

        /// <summary>
        /// ReportingPOVLayoutMedia item factory, forwarding Parent and ReadOnly.
        /// </summary>
        protected internal virtual ReportingPOVLayoutMedia CreateReportingPOVLayoutMedia(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ReportingPOVLayoutMedia(Parent, ReadOnly);
        }

        /// <summary>
        /// ReportingPOVLayoutMedias collection under a DataObjectBase owner.
        /// </summary>
        protected internal virtual ReportingPOVLayoutMedias CreateReportingPOVLayoutMedias(DataObjectBase Parent, bool ReadOnly)
        {
            return new ReportingPOVLayoutMedias(Parent, ReadOnly);
        }

        /// <summary>
        /// History item for POV layout media.
        /// </summary>
        protected internal virtual ReportingPOVLayoutMediaHistory CreateReportingPOVLayoutMediaHistory(DataObjectBase Parent)
        {
            return new ReportingPOVLayoutMediaHistory(Parent);
        }

        /// <summary>
        /// History collection for POV layout media, created without a parent.
        /// </summary>
        protected internal virtual ReportingPOVLayoutMediaHistories CreateReportingPOVLayoutMediaHistories()
        {
            return new ReportingPOVLayoutMediaHistories();
        }

        /// <summary>
        /// Item factory for ReportingPOVSetting.
        /// </summary>
        protected internal virtual ReportingPOVSetting CreateReportingPOVSetting(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ReportingPOVSetting(Parent, ReadOnly);
        }

        /// <summary>
        /// ReportingPOVSettings collection, owned by a DataObjectBase with the flag passed through.
        /// </summary>
        protected internal virtual ReportingPOVSettings CreateReportingPOVSettings(DataObjectBase Parent, bool ReadOnly)
        {
            return new ReportingPOVSettings(Parent, ReadOnly);
        }

        /// <summary>
        /// History item for POV settings, built from its owner alone.
        /// </summary>
        protected internal virtual ReportingPOVSettingHistory CreateReportingPOVSettingHistory(DataObjectBase Parent)
        {
            return new ReportingPOVSettingHistory(Parent);
        }

        /// <summary>
        /// Empty-argument history collection for POV settings.
        /// </summary>
        protected internal virtual ReportingPOVSettingHistories CreateReportingPOVSettingHistories()
        {
            return new ReportingPOVSettingHistories();
        }

        /// <summary>
        /// ReportingReport item factory. Its signature includes a Guid parameter between Parent and
        /// ReadOnly, which any override must reproduce.
        /// </summary>
        protected internal virtual ReportingReport CreateReportingReport(DataCollectionBase Parent, Guid idIDReportingReportType, bool ReadOnly)
        {
            return new ReportingReport(Parent, ReadOnly);
        }

        /// <summary>
        /// ReportingReports collection, built under its owning DataObjectBase.
        /// </summary>
        protected internal virtual ReportingReports CreateReportingReports(DataObjectBase Parent, bool ReadOnly)
        {
            return new ReportingReports(Parent, ReadOnly);
        }

        /// <summary>
        /// History item for reports, with no ReadOnly argument.
        /// </summary>
        protected internal virtual ReportingReportHistory CreateReportingReportHistory(DataObjectBase Parent)
        {
            return new ReportingReportHistory(Parent);
        }

        /// <summary>
        /// Parameterless history collection for reports.
        /// </summary>
        protected internal virtual ReportingReportHistories CreateReportingReportHistories()
        {
            return new ReportingReportHistories();
        }

        /// <summary>
        /// ReportingReportPrint item, tied to its containing collection.
        /// </summary>
        protected internal virtual ReportingReportPrint CreateReportingReportPrint(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ReportingReportPrint(Parent, ReadOnly);
        }

        /// <summary>
        /// Collection of report prints owned by a DataObjectBase.
        /// </summary>
        protected internal virtual ReportingReportPrints CreateReportingReportPrints(DataObjectBase Parent, bool ReadOnly)
        {
            return new ReportingReportPrints(Parent, ReadOnly);
        }

        /// <summary>
        /// History item for report prints.
        /// </summary>
        protected internal virtual ReportingReportPrintHistory CreateReportingReportPrintHistory(DataObjectBase Parent)
        {
            return new ReportingReportPrintHistory(Parent);
        }

        /// <summary>
        /// History collection for report prints, constructed without arguments.
        /// </summary>
        protected internal virtual ReportingReportPrintHistories CreateReportingReportPrintHistories()
        {
            return new ReportingReportPrintHistories();
        }

        /// <summary>
        /// Item factory for ReportingReportRolePermission, passing both arguments through.
        /// </summary>
        protected internal virtual ReportingReportRolePermission CreateReportingReportRolePermission(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ReportingReportRolePermission(Parent, ReadOnly);
        }

        /// <summary>
        /// Collection of report role permissions.
        /// </summary>
        protected internal virtual ReportingReportRolePermissions CreateReportingReportRolePermissions(DataObjectBase Parent, bool ReadOnly)
        {
            return new ReportingReportRolePermissions(Parent, ReadOnly);
        }

        /// <summary>
        /// History item for report role permissions, taking a single owner.
        /// </summary>
        protected internal virtual ReportingReportRolePermissionHistory CreateReportingReportRolePermissionHistory(DataObjectBase Parent)
        {
            return new ReportingReportRolePermissionHistory(Parent);
        }

        /// <summary>
        /// Parameterless history collection for report role permissions.
        /// </summary>
        protected internal virtual ReportingReportRolePermissionHistories CreateReportingReportRolePermissionHistories()
        {
            return new ReportingReportRolePermissionHistories();
        }

        /// <summary>
        /// ReportingReportRoleSetting item factory.
        /// </summary>
        protected internal virtual ReportingReportRoleSetting CreateReportingReportRoleSetting(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ReportingReportRoleSetting(Parent, ReadOnly);
        }

        /// <summary>
        /// ReportingReportRoleSettings collection under its owning object.
        /// </summary>
        protected internal virtual ReportingReportRoleSettings CreateReportingReportRoleSettings(DataObjectBase Parent, bool ReadOnly)
        {
            return new ReportingReportRoleSettings(Parent, ReadOnly);
        }

        /// <summary>
        /// History item for report role settings.
        /// </summary>
        protected internal virtual ReportingReportRoleSettingHistory CreateReportingReportRoleSettingHistory(DataObjectBase Parent)
        {
            return new ReportingReportRoleSettingHistory(Parent);
        }

        /// <summary>
        /// History collection for report role settings, built without a parent.
        /// </summary>
        protected internal virtual ReportingReportRoleSettingHistories CreateReportingReportRoleSettingHistories()
        {
            return new ReportingReportRoleSettingHistories();
        }

        /// <summary>
        /// ReportingReportScript item, parented by the collection that will contain it.
        /// </summary>
        protected internal virtual ReportingReportScript CreateReportingReportScript(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ReportingReportScript(Parent, ReadOnly);
        }

        /// <summary>
        /// Collection of report scripts, with ReadOnly forwarded.
        /// </summary>
        protected internal virtual ReportingReportScripts CreateReportingReportScripts(DataObjectBase Parent, bool ReadOnly)
        {
            return new ReportingReportScripts(Parent, ReadOnly);
        }

        /// <summary>
        /// History item for report scripts.
        /// </summary>
        protected internal virtual ReportingReportScriptHistory CreateReportingReportScriptHistory(DataObjectBase Parent)
        {
            return new ReportingReportScriptHistory(Parent);
        }

        /// <summary>
        /// Empty-argument history collection for report scripts.
        /// </summary>
        protected internal virtual ReportingReportScriptHistories CreateReportingReportScriptHistories()
        {
            return new ReportingReportScriptHistories();
        }

        /// <summary>
        /// ReportingReportType item factory. Like ReportingFolderType, this type has item and
        /// collection factories here but no history pair.
        /// </summary>
        protected internal virtual ReportingReportType CreateReportingReportType(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ReportingReportType(Parent, ReadOnly);
        }

        /// <summary>
        /// Collection of report types, owned by a DataObjectBase.
        /// </summary>
        protected internal virtual ReportingReportTypes CreateReportingReportTypes(DataObjectBase Parent, bool ReadOnly)
        {
            return new ReportingReportTypes(Parent, ReadOnly);
        }

        /// <summary>
        /// Item factory for ReportingReportUserPermission.
        /// </summary>
        protected internal virtual ReportingReportUserPermission CreateReportingReportUserPermission(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ReportingReportUserPermission(Parent, ReadOnly);
        }

        /// <summary>
        /// ReportingReportUserPermissions collection built under its owner.
        /// </summary>
        protected internal virtual ReportingReportUserPermissions CreateReportingReportUserPermissions(DataObjectBase Parent, bool ReadOnly)
        {
            return new ReportingReportUserPermissions(Parent, ReadOnly);
        }

        /// <summary>
        /// History item for report user permissions, taking only its owner.
        /// </summary>
        protected internal virtual ReportingReportUserPermissionHistory CreateReportingReportUserPermissionHistory(DataObjectBase Parent)
        {
            return new ReportingReportUserPermissionHistory(Parent);
        }

        /// <summary>
        /// Parameterless history collection for report user permissions.
        /// </summary>
        protected internal virtual ReportingReportUserPermissionHistories CreateReportingReportUserPermissionHistories()
        {
            return new ReportingReportUserPermissionHistories();
        }

        /// <summary>
        /// ReportingReportUserSetting item, forwarding Parent and ReadOnly.
        /// </summary>
        protected internal virtual ReportingReportUserSetting CreateReportingReportUserSetting(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ReportingReportUserSetting(Parent, ReadOnly);
        }

        /// <summary>
        /// Collection of report user settings.
        /// </summary>
        protected internal virtual ReportingReportUserSettings CreateReportingReportUserSettings(DataObjectBase Parent, bool ReadOnly)
        {
            return new ReportingReportUserSettings(Parent, ReadOnly);
        }

        /// <summary>
        /// History item for report user settings.
        /// </summary>
        protected internal virtual ReportingReportUserSettingHistory CreateReportingReportUserSettingHistory(DataObjectBase Parent)
        {
            return new ReportingReportUserSettingHistory(Parent);
        }

        /// <summary>
        /// History collection for report user settings, built with no arguments.
        /// </summary>
        protected internal virtual ReportingReportUserSettingHistories CreateReportingReportUserSettingHistories()
        {
            return new ReportingReportUserSettingHistories();
        }

        /// <summary>
        /// ReportingReportVariable item factory.
        /// </summary>
        protected internal virtual ReportingReportVariable CreateReportingReportVariable(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ReportingReportVariable(Parent, ReadOnly);
        }

        /// <summary>
        /// ReportingReportVariables collection owned by a DataObjectBase.
        /// </summary>
        protected internal virtual ReportingReportVariables CreateReportingReportVariables(DataObjectBase Parent, bool ReadOnly)
        {
            return new ReportingReportVariables(Parent, ReadOnly);
        }

        /// <summary>
        /// History item for report variables.
        /// </summary>
        protected internal virtual ReportingReportVariableHistory CreateReportingReportVariableHistory(DataObjectBase Parent)
        {
            return new ReportingReportVariableHistory(Parent);
        }

        /// <summary>
        /// Parameterless history collection for report variables.
        /// </summary>
        protected internal virtual ReportingReportVariableHistories CreateReportingReportVariableHistories()
        {
            return new ReportingReportVariableHistories();
        }

        /// <summary>
        /// ReportingReportVariableVar item, tied to its containing collection.
        /// </summary>
        protected internal virtual ReportingReportVariableVar CreateReportingReportVariableVar(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ReportingReportVariableVar(Parent, ReadOnly);
        }

        /// <summary>
        /// Collection factory for ReportingReportVariableVars, with ReadOnly passed through.
        /// </summary>
        protected internal virtual ReportingReportVariableVars CreateReportingReportVariableVars(DataObjectBase Parent, bool ReadOnly)
        {
            return new ReportingReportVariableVars(Parent, ReadOnly);
        }

        /// <summary>
        /// History item for ReportingReportVariableVar, built from its owner.
        /// </summary>
        protected internal virtual ReportingReportVariableVarHistory CreateReportingReportVariableVarHistory(DataObjectBase Parent)
        {
            return new ReportingReportVariableVarHistory(Parent);
        }

        /// <summary>
        /// History collection for ReportingReportVariableVar, constructed without a parent.
        /// </summary>
        protected internal virtual ReportingReportVariableVarHistories CreateReportingReportVariableVarHistories()
        {
            return new ReportingReportVariableVarHistories();
        }

        /// <summary>
        /// ReportingScript item factory, forwarding both arguments unchanged.
        /// </summary>
        protected internal virtual ReportingScript CreateReportingScript(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ReportingScript(Parent, ReadOnly);
        }

        /// <summary>
        /// ReportingScripts collection under a DataObjectBase owner.
        /// </summary>
        protected internal virtual ReportingScripts CreateReportingScripts(DataObjectBase Parent, bool ReadOnly)
        {
            return new ReportingScripts(Parent, ReadOnly);
        }

        /// <summary>
        /// History item for scripts.
        /// </summary>
        protected internal virtual ReportingScriptHistory CreateReportingScriptHistory(DataObjectBase Parent)
        {
            return new ReportingScriptHistory(Parent);
        }

        /// <summary>
        /// Empty-argument history collection for scripts.
        /// </summary>
        protected internal virtual ReportingScriptHistories CreateReportingScriptHistories()
        {
            return new ReportingScriptHistories();
        }

        /// <summary>
        /// ReportingScriptEvent item. This type, like the other type lists, gets only item and
        /// collection factories here.
        /// </summary>
        protected internal virtual ReportingScriptEvent CreateReportingScriptEvent(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ReportingScriptEvent(Parent, ReadOnly);
        }

        /// <summary>
        /// Collection of script events, owned by a DataObjectBase.
        /// </summary>
        protected internal virtual ReportingScriptEvents CreateReportingScriptEvents(DataObjectBase Parent, bool ReadOnly)
        {
            return new ReportingScriptEvents(Parent, ReadOnly);
        }

        /// <summary>
        /// ReportingScriptLanguage item factory, with no history counterpart in this class.
        /// </summary>
        protected internal virtual ReportingScriptLanguage CreateReportingScriptLanguage(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ReportingScriptLanguage(Parent, ReadOnly);
        }

        /// <summary>
        /// Collection of script languages, built under its owning object.
        /// </summary>
        protected internal virtual ReportingScriptLanguages CreateReportingScriptLanguages(DataObjectBase Parent, bool ReadOnly)
        {
            return new ReportingScriptLanguages(Parent, ReadOnly);
        }

        /// <summary>
        /// Item factory for ReportingTaskListview.
        /// </summary>
        protected internal virtual ReportingTaskListview CreateReportingTaskListview(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ReportingTaskListview(Parent, ReadOnly);
        }

        /// <summary>
        /// ReportingTaskListviews collection with its owner and ReadOnly flag.
        /// </summary>
        protected internal virtual ReportingTaskListviews CreateReportingTaskListviews(DataObjectBase Parent, bool ReadOnly)
        {
            return new ReportingTaskListviews(Parent, ReadOnly);
        }

        /// <summary>
        /// History item for task listviews.
        /// </summary>
        protected internal virtual ReportingTaskListviewHistory CreateReportingTaskListviewHistory(DataObjectBase Parent)
        {
            return new ReportingTaskListviewHistory(Parent);
        }

        /// <summary>
        /// Parameterless history collection for task listviews.
        /// </summary>
        protected internal virtual ReportingTaskListviewHistories CreateReportingTaskListviewHistories()
        {
            return new ReportingTaskListviewHistories();
        }

        /// <summary>
        /// ReportingTaskPOV item, parented by its containing collection.
        /// </summary>
        protected internal virtual ReportingTaskPOV CreateReportingTaskPOV(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ReportingTaskPOV(Parent, ReadOnly);
        }

        /// <summary>
        /// Collection of task POVs owned by a DataObjectBase.
        /// </summary>
        protected internal virtual ReportingTaskPOVs CreateReportingTaskPOVs(DataObjectBase Parent, bool ReadOnly)
        {
            return new ReportingTaskPOVs(Parent, ReadOnly);
        }

        /// <summary>
        /// History item for task POVs, built from a single owner.
        /// </summary>
        protected internal virtual ReportingTaskPOVHistory CreateReportingTaskPOVHistory(DataObjectBase Parent)
        {
            return new ReportingTaskPOVHistory(Parent);
        }

        /// <summary>
        /// History collection for task POVs, created with no arguments.
        /// </summary>
        protected internal virtual ReportingTaskPOVHistories CreateReportingTaskPOVHistories()
        {
            return new ReportingTaskPOVHistories();
        }

        /// <summary>
        /// ReportingTaskReport item factory, forwarding Parent and ReadOnly.
        /// </summary>
        protected internal virtual ReportingTaskReport CreateReportingTaskReport(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ReportingTaskReport(Parent, ReadOnly);
        }

        /// <summary>
        /// ReportingTaskReports collection under its owning object.
        /// </summary>
        protected internal virtual ReportingTaskReports CreateReportingTaskReports(DataObjectBase Parent, bool ReadOnly)
        {
            return new ReportingTaskReports(Parent, ReadOnly);
        }

        /// <summary>
        /// History item for task reports.
        /// </summary>
        protected internal virtual ReportingTaskReportHistory CreateReportingTaskReportHistory(DataObjectBase Parent)
        {
            return new ReportingTaskReportHistory(Parent);
        }

        /// <summary>
        /// Parameterless history collection for task reports.
        /// </summary>
        protected internal virtual ReportingTaskReportHistories CreateReportingTaskReportHistories()
        {
            return new ReportingTaskReportHistories();
        }

        /// <summary>
        /// ReportingType item factory, the last item and collection pair in the class, again with
        /// no history methods.
        /// </summary>
        protected internal virtual ReportingType CreateReportingType(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ReportingType(Parent, ReadOnly);
        }

        /// <summary>
        /// Collection of reporting types, built under a DataObjectBase with ReadOnly passed
        /// through.
        /// </summary>
        protected internal virtual ReportingTypes CreateReportingTypes(DataObjectBase Parent, bool ReadOnly)
        {
            return new ReportingTypes(Parent, ReadOnly);
        }
    }
}
