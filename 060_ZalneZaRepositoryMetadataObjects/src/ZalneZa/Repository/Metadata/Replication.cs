#region Using Directives

using System;
using System.IO;
using System.Linq;

using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Replication;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Administration;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.Initializer;
using ZalneZa.Common.Validation;

using Audit = ZalneZa.Repository.Metadata.Audit ;
using ZalneZa.Common;
using ZalneZa.Common.Application;

#endregion Using Directives

namespace ZalneZa.Repository.Metadata {
   /// <summary>
   /// Defines methods to acquire object replication.
   /// </summary>
   static class Replication {
      /// <summary>
      /// Exports a whole repository.
      /// </summary>
      /// <param name="metadata">The metadata interface to the repository.</param>
      /// <param name="comment">A comment to describe the exported data.</param>
      /// <returns>A stream of the exported data.</returns>
      public static Stream ExportRepository(IRepositoryMetadata metadata, string comment) {
         ArgumentValidator.IsNotNull("metadata", metadata);
         CheckPermissions(metadata.Repository, PermissionID.RepositoryPermission.AdministerCOS, PermissionID.SsoPermission.AdministerSSO);

         ReplicationConfiguration parameters = new ReplicationConfiguration();
         parameters.RepositoryId = metadata.Repository.Registration.Id;
         parameters.Area = ReplicationArea.All;
         parameters.ParentId = ObjectId.Empty;
         // Audit and timeout settings are carried only by full-repository export and copy.
         parameters.AuditSetting = metadata.Repository.AuditActive;
         parameters.CommandTimeout = metadata.Repository.CommandTimeout;

         return ExecuteExport(metadata, parameters);
      }

      /// <summary>
      /// Exports the sso organization.
      /// </summary>
      /// <param name="metadata">The metadata interface to the repository.</param>
      /// <param name="comment">A comment to describe the exported data.</param>
      /// <returns>A stream of the exported data.</returns>
      public static Stream ExportSso(IRepositoryMetadata metadata, string comment) {
         ArgumentValidator.IsNotNull("metadata", metadata);
         CheckPermissions(metadata.Repository, PermissionID.SsoPermission.AdministerSSO);

         ReplicationConfiguration parameters = new ReplicationConfiguration();
         parameters.RepositoryId = metadata.Repository.Registration.Id;
         parameters.Area = ReplicationArea.SingleSignOn;
         parameters.ParentId = ObjectId.Empty;

         return ExecuteExport(metadata, parameters);
      }

      /// <summary>
      /// Exports projects.
      /// </summary>
      /// <param name="metadata">The metadata interface to the repository.</param>
      /// <param name="comment">A comment to describe the exported data.</param>
      /// <returns>A stream of the exported data.</returns>
      public static Stream ExportProjects(IRepositoryMetadata metadata, string comment) {
         ArgumentValidator.IsNotNull("metadata", metadata);
         CheckPermissions(metadata.Repository, PermissionID.RepositoryPermission.AdministerCOS);

         ReplicationConfiguration parameters = new ReplicationConfiguration();
         parameters.RepositoryId = metadata.Repository.Registration.Id;
         parameters.Area = ReplicationArea.Metadata;
         parameters.ParentId = ObjectId.Empty;
         // The object list holds every project of the source repository as an id and name pair.
         parameters.AddObjects(metadata.Projects.Select(item => new Tuple<ObjectId, string>(item.Id, item.Name)), ObjectDescriptors.Project);

         return ExecuteExport(metadata, parameters);
      }

      /// <summary>
      /// Exports shared media.
      /// </summary>
      /// <param name="metadata">The metadata interface to the repository.</param>
      /// <param name="project">The project to export shared media from.</param>
      /// <param name="comment">A comment to describe the exported data.</param>
      /// <returns>A stream of the exported data.</returns>
      public static Stream ExportSharedMedia(IRepositoryMetadata metadata, Project project, string comment) {
         ArgumentValidator.IsNotNull("metadata", metadata);
         ArgumentValidator.IsNotNull("project", project);
         project.CheckPermission(typeof(Replication), PermissionTypeID.ObjectPermission, PermissionID.ObjectPermission.Edit);

         ReplicationConfiguration parameters = new ReplicationConfiguration();
         parameters.RepositoryId = metadata.Repository.Registration.Id;
         parameters.Area = ReplicationArea.ProjectSharedMedia;
         parameters.ParentId = project.Id;
         parameters.ParentTypePacket = ObjectDescriptors.Project;
         // With AllObjects set, the listed shared media are exported as a whole library.
         parameters.AllObjects = true;
         parameters.AddObjects(project.ProjectSharedMedias.Select(item => new Tuple<ObjectId, string>(item.Id, item.Name)), ObjectDescriptors.ProjectSharedMedia);

         return ExecuteExport(metadata, parameters);
      }

