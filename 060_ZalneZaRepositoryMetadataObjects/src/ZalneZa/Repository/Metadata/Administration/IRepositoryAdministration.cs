/*
 * Gathers the administrative surface of a repository. It exposes the metadata and database
 * interfaces, history, the SSO link and the SSO object collections. It also covers password
 * handling, protocol entries, checked-out object listings, renumbering, and export, import and
 * copy of repository and SSO content. The designer exchange methods pass an Alea and an
 * ApplicationBookingStore along with a file path.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Administration;
using ZalneZa.Repository.Metadata.Administration.Objects;
using ZalneZa.Repository.Metadata.Objects;
using System.Collections.Generic;
using System.IO;

namespace ZalneZa.Repository.Metadata.Administration
{
    public interface IRepositoryAdministration : ITypedServiceProvider
    {
        IRepositoryMetadata Metadata { get; }

        IDatabaseInterface CurrentDatabaseInterface { get; }

        IEnumerable<IDatabaseInterface> DatabaseInterfaces { get; }

        IMetadataHistory History { get; }

        ISsoLink SsoLink { get; }

        ISsoProvidersEx SsoProviders { get; }

        SsoManualGroups ManualGroups { get; }

        SsoManualUsers ManualUsers { get; }

        SsoCustomGroups CustomGroups { get; }

        SsoCustomUsers CustomUsers { get; }

        SsoRoles SsoRoles { get; }

        SsoPropertyDefinitionSets SsoPropertyDefinitionSets { get; }

        RepositoryRoles RepositoryRoles { get; }

        SsoPermissions SsoPermissions { get; }

        SsoSetting SsoSettings { get; }

        void TransferAuthenticationObjectsToAuthorizationObjects();

        /// <summary>
        /// The member is identified by its SSO identifier string, and the object type selects which
        /// kind of authorization object receives it.
        /// </summary>
        void TransferSsoMemberAuthenticationObjectToAuthorizationObject(string ssoMemberIdentifier, ObjectDescriptor objectType);

        void SynchronizeAuthorizationObjectsWithSso();

        /// <summary>
        /// The callback defaults to null, so callers may leave it out. When one is given, it is an
        /// IPasswordCallback, the same hook type that IRepositoryMetadata.ChangePassword takes.
        /// </summary>
        bool ChangePassword(SsoManualUser manualUser, string newPassword, IPasswordCallback callback = null);

        /// <summary>
        /// This overload validates by user name. The optional UserSecuritySettings defaults to
        /// null. The next overload takes a manual SSO user object instead.
        /// </summary>
        void ValidatePassword(string userName, string password, UserSecuritySettings settings = null);

        void ValidatePassword(SsoManualUser manualUser, string password);

        void ProtocolAction(string group, string description);

        /// <summary>
        /// Format-string variant of the protocol entry: the values are passed as a params array
        /// alongside the format.
        /// </summary>
        void ProtocolAction(string group, string format, params object[] values);

        ProtocolData[] GetProtocols(string[] modules);

        List<ObsoleteUserOrGroup> GetObsoleteUsersAndGroups();

        List<UserOrGroupAuthorizationObject> GetUserAndGroupAuthorizationObjects();

        UserOrGroupAuthorizationObject GetUserOrGroupAuthorizationObject(string userOrGroupName);

        /// <summary>
        /// The sortByUser flag selects the ordering of the returned checked-out objects. The
        /// project variant below narrows the list to one project id.
        /// </summary>
        ICheckedOutObjects GetCheckedOutObjects(bool sortByUser);

        ICheckedOutObjects GetProjectCheckedOutObjects(ObjectId projectId);

        void ReorganizeObjectNumbering();


        Stream ExportRepository(string comment = null);

        Stream ExportSso(string comment = null);

        /// <summary>
        /// Three independent flags control whether existing content is replaced, whether SSO
        /// drivers are replaced and whether user settings are kept. ImportSso takes the first two
        /// but has no user-settings flag.
        /// </summary>
        void ImportRepository(Stream importData, bool replaceContent, bool replaceSsoDrivers, bool keepUserSettings);

        void ImportSso(Stream importData, bool replaceContent, bool replaceSsoDrivers);

        void CopyRepository(IRepositoryMetadata targetRepository, bool keepUserSettings);

        void CopySso(IRepositoryMetadata targetRepository);

        void ExportDataForDesigner(Alea alea, ApplicationBookingStore store, string exportFilepath);

        /// <summary>
        /// Takes a separate TransferOperation for each of four areas, so each can be handled
        /// differently. It returns a bool, as do the CopyAll and ReplaceAll variants below, which
        /// take no per-area operations.
        /// </summary>
        bool ImportDataForDesigner(Alea alea, ApplicationBookingStore store, TransferOperation ssoTransferOperation, TransferOperation cosTransferOperation, TransferOperation apmTransferOperation, TransferOperation absTransferOperation, string importFile, bool alwaysUpdatePassword);

        bool ImportDataForDesignerCopyAll(Alea alea, ApplicationBookingStore store, string importFile, bool alwaysUpdatePassword);

        bool ImportDataForDesignerReplaceAll(Alea alea, ApplicationBookingStore store, string importFile, bool alwaysUpdatePassword);
    }
}