      /// <summary>
      /// Exports an individual object.
      /// </summary>
      /// <param name="metadata">The metadata interface to the repository.</param>
      /// <param name="dataObject">The object being replicated.</param>
      /// <param name="comment">A comment to describe the exported data.</param>
      /// <returns>A stream of the exported data.</returns>
      public static Stream ExportObject(IRepositoryMetadata metadata, DataObjectBase dataObject, string comment) {
         ArgumentValidator.IsNotNull("metadata", metadata);
         ArgumentValidator.IsNotNull("dataObject", dataObject);
         CheckObjectPermission(dataObject, PermissionTypeID.ObjectPermission, PermissionID.ObjectPermission.Edit);

         ReplicationConfiguration parameters = new ReplicationConfiguration();
         parameters.RepositoryId = metadata.Repository.Registration.Id;
         parameters.Area = ReplicationArea.Objects;
         // The name is taken from GetObjectName, so for objects other than projects and aleas it
         // is empty.
         parameters.AddObject(dataObject.Id, GetObjectName(dataObject), dataObject.GetObjectType());
         parameters.ObjectName = GetObjectName(dataObject);
         parameters.AllObjects = true;

         return ExecuteExport(metadata, parameters);
      }

      #region Import Extensions

      /// <summary>
      /// Imports data into the repository. Replaces the repository content, roles, configured sso-authentication and registration settings.
      /// </summary>
      /// <param name="metadata">The metadata interface to the repository.</param>
      /// <param name="replicationData">The data being replicated.</param>
      /// <param name="replaceContent">Indicates whether to replace the repository content.</param>
      /// <param name="replaceSsoDrivers">Indicates whether to replace the repository sso configuration.</param>
      /// <param name="keepUserSettings">Indicates whether to keep user-specific settings (e.g. for preferences, personalization or facet-filters).</param>
      public static void ImportRepository(IRepositoryMetadata metadata, Stream replicationData, bool replaceContent, bool replaceSsoDrivers, bool keepUserSettings) {
         ArgumentValidator.IsNotNull("metadata", metadata);
         ArgumentValidator.IsNotNull("replicationData", replicationData);
         CheckPermissions(metadata.Repository, PermissionID.RepositoryPermission.AdministerCOS, PermissionID.SsoPermission.AdministerSSO);
         ReplicationConfiguration parameters = new ReplicationConfiguration();
         parameters.Area = ReplicationArea.All;
         parameters.RepositoryId = metadata.Repository.Registration.Id;
         parameters.ParentId = ObjectId.Empty;
         parameters.OverwriteContent = replaceContent;
         parameters.ReplaceSsoDrivers = replaceSsoDrivers;
         parameters.KeepUserSettings = keepUserSettings;
         // AllObjects stays false for area imports, so the import covers the area rather than a
         // chosen object list.
         parameters.AllObjects = false;
         ExecuteImport(metadata, replicationData, parameters);

         AuditAreaImported(metadata, parameters, Audit.AuditImportLevel.Repository);

         // Obsolete role assignments are removed only after a full or sso import, because only
         // those areas bring in roles.
         RemoveObsoleteRoleAssignments(metadata);
      }

      /// <summary>
      /// Imports data into the repository. Replaces the sso-organization and registration settings.
      /// </summary>
      /// <param name="metadata">The metadata interface to the repository.</param>
      /// <param name="replicationData">The data being replicated.</param>
      /// <param name="replaceContent">Indicates whether to replace the repository content.</param>
      /// <param name="replaceSsoDrivers">Indicates whether to replace the repository sso configuration.</param>
      public static void ImportSso(IRepositoryMetadata metadata, Stream replicationData, bool replaceContent, bool replaceSsoDrivers) {
         ArgumentValidator.IsNotNull("metadata", metadata);
         ArgumentValidator.IsNotNull("replicationData", replicationData);
         CheckPermissions(metadata.Repository, PermissionID.SsoPermission.AdministerSSO);

         ReplicationConfiguration parameters = new ReplicationConfiguration();
         parameters.Area = ReplicationArea.SingleSignOn;
         parameters.RepositoryId = metadata.Repository.Registration.Id;
         parameters.ParentId = ObjectId.Empty;
         parameters.OverwriteContent = replaceContent;
         parameters.ReplaceSsoDrivers = replaceSsoDrivers;
         parameters.AllObjects = false;
         ExecuteImport(metadata, replicationData, parameters);

         AuditAreaImported(metadata, parameters, Audit.AuditImportLevel.UserManagement);

         RemoveObsoleteRoleAssignments(metadata);
      }

     /// <summary>
     /// Imports data into the repository. Adds or updates the projects and dependent objects.
     /// </summary>
     /// <param name="metadata">The metadata interface to the repository.</param>
     /// <param name="replicationData">The data being replicated.</param>
     /// <param name="replaceContent">Indicates whether to replace the repository content.</param>
     /// <param name="keepUserSettings">Indicates whether to keep user-specific settings (e.g. for preferences, personalization or facet-filters).</param>
      public static void ImportProjects(IRepositoryMetadata metadata, Stream replicationData, bool replaceContent, bool keepUserSettings) {
         ArgumentValidator.IsNotNull("metadata", metadata);
         ArgumentValidator.IsNotNull("replicationData", replicationData);
         CheckPermissions(metadata.Repository, PermissionID.RepositoryPermission.AdministerCOS);

         ReplicationConfiguration parameters = new ReplicationConfiguration();
         parameters.Area = ReplicationArea.Metadata;
         parameters.RepositoryId = metadata.Repository.Registration.Id;
         parameters.ParentId = ObjectId.Empty;
         parameters.OverwriteContent = replaceContent;
         parameters.KeepUserSettings = keepUserSettings;
         parameters.AllObjects = false;

         IReplicationDataReader importReader = CommonReplication.GetReplicationDataReader(replicationData);
         try {
           // The reader is opened only to learn which projects the file holds. Clearing stream
           // ownership keeps its disposal from closing the stream that ExecuteImport reads next.
           importReader.IsStreamOwner = false;

           ExecuteImport(metadata, replicationData, parameters);

           AuditProjectsImported(metadata, parameters, importReader.Information);

           // The user is resolved after the import, from the ticket that was authenticated again
           // against the imported data.
           UserAuthentication user = ((Repository)metadata.Repository).Data.AuthenticateTicket(metadata.Ticket).UserAuthentication;

           // Role fixing uses the project names recorded in the import file. A project whose name
           // no longer matches one in the repository is skipped in FixObjectRolesAssignments.
           foreach(ReplicationObjectInfo importedProject in importReader.Information.Objects) {
             FixObjectRolesAssignments(user.User, metadata, null, importedProject.Name, importedProject.MetadataType);
         }
         }
         finally {
           // The reader is disposed in every case, but because it does not own the stream, the
           // caller's stream stays open after the import.
           if (importReader != null)
             importReader.Dispose();
         }
      }

      /// <summary>
      /// Imports data into the repository. Adds or updates the shared media library of a project.
      /// </summary>
      /// <param name="metadata">The metadata interface to the repository.</param>
      /// <param name="replicationData">The data being replicated.</param>
      /// <param name="project">The project in which to import shared media.</param>
      /// <param name="replaceContent">Indicates whether to replace the repository content.</param>
      public static void ImportSharedMedia(IRepositoryMetadata metadata, Stream replicationData, Project project, bool replaceContent) {
         ArgumentValidator.IsNotNull("metadata", metadata);
         ArgumentValidator.IsNotNull("replicationData", replicationData);
         ArgumentValidator.IsNotNull("project", project);
         CheckObjectPermission(project, PermissionTypeID.ObjectPermission, PermissionID.ObjectPermission.Edit);

         ReplicationConfiguration parameters = new ReplicationConfiguration();
         parameters.Area = ReplicationArea.ProjectSharedMedia;
         parameters.RepositoryId = metadata.Repository.Registration.Id;
         parameters.ParentId = project.Id;
         parameters.ParentTypePacket = ObjectDescriptors.Project;
         parameters.OverwriteContent = replaceContent;
         // Shared media are matched by name and may collide with existing items, hence fresh ids
         // on every import.
         parameters.GenerateNewIds = true; // always generate new ids (name may already exist)
         parameters.AllObjects = true;
         ExecuteImport(metadata, replicationData, parameters);
      }

      /// <summary>
      /// Imports an individual object.
      /// </summary>
      /// <param name="metadata">The metadata interface to the repository.</param>
      /// <param name="replicationData">The data being replicated.</param>
      /// <param name="parentObject">The parent of the object to be imported as its new child.</param>
      /// <param name="newObjectName">An alternative name for the new object.</param>
      /// <param name="newIds">Indicates whether to replace the ids of the object data with new ids.</param>
      public static void ImportObject(IRepositoryMetadata metadata, Stream replicationData, DataObjectBase parentObject, string newObjectName, bool newIds) {
         ArgumentValidator.IsNotNull("metadata", metadata);
         ArgumentValidator.IsNotNull("replicationData", replicationData);
         // A top-level import creates a project, which needs both repository administration and
         // insert-project rights. Under a parent, only edit rights on the parent are needed.
         if (parentObject == null) {
           CheckPermissions(metadata.Repository, PermissionID.RepositoryPermission.AdministerCOS);
           CheckPermissions(metadata.Repository, PermissionID.RepositoryPermission.InsertProject);
         }
         else {
           CheckObjectPermission(parentObject, PermissionTypeID.ObjectPermission, PermissionID.ObjectPermission.Edit);
         }
         ReplicationConfiguration parameters = new ReplicationConfiguration();
         parameters.Area = ReplicationArea.Objects;
         parameters.RepositoryId = metadata.Repository.Registration.Id;
         // An empty id and a null type mark the repository root as the parent.
         parameters.ParentId = parentObject != null ? parentObject.Id : ObjectId.Empty;
         parameters.ParentTypePacket = parentObject != null ? parentObject.GetObjectType() : null;
         parameters.NewObjectName = newObjectName;
         parameters.GenerateNewIds = newIds;
         parameters.AllObjects = true;

         IReplicationDataReader importReader = CommonReplication.GetReplicationDataReader(replicationData);
         try {
           // The reader must not own the stream: ExecuteImport reads the same stream afterwards,
           // and disposing the reader in the finally block must leave it open.
           importReader.IsStreamOwner = false;

           ExecuteImport(metadata, replicationData, parameters);

           if (parentObject == null) {
             // Without a parent, the import is audited at project level. Under a parent, it is
             // audited at olap level against the parent when that parent is a project, otherwise
             // against none.
             AuditObjectImported(metadata, null, newObjectName,Audit.AuditImportLevel.Project,Audit.AuditImportMode.New);           
           }
           else {
             AuditObjectImported(metadata, parentObject as Project, newObjectName,Audit.AuditImportLevel.Olap,Audit.AuditImportMode.New);
           }

           // Role fixing needs at least one object in the file. When the stream describes none,
           // the object is imported and audited without role fixing.
           if (importReader.Information.Objects.Any()) {
             UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(metadata.Repository.Registration.Id);
             // A supplied new name wins over the name stored in the file, because the object was
             // imported under that new name.
             string importedObjectName = newObjectName ?? importReader.Information.Objects.First().Name;
             string importedMetadataType = importReader.Information.Objects.First().MetadataType;

             FixObjectRolesAssignments(user, metadata, parentObject, importedObjectName, importedMetadataType);
           }
         }
         finally {
           if (importReader != null)
             importReader.Dispose();
         }
      }

      #endregion Import Extensions

      #region Copy Extensions

      /// <summary>
      /// Copies a repository to another.
      /// </summary>
      /// <param name="metadata">The metadata interface to the repository.</param>
      /// <param name="targetMetadata">The metadata interface to the target repository.</param>
      /// <param name="keepUserSettings">Indicates whether to keep user-specific settings (e.g. for preferences, personalization or facet-filters).</param>
      public static void CopyRepository(IRepositoryMetadata metadata, IRepositoryMetadata targetMetadata, bool keepUserSettings) {
         ArgumentValidator.IsNotNull("metadata", metadata);
         ArgumentValidator.IsNotNull("targetMetadata", targetMetadata);
         CheckPermissions(metadata.Repository, PermissionID.RepositoryPermission.AdministerCOS, PermissionID.SsoPermission.AdministerSSO);
         CheckPermissions(targetMetadata.Repository, PermissionID.RepositoryPermission.AdministerCOS, PermissionID.SsoPermission.AdministerSSO);

         ReplicationConfiguration parameters = new ReplicationConfiguration();
         parameters.Area = ReplicationArea.All;
         parameters.RepositoryId = metadata.Repository.Registration.Id;
         parameters.ParentId = ObjectId.Empty;
         parameters.KeepUserSettings = keepUserSettings;
         parameters.OverwriteContent = true;
         parameters.ReplaceSsoDrivers = true;
         parameters.AllObjects = false;
         parameters.AuditSetting = metadata.Repository.AuditActive;
         parameters.CommandTimeout = metadata.Repository.CommandTimeout;
         ExecuteCopy(metadata, targetMetadata, parameters);
      }

      /// <summary>
      /// Copies a sso organization from one repository to another.
      /// </summary>
      /// <param name="metadata">The metadata interface to the repository.</param>
      /// <param name="targetMetadata">The metadata interface to the target repository.</param>
      public static void CopySso(IRepositoryMetadata metadata, IRepositoryMetadata targetMetadata) {
         ArgumentValidator.IsNotNull("metadata", metadata);
         ArgumentValidator.IsNotNull("targetMetadata", targetMetadata);
         CheckPermissions(metadata.Repository, PermissionID.SsoPermission.AdministerSSO);
         CheckPermissions(targetMetadata.Repository, PermissionID.SsoPermission.AdministerSSO);

         ReplicationConfiguration parameters = new ReplicationConfiguration();
         parameters.Area = ReplicationArea.SingleSignOn;
         parameters.RepositoryId = metadata.Repository.Registration.Id;
         parameters.ParentId = ObjectId.Empty;
         parameters.OverwriteContent = true;
         parameters.ReplaceSsoDrivers = true;
         parameters.AllObjects = false;
         ExecuteCopy(metadata, targetMetadata, parameters);
      }

      /// <summary>
      /// Copies the projects from one repository to another.
      /// </summary>
      /// <param name="metadata">The metadata interface to the repository.</param>
      /// <param name="targetMetadata">The metadata interface to the target repository.</param>
      /// <param name="keepUserSettings">Indicates whether to keep user-specific settings (e.g. for preferences, personalization or facet-filters).</param>
      public static void CopyProjects(IRepositoryMetadata metadata, IRepositoryMetadata targetMetadata, bool keepUserSettings) {
         ArgumentValidator.IsNotNull("metadata", metadata);
         ArgumentValidator.IsNotNull("targetMetadata", targetMetadata);
         CheckPermissions(metadata.Repository, PermissionID.RepositoryPermission.AdministerCOS);
         CheckPermissions(targetMetadata.Repository, PermissionID.RepositoryPermission.AdministerCOS);
         
         ReplicationConfiguration parameters = new ReplicationConfiguration();
         parameters.Area = ReplicationArea.Metadata;
         parameters.RepositoryId = metadata.Repository.Registration.Id;
         parameters.ParentId = ObjectId.Empty;
         parameters.KeepUserSettings = keepUserSettings;
         parameters.OverwriteContent = true;
         parameters.AllObjects = false;
         parameters.AddObjects(metadata.Projects.Select(item => new Tuple<ObjectId, string>(item.Id, item.Name)), ObjectDescriptors.Project);
         ExecuteCopy(metadata, targetMetadata, parameters);         

         // The user is taken from the target ticket, because the roles are fixed in the target
         // repository.
         UserAuthentication user = ((Repository)targetMetadata.Repository).Data.AuthenticateTicket(targetMetadata.Ticket).UserAuthentication;

         // The source project names drive the lookup in the target. The copy keeps the names, so
         // each copied project can be found again by name.
         foreach(Project sourceProject in metadata.Projects) {
           FixObjectRolesAssignments(user.User, targetMetadata, null, sourceProject.Name, sourceProject.GetObjectType().MetadataType);
         }
      }

      /// <summary>
      /// Copies objects between repositories.
      /// </summary>
      /// <param name="metadata">The metadata interface to the repository.</param>
      /// <param name="targetMetadata">The metadata interface to the target repository.</param>
      /// <param name="dataObject">The object being replicated.</param>
      /// <param name="parentObject">The parent of the object to be copied as its new child.</param>
      /// <param name="newObjectName">An alternative name for the new object.</param>
      /// <param name="newIds">Indicates whether to replace the ids of the object data with new ids.</param>
      public static void CopyObject(IRepositoryMetadata metadata, IRepositoryMetadata targetMetadata, DataObjectBase dataObject, DataObjectBase parentObject, string newObjectName, bool newIds) {
         ArgumentValidator.IsNotNull("metadata", metadata);
         ArgumentValidator.IsNotNull("targetMetadata", targetMetadata);
         // Copying a project needs insert-project rights in the target. Other objects need edit
         // rights there. Edit rights on the source object are needed in both cases.
         if (dataObject.GetObjectType() == ObjectDescriptors.Project) {
           CheckObjectPermission(dataObject, PermissionTypeID.ObjectPermission, PermissionID.ObjectPermission.Edit);
           CheckPermissions(targetMetadata.Repository, PermissionID.RepositoryPermission.InsertProject);
         }
         else {
           CheckObjectPermission(dataObject, PermissionTypeID.ObjectPermission, PermissionID.ObjectPermission.Edit);
           if (parentObject != null)
             CheckObjectPermission(parentObject, PermissionTypeID.ObjectPermission, PermissionID.ObjectPermission.Edit);
           else
             CheckPermissions(targetMetadata.Repository, PermissionID.ObjectPermission.Edit);
         }
         ReplicationConfiguration parameters = new ReplicationConfiguration();
         parameters.Area = ReplicationArea.Objects;
         parameters.RepositoryId = metadata.Repository.Registration.Id;
         parameters.AddObject(dataObject.Id, GetObjectName(dataObject), dataObject.GetObjectType());
         parameters.ObjectName = GetObjectName(dataObject);
         parameters.AllObjects = true;
         parameters.NewObjectName = newObjectName;
         parameters.GenerateNewIds = newIds;
         parameters.ParentId = parentObject != null ? parentObject.Id : ObjectId.Empty;
         parameters.ParentTypePacket = parentObject != null ? parentObject.GetObjectType() : null;
         ExecuteCopy(metadata, targetMetadata, parameters);

         UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(targetMetadata.Repository.Registration.Id);
         // The copy is looked up in the target under the name it was given there: the new name if
         // supplied, otherwise the source name.
         string copiedObjectName = newObjectName ?? GetObjectName(dataObject);
         string copiedMetadataType = dataObject.GetObjectType().MetadataType;

         FixObjectRolesAssignments(user, targetMetadata, parentObject, copiedObjectName, copiedMetadataType);
      }

      #endregion Copy Extensions

      /// <summary>
      /// Checks the data of a stream for its compatibility with an expected area.
      /// </summary>
      /// <param name="data">The data to check for compatability.</param>
      /// <param name="expectedArea">The expected area.</param>
      public static void CheckReplicationContent(Stream data, ReplicationArea expectedArea) {
        CheckReplicationContent(data, expectedArea, null);
      }

      /// <summary>
      /// Checks that the stream is an object export holding at least one object of the given
      /// metadata type.
      /// </summary>
      public static void CheckReplicationContent(Stream data, ObjectDescriptor objectType) {
        CheckReplicationContent(data, ReplicationArea.Objects, objectType.MetadataType);
      }

      /// <summary>
      /// Gets the source repository id.
      /// </summary>
      /// <param name="data">The data.</param>
      /// <returns>The id of the repository.</returns>
      public static ObjectId GetSourceRepositoryId(Stream data) {
        try {
          using (IReplicationDataReader reader = CommonReplication.GetReplicationDataReader(data)) {
            // Clearing ownership leaves the stream open for a later check or import.
            reader.IsStreamOwner = false;
            return reader.Information.RepositoryId;
          }
        }
        catch(Exception err) {
          // Any failure to read the header, such as a truncated or foreign stream, is reported as
          // an invalid import file rather than as the raw read error.
          throw new ReplicationInvalidImportFileException(typeof(Replication), err);
        }
      }

      #region Logging Extensions

      private static void AuditProjectsImported(IRepositoryMetadata metadata, ReplicationConfiguration configuration, IReplicationDescriptor description) {
         // Replace or not-replace follows the OverwriteContent flag of the configuration.
         Audit.AuditImportMode importMode = (configuration.OverwriteContent ? Audit.AuditImportMode.Overwrite : Audit.AuditImportMode.Merge);
         // When the file names no projects, a single entry with a placeholder name stands for all
         // projects.
         if (description.Objects != null && description.Objects.Any()) {
            foreach (ReplicationObjectInfo projectInfo in description.Objects)
               AuditObjectImported(metadata, null, projectInfo.Name, Audit.AuditImportLevel.Project, importMode);
         }
         else {
            // log all projects
            Audit.ImportDataAuditData auditData = new Audit.ImportDataAuditData {
               ImportedObject = "<projects>",
               ImportLevel = ((Int32)Audit.AuditImportLevel.Project).ToString(System.Globalization.CultureInfo.InvariantCulture),
               ImportMode = ((Int32)importMode).ToString(System.Globalization.CultureInfo.InvariantCulture)
            };
            ((Repository)metadata.Repository).AuditNonSoa(Audit.AuditEvents.ImportData, null, auditData);
         }
      }

      private static void AuditObjectImported(IRepositoryMetadata metadata, Project project, string name, Audit.AuditImportLevel level, Audit.AuditImportMode importMode) {
         Audit.ImportDataAuditData auditData = new Audit.ImportDataAuditData {
            ImportedObject = name,
            ImportLevel = ((Int32)level).ToString(System.Globalization.CultureInfo.InvariantCulture),
            ImportMode = ((Int32)importMode).ToString(System.Globalization.CultureInfo.InvariantCulture)
         };
         ((Repository)metadata.Repository).AuditNonSoa(Audit.AuditEvents.ImportData, project, auditData);
      }

      private static void AuditAreaImported(IRepositoryMetadata metadata, ReplicationConfiguration configuration, Audit.AuditImportLevel importLevel) {
         Audit.AuditImportMode importMode = (configuration.OverwriteContent ? Audit.AuditImportMode.Overwrite : Audit.AuditImportMode.Merge);

         Audit.ImportDataAuditData auditData = new Audit.ImportDataAuditData {
            ImportLevel = ((Int32)importLevel).ToString(System.Globalization.CultureInfo.InvariantCulture),
            ImportMode = ((Int32)importMode).ToString(System.Globalization.CultureInfo.InvariantCulture)
         };
         ((Repository)metadata.Repository).AuditNonSoa(Audit.AuditEvents.ImportData, null, auditData);
      }

      #endregion

      #region Assignment Extensions

     /// <summary>
     /// Assigns missing rights to repository or sso organization for a recently imported project. (Repository COS Administration)
     /// </summary>
     /// <param name="user">Describes the user on whose behalf the work should be done.</param>
     /// <param name="metadata">The metadata interface to the repository.</param>
     /// <param name="parent">The parent of the recently imported object.</param>
     /// <param name="objectName">The name of the recently imported object.</param>
     /// <param name="metadataType">The metadata type of the recently imported object.</param>
      private static void FixObjectRolesAssignments(UserDescriptor user, IRepositoryMetadata metadata, DataObjectBase parent, string objectName, string metadataType) {
        // An object without a name or type cannot be found again after the import, so nothing is
        // done.
        if (string.IsNullOrEmpty(objectName))
          return;
        if (string.IsNullOrEmpty(metadataType))
          return;

        // Role initialization runs as the system user, so it works even when the importing user
        // lacks the rights the new assignments grant. The given user is only the one the roles are
        // assigned to.
        using (((Repository)metadata.Repository).WithSystemUser()) {

        // Only projects and aleas get their roles repaired. Any other metadata type is ignored.
        if (metadataType.Equals(ObjectDescriptors.Project.MetadataType, StringComparison.OrdinalIgnoreCase)) {       
            // The project list is refreshed first, so a project created by the import is visible
            // to the name search below.
            metadata.Projects.RefreshRecursive();
            // Names match case-insensitively and the first match wins. With two projects whose
            // names differ only in case, only one of them gets its roles fixed.
            Project iProject = metadata.Projects.FirstOrDefault(p => p.Name.Equals(objectName, StringComparison.OrdinalIgnoreCase));
            if (iProject != null)
              FixProjectRolesAssignments(iProject, user);
        }
        else if (metadataType.Equals(ObjectDescriptors.Alea.MetadataType, StringComparison.OrdinalIgnoreCase)) {
            // An alea is found only under a parent project. With a null or non-project parent,
            // nothing is fixed.
            Project project = parent as Project;
            if (project != null) {
              project.Aleas.RefreshRecursive();
              // Comparison here is by upper-cased names, which follows the current culture, unlike
              // the ordinal case-insensitive project match above.
              Alea iAlea = project.Aleas.FirstOrDefault(a => a.Name.ToUpper() == objectName.ToUpper());
              if (iAlea != null)
                FixAleaRolesAssignments(iAlea, user);
            }
         }
      }
      }

      /// <summary>
      /// Initializes the roles of the project and of each child catalog, alea, report catalog,
      /// booking store, visual framework, modeling model and data link model. An imported project
      /// therefore gets assignments for its whole subtree.
      /// </summary>
      private static void FixProjectRolesAssignments(Project project, UserDescriptor user) {
         ProjectInitializer projectInitializer = new ProjectInitializer(project);
         projectInitializer.InitializeRoles(user);

         foreach (DashboardCatalog dashboard in project.DashboardCatalogs) {
            DashboardCatalogInitializer dashboardInitializer = new DashboardCatalogInitializer(dashboard);
            dashboardInitializer.InitializeRoles(user);
         }

         foreach (Alea alea in project.Aleas) {
            AleaInitializer aleaInitializer = new AleaInitializer(alea);
            aleaInitializer.InitializeRoles(user);
         }

         foreach (Reporting reportCatalog in project.Reportings) {
            ReportCatalogInitializer reportCatalogInitializer = new ReportCatalogInitializer(reportCatalog);
            reportCatalogInitializer.InitializeRoles(user);
         }

         foreach (ApplicationBookingStore bookingStore in project.ApplicationBookingStores) {
            ApplicationBookingStoreInitializer bookingStoreInitializer = new ApplicationBookingStoreInitializer(bookingStore);
            bookingStoreInitializer.InitializeRoles(user);
         }

         foreach (VisualFramework visualFramework in project.VisualFrameworks) {
            VisualFrameworkInitializer visualFrameworkInitializer = new VisualFrameworkInitializer(visualFramework);
            visualFrameworkInitializer.InitializeRoles(user);
         }

         foreach (ModelingModel modelingModel in project.ModelingModels) {
            ModelingModelInitializer modelingModelInitializer = new ModelingModelInitializer(modelingModel);
            modelingModelInitializer.InitializeRoles(user);
         }

         foreach (DataLinkModel modelingModel in project.DataLinkModels) {
            DataLinkModelInitializer modelingModelInitializer = new DataLinkModelInitializer(modelingModel);
            modelingModelInitializer.InitializeRoles(user);
         }
      }

      private static void FixAleaRolesAssignments(Alea alea, UserDescriptor user) {
         AleaInitializer aleaInitializer = new AleaInitializer(alea);
         aleaInitializer.InitializeRoles(user);
      }

      #endregion Assignment Extensions

      #region Access Extensions

      /// <summary>
      /// Every listed permission must be held; the first one missing throws.
      /// </summary>
      private static void CheckPermissions(IRepository repository, params ObjectId[] permissionIds) {
         foreach (ObjectId permissionId in permissionIds)
            ((Repository)repository).CheckPermission(typeof(Replication), permissionId);
      }

      /// <summary>
      /// Objects without their own permissions pass without a check.
      /// </summary>
      private static void CheckObjectPermission(DataObjectBase dataObject, ObjectId permissionTypeId, ObjectId permissionId) {
         if (dataObject is DataObjectPermissionsBase)
            (dataObject as DataObjectPermissionsBase).CheckPermission(typeof(Replication), permissionTypeId, permissionId);
      }

      #endregion Access Extensions

      #region Helper Extensions

     /// <summary>
     /// Checks the data of a stream for its compatibility with an expected area.
     /// </summary>
     /// <param name="data">The data to check for compatability.</param>
     /// <param name="expectedArea">The expected area.</param>
     /// <param name="objectType">The expected object type.</param>
     private static void CheckReplicationContent(Stream data, ReplicationArea expectedArea, string objectType) {
       try {
         using (IReplicationDataReader reader = CommonReplication.GetReplicationDataReader(data)) {
           // Clearing ownership keeps the caller's stream open after this check, so the same
           // stream can still be imported.
           reader.IsStreamOwner = false;
           if (reader.Information.ContentType != expectedArea)
             throw new ReplicationInvalidImportFileException(typeof(Replication), expectedArea, reader.Information.ContentType);
           if (!string.IsNullOrEmpty(objectType)) {
             // All() is true on an empty object list, so a file with no objects fails this check
             // just as a file whose objects are all of other types does.
             if (reader.Information.Objects.All(item => item.MetadataType != objectType))
               throw new ReplicationInvalidImportFileException(typeof(Replication), objectType);
           }
         }
       }
       catch(Exception err) {
         // Every failure is wrapped as an invalid import file, including the area and type
         // mismatches raised just above and any read error. Callers catch one exception type.
         throw new ReplicationInvalidImportFileException(typeof(Replication), err);
       }
     }

      /// <summary>
      /// Returns the stream produced by the repository's export. The caller reads from it and
      /// disposes it.
      /// </summary>
      private static Stream ExecuteExport(IRepositoryMetadata metadata, ReplicationConfiguration configuration) {
        RepositoryAdministration administration = (RepositoryAdministration) metadata.Administration;
        return administration.Repository.Data.ExportData(configuration).Stream;
      }

      private static void ExecuteImport(IRepositoryMetadata metadata, Stream replicationData, ReplicationConfiguration configuration) {
         RepositoryAdministration administration = (RepositoryAdministration)metadata.Administration;
         ReplicationDataStream data = new ReplicationDataStream(replicationData);
         // The stream is prepared for transfer only when running as a service, before ImportData
         // consumes it.
         if (RepositoryLibraryUserContext.IsService)
            data.PrepareToTransfer();
         administration.Repository.Data.ImportData(configuration, data);

         // The ticket is authenticated again after the import. Because a full or sso import
         // replaces the user organization, the current session is validated against the new data
         // before auditing and role fixing use it.
         administration.Repository.Data.AuthenticateTicket(metadata.Ticket);
      }

      /// <summary>
      /// The copy goes straight from the source repository to the target registration, with no
      /// stream in between.
      /// </summary>
      private static void ExecuteCopy(IRepositoryMetadata metadata, IRepositoryMetadata targetMetadata, ReplicationConfiguration configuration) {
         RepositoryAdministration administration = (RepositoryAdministration) metadata.Administration;
         administration.Repository.Data.CopyData(configuration, targetMetadata.Repository.Registration.Id);
      }

      /// <summary>
      /// Only projects and aleas have a name here. Any other object gets an empty string, which
      /// also makes FixObjectRolesAssignments skip it.
      /// </summary>
      private static string GetObjectName(DataObjectBase dataObject) {
         if (dataObject is Project)
            return (dataObject as Project).Name;

         if (dataObject is Alea)
            return (dataObject as Alea).Name;

         return string.Empty;
      }      

      /// <summary>
      /// Clears all user and group assignments of the log-on-as and studio-user roles, for both the
      /// repository and the sso side. A role missing from the collection is skipped.
      /// </summary>
      private static void RemoveObsoleteRoleAssignments(IRepositoryMetadata metadata) {
        if (metadata.Administration.RepositoryRoles.Contains(DefaultRepositoryRole.LogOnAs.Id)) {
          RepositoryRole role = metadata.Administration.RepositoryRoles[DefaultRepositoryRole.LogOnAs.Id];
          RemoveObsoleteRoleAssignments(role);
        }

        if (metadata.Administration.SsoRoles.Contains(DefaultSsoObjectID.SsoRole.LogOnAs)) {
          SsoRole role = metadata.Administration.SsoRoles[DefaultSsoObjectID.SsoRole.LogOnAs];
          RemoveObsoleteRoleAssignments(role);
        }

        if (metadata.Administration.RepositoryRoles.Contains(DefaultRepositoryRole.StudioUser.Id)) {
          RepositoryRole role = metadata.Administration.RepositoryRoles[DefaultRepositoryRole.StudioUser.Id];
          RemoveObsoleteRoleAssignments(role);
        }

        if (metadata.Administration.SsoRoles.Contains(DefaultSsoObjectID.SsoRole.StudioUser)) {
          SsoRole role = metadata.Administration.SsoRoles[DefaultSsoObjectID.SsoRole.StudioUser];
          RemoveObsoleteRoleAssignments(role);
        }
      }

      private static void RemoveObsoleteRoleAssignments(RepositoryRole role) {
        foreach (AuthorizationObjectRepositoryRole assignment in role.AuthorizationObjectRepositoryRoles) {
          DeleteRoleAssignment(assignment, role.Name);
        }
      }

      private static void RemoveObsoleteRoleAssignments(SsoRole role) {
        foreach (SsoManualUserRole assignment in role.SsoManualUserRoles) {
          DeleteRoleAssignment(assignment, role.Name);
        }

        foreach (SsoManualGroupRole assignment in role.SsoManualGroupRoles) {
          DeleteRoleAssignment(assignment, role.Name);
        }

        foreach (SsoCustomUserRole assignment in role.SsoCustomUserRoles) {
          DeleteRoleAssignment(assignment, role.Name);
        }

        foreach (SsoCustomGroupRole assignment in role.SsoCustomGroupRoles) {
          DeleteRoleAssignment(assignment, role.Name);
        }
      }

      /// <summary>
      /// Each assignment is checked out, deleted and checked in. A failure is logged and the loop
      /// goes on, so one locked assignment does not abort the import that already succeeded.
      /// </summary>
      private static void DeleteRoleAssignment(DataObjectBase assignment, string roleName) {
        try {
          assignment.Checkout(true);
          assignment.Delete(true);
          assignment.Checkin(true);
        }
        catch (Exception error) {
          ApplicationContext.Log.Error(typeof(Replication), 2600, error, "Cannot remove assignment from obsolete role '{0}'", new object[] { roleName });
        }
      }

      #endregion Helper Extensions
   }
}
