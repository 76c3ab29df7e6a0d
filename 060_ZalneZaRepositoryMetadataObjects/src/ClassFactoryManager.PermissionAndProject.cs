using System.IO.Compression;
using System.ServiceModel;
using ZalneZa.Common;
using ZalneZa.Repository;
using ZalneZa.Repository.Common;
using ZalneZa.Service.Common;
using ZalneZa.Common.Security;

namespace ZalneZa.Repository.Metadata.Objects
{
    public sealed partial class ClassFactoryManager
    {
        /// <summary>
		/// Create ModelingModelRoleSettingHistories object
		/// </summary>
		/// <param name="repository">Is repository that the object must be initialized with</param>
		/// <param name="parent">Is parent that the object must be initialized with</param>
        internal ModelingModelRoleSettingHistories CreateModelingModelRoleSettingHistories(Repository repository, DataObjectBase parent)
        {
            // History collections are built without a parent. The parent is passed to Init
            // together with the caller's repository, not to the factory as it is for the single
            // History objects.
            ModelingModelRoleSettingHistories result = _factoryProject.CreateModelingModelRoleSettingHistories();
            if (result != null)
            {
                // The flag is set after Init, so if Init throws, the category is not recorded as
                // in use even though the factory produced an instance.
                result.Init(repository, parent);
                _factoryInUseProject = true;
            }
            return result;
        }

        /// <summary>
		/// Create ModelingModelUserPermission object
		/// </summary>
		/// <param name="id">Is ID that the object must be initialized with</param>
        internal ModelingModelUserPermission CreateModelingModelUserPermission(ObjectId id)
        {
            // The object is looked up in the repository cache by ID first, and this delegate runs
            // only when no entry exists, so _factoryInUseProject is set only when a new instance
            // is actually built. A cache hit returns the shared instance without touching the
            // flag.
            return _repository.Cache.GetOrAddObject(id, delegate ()
            {
                ModelingModelUserPermission result = _factoryProject.CreateModelingModelUserPermission();
                if (result != null)
                {
                    // The flag is set only for a non-null result, so a factory that returns null
                    // leaves the Project category marked as unused. Init is skipped in that case
                    // too.
                    _factoryInUseProject = true;
                    // Init receives the manager's own _repository and the requested ID. The object
                    // is given its identity before the delegate returns it, which is the point
                    // where the cache can hand it to other callers.
                    result.Init(_repository, id);
                }
                return result;
            }, true);
        }

        /// <summary>
		/// Create ModelingModelUserPermissions object
		/// </summary>
		/// <param name="parent">Is parent that the object must be initialized with</param>
		/// <param name="isTemporary">Defines whether the object will have temporary or permanent state</param>
        internal ModelingModelUserPermissions CreateModelingModelUserPermissions(DataObjectBase parent, bool isTemporary)
        {
            // Plain collections get their parent from the factory call and are not cached, so
            // every call returns a separate instance.
            ModelingModelUserPermissions result = _factoryProject.CreateModelingModelUserPermissions(parent);
            if (result != null)
            {
                // The flag is set before Init here, so a throwing Init still leaves the Project
                // category marked as in use. The History methods use the opposite order.
                _factoryInUseProject = true;
                // Init uses the manager's _repository; isTemporary chooses between temporary and
                // permanent state. No repository argument is accepted, unlike the History methods.
                result.Init(_repository, isTemporary);
            }
            return result;
        }

        /// <summary>
		/// Create ModelingModelUserPermissionHistory object
		/// </summary>
		/// <param name="repository">Is repository that the object must be initialized with</param>
		/// <param name="parent">Is parent that the object must be initialized with</param>
        internal ModelingModelUserPermissionHistory CreateModelingModelUserPermissionHistory(Repository repository, DataObjectBase parent)
        {
            // Single History records take their parent in the factory call and are never cached,
            // so two calls with the same parent give two distinct records.
            ModelingModelUserPermissionHistory result = _factoryProject.CreateModelingModelUserPermissionHistory(parent);
            if (result != null)
            {
                // Init uses the repository argument rather than _repository, so a history record
                // can be bound to a repository other than the one this manager serves.
                result.Init(repository);
                // The flag is set only after a successful Init; an exception from Init leaves it
                // unchanged.
                _factoryInUseProject = true;
            }
            return result;
        }

        /// <summary>
		/// Create ModelingModelUserPermissionHistories object
		/// </summary>
		/// <param name="repository">Is repository that the object must be initialized with</param>
		/// <param name="parent">Is parent that the object must be initialized with</param>
        internal ModelingModelUserPermissionHistories CreateModelingModelUserPermissionHistories(Repository repository, DataObjectBase parent)
        {
            // Same shape as the other History collections: the factory takes no parent, and the
            // parent is supplied to Init.
            ModelingModelUserPermissionHistories result = _factoryProject.CreateModelingModelUserPermissionHistories();
            if (result != null)
            {
                result.Init(repository, parent);
                _factoryInUseProject = true;
            }
            return result;
        }

        /// <summary>
		/// Create ModelingModelUserSetting object
		/// </summary>
		/// <param name="id">Is ID that the object must be initialized with</param>
        internal ModelingModelUserSetting CreateModelingModelUserSetting(ObjectId id)
        {
            // Cached by ID; on a cache hit the factory is not called and the Project flag is not
            // set.
            return _repository.Cache.GetOrAddObject(id, delegate ()
            {
                ModelingModelUserSetting result = _factoryProject.CreateModelingModelUserSetting();
                if (result != null)
                {
                    // Set only when a new instance is created and it is not null.
                    _factoryInUseProject = true;
                    result.Init(_repository, id);
                }
                return result;
            }, true);
        }

        /// <summary>
		/// Create ModelingModelUserSettings object
		/// </summary>
		/// <param name="parent">Is parent that the object must be initialized with</param>
		/// <param name="isTemporary">Defines whether the object will have temporary or permanent state</param>
        internal ModelingModelUserSettings CreateModelingModelUserSettings(DataObjectBase parent, bool isTemporary)
        {
            // Not cached: each call produces a fresh collection bound to the given parent.
            ModelingModelUserSettings result = _factoryProject.CreateModelingModelUserSettings(parent);
            if (result != null)
            {
                _factoryInUseProject = true;
                result.Init(_repository, isTemporary);
            }
            return result;
        }

        /// <summary>
		/// Create ModelingModelUserSettingHistory object
		/// </summary>
		/// <param name="repository">Is repository that the object must be initialized with</param>
		/// <param name="parent">Is parent that the object must be initialized with</param>
        internal ModelingModelUserSettingHistory CreateModelingModelUserSettingHistory(Repository repository, DataObjectBase parent)
        {
            // Parent goes to the factory; the caller-supplied repository goes to Init.
            ModelingModelUserSettingHistory result = _factoryProject.CreateModelingModelUserSettingHistory(parent);
            if (result != null)
            {
                result.Init(repository);
                _factoryInUseProject = true;
            }
            return result;
        }

        /// <summary>
		/// Create ModelingModelUserSettingHistories object
		/// </summary>
		/// <param name="repository">Is repository that the object must be initialized with</param>
		/// <param name="parent">Is parent that the object must be initialized with</param>
        internal ModelingModelUserSettingHistories CreateModelingModelUserSettingHistories(Repository repository, DataObjectBase parent)
        {
            // Parentless factory call; the parent and repository are both applied in Init.
            ModelingModelUserSettingHistories result = _factoryProject.CreateModelingModelUserSettingHistories();
            if (result != null)
            {
                result.Init(repository, parent);
                _factoryInUseProject = true;
            }
            return result;
        }

        /// <summary>
		/// Create Permission object
		/// </summary>
		/// <param name="id">Is ID that the object must be initialized with</param>
        internal Permission CreatePermission(ObjectId id)
        {
            // Permission objects come from the Security factory, so they mark
            // _factoryInUseSecurity rather than the Project flag.
            return _repository.Cache.GetOrAddObject(id, delegate ()
            {
                Permission result = _factorySecurity.CreatePermission();
                if (result != null)
                {
                    // Set only on an actual creation; cached Permission instances returned for a
                    // repeated ID leave the flag as it was.
                    _factoryInUseSecurity = true;
                    result.Init(_repository, id);
                }
                return result;
            }, true);
        }

        /// <summary>
		/// Create Permissions object
		/// </summary>
		/// <param name="parent">Is parent that the object must be initialized with</param>
		/// <param name="isTemporary">Defines whether the object will have temporary or permanent state</param>
        internal Permissions CreatePermissions(DataObjectBase parent, bool isTemporary)
        {
            // Security-category collection; uncached, one new instance per call.
            Permissions result = _factorySecurity.CreatePermissions(parent);
            if (result != null)
            {
                // Flag before Init: a failing Init still records Security as used.
                _factoryInUseSecurity = true;
                result.Init(_repository, isTemporary);
            }
            return result;
        }

        /// <summary>
		/// Create PermissionHistory object
		/// </summary>
		/// <param name="repository">Is repository that the object must be initialized with</param>
		/// <param name="parent">Is parent that the object must be initialized with</param>
        internal PermissionHistory CreatePermissionHistory(Repository repository, DataObjectBase parent)
        {
            // The caller's repository, not _repository, is used for Init.
            PermissionHistory result = _factorySecurity.CreatePermissionHistory(parent);
            if (result != null)
            {
                // Init runs before the flag is set, so the Security flag reflects only histories
                // that initialized without throwing.
                result.Init(repository);
                _factoryInUseSecurity = true;
            }
            return result;
        }

        /// <summary>
		/// Create PermissionHistories object
		/// </summary>
		/// <param name="repository">Is repository that the object must be initialized with</param>
		/// <param name="parent">Is parent that the object must be initialized with</param>
        internal PermissionHistories CreatePermissionHistories(Repository repository, DataObjectBase parent)
        {
            // Parentless creation; the parent is attached through Init.
            PermissionHistories result = _factorySecurity.CreatePermissionHistories();
            if (result != null)
            {
                result.Init(repository, parent);
                _factoryInUseSecurity = true;
            }
            return result;
        }

        /// <summary>
		/// Create PermissionType object
		/// </summary>
		/// <param name="id">Is ID that the object must be initialized with</param>
        internal PermissionType CreatePermissionType(ObjectId id)
        {
            // PermissionType also belongs to the Security factory and shares the Security flag
            // with Permission.
            return _repository.Cache.GetOrAddObject(id, delegate ()
            {
                PermissionType result = _factorySecurity.CreatePermissionType();
                if (result != null)
                {
                    _factoryInUseSecurity = true;
                    result.Init(_repository, id);
                }
                return result;
            }, true);
        }

        /// <summary>
		/// Create PermissionTypes object
		/// </summary>
		/// <param name="parent">Is parent that the object must be initialized with</param>
		/// <param name="isTemporary">Defines whether the object will have temporary or permanent state</param>
        internal PermissionTypes CreatePermissionTypes(DataObjectBase parent, bool isTemporary)
        {
            // One new collection per call; isTemporary is forwarded unchanged to Init.
            PermissionTypes result = _factorySecurity.CreatePermissionTypes(parent);
            if (result != null)
            {
                _factoryInUseSecurity = true;
                result.Init(_repository, isTemporary);
            }
            return result;
        }

        /// <summary>
		/// Create Project object
		/// </summary>
		/// <param name="id">Is ID that the object must be initialized with</param>
        internal Project CreateProject(ObjectId id)
        {
            // Projects are cached by ID, so repeated calls with the same ID yield the same Project
            // instance.
            return _repository.Cache.GetOrAddObject(id, delegate ()
            {
                Project result = _factoryProject.CreateProject();
                if (result != null)
                {
                    _factoryInUseProject = true;
                    result.Init(_repository, id);
                }
                return result;
            }, true);
        }

        /// <summary>
		/// Create Projects object
		/// </summary>
		/// <param name="parent">Is parent that the object must be initialized with</param>
		/// <param name="isTemporary">Defines whether the object will have temporary or permanent state</param>
        internal Projects CreateProjects(DataObjectBase parent, bool isTemporary)
        {
            // The collection is created per call and is not registered in the cache.
            Projects result = _factoryProject.CreateProjects(parent);
            if (result != null)
            {
                _factoryInUseProject = true;
                result.Init(_repository, isTemporary);
            }
            return result;
        }

        /// <summary>
		/// Create ProjectHistory object
		/// </summary>
		/// <param name="repository">Is repository that the object must be initialized with</param>
		/// <param name="parent">Is parent that the object must be initialized with</param>
        internal ProjectHistory CreateProjectHistory(Repository repository, DataObjectBase parent)
        {
            // Parent is bound at construction; repository at Init.
            ProjectHistory result = _factoryProject.CreateProjectHistory(parent);
            if (result != null)
            {
                result.Init(repository);
                _factoryInUseProject = true;
            }
            return result;
        }

        /// <summary>
		/// Create ProjectHistories object
		/// </summary>
		/// <param name="repository">Is repository that the object must be initialized with</param>
		/// <param name="parent">Is parent that the object must be initialized with</param>
        internal ProjectHistories CreateProjectHistories(Repository repository, DataObjectBase parent)
        {
            // Parent is bound at Init, not at construction.
            ProjectHistories result = _factoryProject.CreateProjectHistories();
            if (result != null)
            {
                result.Init(repository, parent);
                _factoryInUseProject = true;
            }
            return result;
        }

        /// <summary>
		/// Create ProjectAlias object
		/// </summary>
		/// <param name="id">Is ID that the object must be initialized with</param>
        internal ProjectAlias CreateProjectAlias(ObjectId id)
        {
            // ProjectAlias is produced by the DatabaseSource factory despite its name, so it sets
            // _factoryInUseDatabaseSource.
            return _repository.Cache.GetOrAddObject(id, delegate ()
            {
                ProjectAlias result = _factoryDatabaseSource.CreateProjectAlias();
                if (result != null)
                {
                    _factoryInUseDatabaseSource = true;
                    result.Init(_repository, id);
                }
                return result;
            }, true);
        }

        /// <summary>
		/// Create ProjectAliass object
		/// </summary>
		/// <param name="parent">Is parent that the object must be initialized with</param>
		/// <param name="isTemporary">Defines whether the object will have temporary or permanent state</param>
        internal ProjectAliass CreateProjectAliass(DataObjectBase parent, bool isTemporary)
        {
            // DatabaseSource-category collection; isTemporary is applied during Init.
            ProjectAliass result = _factoryDatabaseSource.CreateProjectAliass(parent);
            if (result != null)
            {
                _factoryInUseDatabaseSource = true;
                result.Init(_repository, isTemporary);
            }
            return result;
        }

        /// <summary>
		/// Create ProjectAliasHistory object
		/// </summary>
		/// <param name="repository">Is repository that the object must be initialized with</param>
		/// <param name="parent">Is parent that the object must be initialized with</param>
        internal ProjectAliasHistory CreateProjectAliasHistory(Repository repository, DataObjectBase parent)
        {
            // History for aliases also comes from the DatabaseSource factory.
            ProjectAliasHistory result = _factoryDatabaseSource.CreateProjectAliasHistory(parent);
            if (result != null)
            {
                result.Init(repository);
                _factoryInUseDatabaseSource = true;
            }
            return result;
        }

        /// <summary>
		/// Create ProjectAliasHistories object
		/// </summary>
		/// <param name="repository">Is repository that the object must be initialized with</param>
		/// <param name="parent">Is parent that the object must be initialized with</param>
        internal ProjectAliasHistories CreateProjectAliasHistories(Repository repository, DataObjectBase parent)
        {
            // Parentless factory call; the DatabaseSource flag is set only after Init returns.
            ProjectAliasHistories result = _factoryDatabaseSource.CreateProjectAliasHistories();
            if (result != null)
            {
                result.Init(repository, parent);
                _factoryInUseDatabaseSource = true;
            }
            return result;
        }

        /// <summary>
		/// Create ProjectAttachment object
		/// </summary>
		/// <param name="id">Is ID that the object must be initialized with</param>
        internal ProjectAttachment CreateProjectAttachment(ObjectId id)
        {
            // Attachments come from the Storage factory and mark _factoryInUseStorage.
            return _repository.Cache.GetOrAddObject(id, delegate ()
            {
                ProjectAttachment result = _factoryStorage.CreateProjectAttachment();
                if (result != null)
                {
                    _factoryInUseStorage = true;
                    result.Init(_repository, id);
                }
                return result;
            }, true);
        }

        /// <summary>
		/// Create ProjectAttachments object
		/// </summary>
		/// <param name="parent">Is parent that the object must be initialized with</param>
		/// <param name="isTemporary">Defines whether the object will have temporary or permanent state</param>
        internal ProjectAttachments CreateProjectAttachments(DataObjectBase parent, bool isTemporary)
        {
            // Storage collection; uncached, new instance on every call.
            ProjectAttachments result = _factoryStorage.CreateProjectAttachments(parent);
            if (result != null)
            {
                _factoryInUseStorage = true;
                result.Init(_repository, isTemporary);
            }
            return result;
        }

        /// <summary>
		/// Create ProjectAttachmentHistory object
		/// </summary>
		/// <param name="repository">Is repository that the object must be initialized with</param>
		/// <param name="parent">Is parent that the object must be initialized with</param>
        internal ProjectAttachmentHistory CreateProjectAttachmentHistory(Repository repository, DataObjectBase parent)
        {
            // The record uses the passed repository; the Storage flag follows Init.
            ProjectAttachmentHistory result = _factoryStorage.CreateProjectAttachmentHistory(parent);
            if (result != null)
            {
                result.Init(repository);
                _factoryInUseStorage = true;
            }
            return result;
        }

        /// <summary>
		/// Create ProjectAttachmentHistories object
		/// </summary>
		/// <param name="repository">Is repository that the object must be initialized with</param>
		/// <param name="parent">Is parent that the object must be initialized with</param>
        internal ProjectAttachmentHistories CreateProjectAttachmentHistories(Repository repository, DataObjectBase parent)
        {
            // Parent applied in Init; the factory gets no arguments.
            ProjectAttachmentHistories result = _factoryStorage.CreateProjectAttachmentHistories();
            if (result != null)
            {
                result.Init(repository, parent);
                _factoryInUseStorage = true;
            }
            return result;
        }

        /// <summary>
		/// Create ProjectAttachmentData object
		/// </summary>
		/// <param name="id">Is ID that the object must be initialized with</param>
        internal ProjectAttachmentData CreateProjectAttachmentData(ObjectId id)
        {
            // Attachment data is cached by ID separately from the attachment itself; both are
            // Storage-category objects.
            return _repository.Cache.GetOrAddObject(id, delegate ()
            {
                ProjectAttachmentData result = _factoryStorage.CreateProjectAttachmentData();
                if (result != null)
                {
                    _factoryInUseStorage = true;
                    result.Init(_repository, id);
                }
                return result;
            }, true);
        }

        /// <summary>
		/// Create ProjectAttachmentDatas object
		/// </summary>
		/// <param name="parent">Is parent that the object must be initialized with</param>
		/// <param name="isTemporary">Defines whether the object will have temporary or permanent state</param>
        internal ProjectAttachmentDatas CreateProjectAttachmentDatas(DataObjectBase parent, bool isTemporary)
        {
            // New Storage collection per call, bound to the parent by the factory.
            ProjectAttachmentDatas result = _factoryStorage.CreateProjectAttachmentDatas(parent);
            if (result != null)
            {
                _factoryInUseStorage = true;
                result.Init(_repository, isTemporary);
            }
            return result;
        }

        /// <summary>
		/// Create ProjectAttachmentDataHistory object
		/// </summary>
		/// <param name="repository">Is repository that the object must be initialized with</param>
		/// <param name="parent">Is parent that the object must be initialized with</param>
        internal ProjectAttachmentDataHistory CreateProjectAttachmentDataHistory(Repository repository, DataObjectBase parent)
        {
            // Repository from the argument, parent from the factory call.
            ProjectAttachmentDataHistory result = _factoryStorage.CreateProjectAttachmentDataHistory(parent);
            if (result != null)
            {
                result.Init(repository);
                _factoryInUseStorage = true;
            }
            return result;
        }

        /// <summary>
		/// Create ProjectAttachmentDataHistories object
		/// </summary>
		/// <param name="repository">Is repository that the object must be initialized with</param>
		/// <param name="parent">Is parent that the object must be initialized with</param>
        internal ProjectAttachmentDataHistories CreateProjectAttachmentDataHistories(Repository repository, DataObjectBase parent)
        {
            // Flag set after Init, so it stays unchanged if Init throws.
            ProjectAttachmentDataHistories result = _factoryStorage.CreateProjectAttachmentDataHistories();
            if (result != null)
            {
                result.Init(repository, parent);
                _factoryInUseStorage = true;
            }
            return result;
        }

        /// <summary>
		/// Create ProjectCacheType object
		/// </summary>
		/// <param name="id">Is ID that the object must be initialized with</param>
        internal ProjectCacheType CreateProjectCacheType(ObjectId id)
        {
            // ProjectCacheType is a DatabaseSource-category object and sets that flag on creation
            // only.
            return _repository.Cache.GetOrAddObject(id, delegate ()
            {
                ProjectCacheType result = _factoryDatabaseSource.CreateProjectCacheType();
                if (result != null)
                {
                    _factoryInUseDatabaseSource = true;
                    result.Init(_repository, id);
                }
                return result;
            }, true);
        }

        /// <summary>
		/// Create ProjectCacheTypes object
		/// </summary>
		/// <param name="parent">Is parent that the object must be initialized with</param>
		/// <param name="isTemporary">Defines whether the object will have temporary or permanent state</param>
        internal ProjectCacheTypes CreateProjectCacheTypes(DataObjectBase parent, bool isTemporary)
        {
            // Collection of cache types, not cached itself.
            ProjectCacheTypes result = _factoryDatabaseSource.CreateProjectCacheTypes(parent);
            if (result != null)
            {
                _factoryInUseDatabaseSource = true;
                result.Init(_repository, isTemporary);
            }
            return result;
        }

        /// <summary>
		/// Create ProjectCalculation object
		/// </summary>
		/// <param name="id">Is ID that the object must be initialized with</param>
        internal ProjectCalculation CreateProjectCalculation(ObjectId id)
        {
            // Calculations come from the List factory and mark _factoryInUseList.
            return _repository.Cache.GetOrAddObject(id, delegate ()
            {
                ProjectCalculation result = _factoryList.CreateProjectCalculation();
                if (result != null)
                {
                    _factoryInUseList = true;
                    result.Init(_repository, id);
                }
                return result;
            }, true);
        }

        /// <summary>
		/// Create ProjectCalculations object
		/// </summary>
		/// <param name="parent">Is parent that the object must be initialized with</param>
		/// <param name="isTemporary">Defines whether the object will have temporary or permanent state</param>
        internal ProjectCalculations CreateProjectCalculations(DataObjectBase parent, bool isTemporary)
        {
            // List-category collection; flag set before Init.
            ProjectCalculations result = _factoryList.CreateProjectCalculations(parent);
            if (result != null)
            {
                _factoryInUseList = true;
                result.Init(_repository, isTemporary);
            }
            return result;
        }

        /// <summary>
		/// Create ProjectCalculationHistory object
		/// </summary>
		/// <param name="repository">Is repository that the object must be initialized with</param>
		/// <param name="parent">Is parent that the object must be initialized with</param>
        internal ProjectCalculationHistory CreateProjectCalculationHistory(Repository repository, DataObjectBase parent)
        {
            // List-category history; the flag is set after Init.
            ProjectCalculationHistory result = _factoryList.CreateProjectCalculationHistory(parent);
            if (result != null)
            {
                result.Init(repository);
                _factoryInUseList = true;
            }
            return result;
        }

        /// <summary>
		/// Create ProjectCalculationHistories object
		/// </summary>
		/// <param name="repository">Is repository that the object must be initialized with</param>
		/// <param name="parent">Is parent that the object must be initialized with</param>
        internal ProjectCalculationHistories CreateProjectCalculationHistories(Repository repository, DataObjectBase parent)
        {
            // Parentless factory; parent given to Init.
            ProjectCalculationHistories result = _factoryList.CreateProjectCalculationHistories();
            if (result != null)
            {
                result.Init(repository, parent);
                _factoryInUseList = true;
            }
            return result;
        }

        /// <summary>
		/// Create ProjectConsolidation object
		/// </summary>
		/// <param name="id">Is ID that the object must be initialized with</param>
        internal ProjectConsolidation CreateProjectConsolidation(ObjectId id)
        {
            return _repository.Cache.GetOrAddObject(id, delegate ()
            {
                // Consolidations belong to the ApplicationData factory; the flag is set only when
                // a new non-null instance is built.
                ProjectConsolidation result = _factoryApplicationData.CreateProjectConsolidation();
                if (result != null)
                {
                    _factoryInUseApplicationData = true;
                    result.Init(_repository, id);
                }
                return result;
            }, true);
        }

        /// <summary>
		/// Create ProjectConsolidations object
		/// </summary>
		/// <param name="parent">Is parent that the object must be initialized with</param>
		/// <param name="isTemporary">Defines whether the object will have temporary or permanent state</param>
        internal ProjectConsolidations CreateProjectConsolidations(DataObjectBase parent, bool isTemporary)
        {
            // ApplicationData collection, created fresh each call.
            ProjectConsolidations result = _factoryApplicationData.CreateProjectConsolidations(parent);
            if (result != null)
            {
                _factoryInUseApplicationData = true;
                result.Init(_repository, isTemporary);
            }
            return result;
        }

        /// <summary>
		/// Create ProjectConsolidationHistory object
		/// </summary>
		/// <param name="repository">Is repository that the object must be initialized with</param>
		/// <param name="parent">Is parent that the object must be initialized with</param>
        internal ProjectConsolidationHistory CreateProjectConsolidationHistory(Repository repository, DataObjectBase parent)
        {
            // Uses the supplied repository for Init.
            ProjectConsolidationHistory result = _factoryApplicationData.CreateProjectConsolidationHistory(parent);
            if (result != null)
            {
                result.Init(repository);
                _factoryInUseApplicationData = true;
            }
            return result;
        }

        /// <summary>
		/// Create ProjectConsolidationHistories object
		/// </summary>
		/// <param name="repository">Is repository that the object must be initialized with</param>
		/// <param name="parent">Is parent that the object must be initialized with</param>
        internal ProjectConsolidationHistories CreateProjectConsolidationHistories(Repository repository, DataObjectBase parent)
        {
            // Parent passed to Init, not the factory.
            ProjectConsolidationHistories result = _factoryApplicationData.CreateProjectConsolidationHistories();
            if (result != null)
            {
                result.Init(repository, parent);
                _factoryInUseApplicationData = true;
            }
            return result;
        }

        /// <summary>
		/// Create ProjectContent object
		/// </summary>
		/// <param name="id">Is ID that the object must be initialized with</param>
        internal ProjectContent CreateProjectContent(ObjectId id)
        {
            // ProjectContent is a Project-category object cached by ID.
            return _repository.Cache.GetOrAddObject(id, delegate ()
            {
                ProjectContent result = _factoryProject.CreateProjectContent();
                if (result != null)
                {
                    _factoryInUseProject = true;
                    result.Init(_repository, id);
                }
                return result;
            }, true);
        }

        /// <summary>
		/// Create ProjectContents object
		/// </summary>
		/// <param name="parent">Is parent that the object must be initialized with</param>
		/// <param name="isTemporary">Defines whether the object will have temporary or permanent state</param>
        internal ProjectContents CreateProjectContents(DataObjectBase parent, bool isTemporary)
        {
            // Fresh collection per call.
            ProjectContents result = _factoryProject.CreateProjectContents(parent);
            if (result != null)
            {
                _factoryInUseProject = true;
                result.Init(_repository, isTemporary);
            }
            return result;
        }

        /// <summary>
		/// Create ProjectContentHistory object
		/// </summary>
		/// <param name="repository">Is repository that the object must be initialized with</param>
		/// <param name="parent">Is parent that the object must be initialized with</param>
        internal ProjectContentHistory CreateProjectContentHistory(Repository repository, DataObjectBase parent)
        {
            // Init with the caller's repository; flag afterwards.
            ProjectContentHistory result = _factoryProject.CreateProjectContentHistory(parent);
            if (result != null)
            {
                result.Init(repository);
                _factoryInUseProject = true;
            }
            return result;
        }

        /// <summary>
		/// Create ProjectContentHistories object
		/// </summary>
		/// <param name="repository">Is repository that the object must be initialized with</param>
		/// <param name="parent">Is parent that the object must be initialized with</param>
        internal ProjectContentHistories CreateProjectContentHistories(Repository repository, DataObjectBase parent)
        {
            // Parentless creation, parent set in Init.
            ProjectContentHistories result = _factoryProject.CreateProjectContentHistories();
            if (result != null)
            {
                result.Init(repository, parent);
                _factoryInUseProject = true;
            }
            return result;
        }

        /// <summary>
		/// Create ProjectContentConnection object
		/// </summary>
		/// <param name="id">Is ID that the object must be initialized with</param>
        internal ProjectContentConnection CreateProjectContentConnection(ObjectId id)
        {
            // Content connections come from the DashboardFramework factory, not the Project
            // factory used for ProjectContent.
            return _repository.Cache.GetOrAddObject(id, delegate ()
            {
                ProjectContentConnection result = _factoryDashboardFramework.CreateProjectContentConnection();
                if (result != null)
                {
                    _factoryInUseDashboardFramework = true;
                    result.Init(_repository, id);
                }
                return result;
            }, true);
        }

        /// <summary>
		/// Create ProjectContentConnections object
		/// </summary>
		/// <param name="parent">Is parent that the object must be initialized with</param>
		/// <param name="isTemporary">Defines whether the object will have temporary or permanent state</param>
        internal ProjectContentConnections CreateProjectContentConnections(DataObjectBase parent, bool isTemporary)
        {
            // DashboardFramework collection; flag before Init.
            ProjectContentConnections result = _factoryDashboardFramework.CreateProjectContentConnections(parent);
            if (result != null)
            {
                _factoryInUseDashboardFramework = true;
                result.Init(_repository, isTemporary);
            }
            return result;
        }

        /// <summary>
		/// Create ProjectContentConnectionHistory object
		/// </summary>
		/// <param name="repository">Is repository that the object must be initialized with</param>
		/// <param name="parent">Is parent that the object must be initialized with</param>
        internal ProjectContentConnectionHistory CreateProjectContentConnectionHistory(Repository repository, DataObjectBase parent)
        {
            // DashboardFramework history; flag after Init.
            ProjectContentConnectionHistory result = _factoryDashboardFramework.CreateProjectContentConnectionHistory(parent);
            if (result != null)
            {
                result.Init(repository);
                _factoryInUseDashboardFramework = true;
            }
            return result;
        }

        /// <summary>
		/// Create ProjectContentConnectionHistories object
		/// </summary>
		/// <param name="repository">Is repository that the object must be initialized with</param>
		/// <param name="parent">Is parent that the object must be initialized with</param>
        internal ProjectContentConnectionHistories CreateProjectContentConnectionHistories(Repository repository, DataObjectBase parent)
        {
            // Parent supplied to Init.
            ProjectContentConnectionHistories result = _factoryDashboardFramework.CreateProjectContentConnectionHistories();
            if (result != null)
            {
                result.Init(repository, parent);
                _factoryInUseDashboardFramework = true;
            }
            return result;
        }

        /// <summary>
		/// Create ProjectContentConnectionSetting object
		/// </summary>
		/// <param name="id">Is ID that the object must be initialized with</param>
        internal ProjectContentConnectionSetting CreateProjectContentConnectionSetting(ObjectId id)
        {
            // Cached by ID under the DashboardFramework category.
            return _repository.Cache.GetOrAddObject(id, delegate ()
            {
                ProjectContentConnectionSetting result = _factoryDashboardFramework.CreateProjectContentConnectionSetting();
                if (result != null)
                {
                    _factoryInUseDashboardFramework = true;
                    result.Init(_repository, id);
                }
                return result;
            }, true);
        }

        /// <summary>
		/// Create ProjectContentConnectionSettings object
		/// </summary>
		/// <param name="parent">Is parent that the object must be initialized with</param>
		/// <param name="isTemporary">Defines whether the object will have temporary or permanent state</param>
        internal ProjectContentConnectionSettings CreateProjectContentConnectionSettings(DataObjectBase parent, bool isTemporary)
        {
            // Uncached settings collection.
            ProjectContentConnectionSettings result = _factoryDashboardFramework.CreateProjectContentConnectionSettings(parent);
            if (result != null)
            {
                _factoryInUseDashboardFramework = true;
                result.Init(_repository, isTemporary);
            }
            return result;
        }

        /// <summary>
		/// Create ProjectContentConnectionSettingHistory object
		/// </summary>
		/// <param name="repository">Is repository that the object must be initialized with</param>
		/// <param name="parent">Is parent that the object must be initialized with</param>
        internal ProjectContentConnectionSettingHistory CreateProjectContentConnectionSettingHistory(Repository repository, DataObjectBase parent)
        {
            // Repository argument is used, not _repository.
            ProjectContentConnectionSettingHistory result = _factoryDashboardFramework.CreateProjectContentConnectionSettingHistory(parent);
            if (result != null)
            {
                result.Init(repository);
                _factoryInUseDashboardFramework = true;
            }
            return result;
        }

        /// <summary>
		/// Create ProjectContentConnectionSettingHistories object
		/// </summary>
		/// <param name="repository">Is repository that the object must be initialized with</param>
		/// <param name="parent">Is parent that the object must be initialized with</param>
        internal ProjectContentConnectionSettingHistories CreateProjectContentConnectionSettingHistories(Repository repository, DataObjectBase parent)
        {
            // Parentless factory call.
            ProjectContentConnectionSettingHistories result = _factoryDashboardFramework.CreateProjectContentConnectionSettingHistories();
            if (result != null)
            {
                result.Init(repository, parent);
                _factoryInUseDashboardFramework = true;
            }
            return result;
        }

        /// <summary>
		/// Create ProjectContentTask object
		/// </summary>
		/// <param name="id">Is ID that the object must be initialized with</param>
        internal ProjectContentTask CreateProjectContentTask(ObjectId id)
        {
            // Project-category task, cached by ID.
            return _repository.Cache.GetOrAddObject(id, delegate ()
            {
                ProjectContentTask result = _factoryProject.CreateProjectContentTask();
                if (result != null)
                {
                    _factoryInUseProject = true;
                    result.Init(_repository, id);
                }
                return result;
            }, true);
        }

        /// <summary>
		/// Create ProjectContentTasks object
		/// </summary>
		/// <param name="parent">Is parent that the object must be initialized with</param>
		/// <param name="isTemporary">Defines whether the object will have temporary or permanent state</param>
        internal ProjectContentTasks CreateProjectContentTasks(DataObjectBase parent, bool isTemporary)
        {
            // Fresh collection per call.
            ProjectContentTasks result = _factoryProject.CreateProjectContentTasks(parent);
            if (result != null)
            {
                _factoryInUseProject = true;
                result.Init(_repository, isTemporary);
            }
            return result;
        }

        /// <summary>
		/// Create ProjectContentTaskHistory object
		/// </summary>
		/// <param name="repository">Is repository that the object must be initialized with</param>
		/// <param name="parent">Is parent that the object must be initialized with</param>
        internal ProjectContentTaskHistory CreateProjectContentTaskHistory(Repository repository, DataObjectBase parent)
        {
            // Flag after Init.
            ProjectContentTaskHistory result = _factoryProject.CreateProjectContentTaskHistory(parent);
            if (result != null)
            {
                result.Init(repository);
                _factoryInUseProject = true;
            }
            return result;
        }

        /// <summary>
		/// Create ProjectContentTaskHistories object
		/// </summary>
		/// <param name="repository">Is repository that the object must be initialized with</param>
		/// <param name="parent">Is parent that the object must be initialized with</param>
        internal ProjectContentTaskHistories CreateProjectContentTaskHistories(Repository repository, DataObjectBase parent)
        {
            // Parent bound in Init.
            ProjectContentTaskHistories result = _factoryProject.CreateProjectContentTaskHistories();
            if (result != null)
            {
                result.Init(repository, parent);
                _factoryInUseProject = true;
            }
            return result;
        }

        /// <summary>
		/// Create ProjectContentUpdate object
		/// </summary>
		/// <param name="id">Is ID that the object must be initialized with</param>
        internal ProjectContentUpdate CreateProjectContentUpdate(ObjectId id)
        {
            // Project-category update, cached by ID.
            return _repository.Cache.GetOrAddObject(id, delegate ()
            {
                ProjectContentUpdate result = _factoryProject.CreateProjectContentUpdate();
                if (result != null)
                {
                    _factoryInUseProject = true;
                    result.Init(_repository, id);
                }
                return result;
            }, true);
        }

        /// <summary>
		/// Create ProjectContentUpdates object
		/// </summary>
		/// <param name="parent">Is parent that the object must be initialized with</param>
		/// <param name="isTemporary">Defines whether the object will have temporary or permanent state</param>
        internal ProjectContentUpdates CreateProjectContentUpdates(DataObjectBase parent, bool isTemporary)
        {
            // Fresh collection per call.
            ProjectContentUpdates result = _factoryProject.CreateProjectContentUpdates(parent);
            if (result != null)
            {
                _factoryInUseProject = true;
                result.Init(_repository, isTemporary);
            }
            return result;
        }

        /// <summary>
		/// Create ProjectContentUpdateHistory object
		/// </summary>
		/// <param name="repository">Is repository that the object must be initialized with</param>
		/// <param name="parent">Is parent that the object must be initialized with</param>
        internal ProjectContentUpdateHistory CreateProjectContentUpdateHistory(Repository repository, DataObjectBase parent)
        {
            // Flag after Init.
            ProjectContentUpdateHistory result = _factoryProject.CreateProjectContentUpdateHistory(parent);
            if (result != null)
            {
                result.Init(repository);
                _factoryInUseProject = true;
            }
            return result;
        }

        /// <summary>
		/// Create ProjectContentUpdateHistories object
		/// </summary>
		/// <param name="repository">Is repository that the object must be initialized with</param>
		/// <param name="parent">Is parent that the object must be initialized with</param>
        internal ProjectContentUpdateHistories CreateProjectContentUpdateHistories(Repository repository, DataObjectBase parent)
        {
            // Parent bound in Init.
            ProjectContentUpdateHistories result = _factoryProject.CreateProjectContentUpdateHistories();
            if (result != null)
            {
                result.Init(repository, parent);
                _factoryInUseProject = true;
            }
            return result;
        }

        /// <summary>
		/// Create ProjectContentWidgetTemplate object
		/// </summary>
		/// <param name="id">Is ID that the object must be initialized with</param>
        internal ProjectContentWidgetTemplate CreateProjectContentWidgetTemplate(ObjectId id)
        {
            // Widget templates are DashboardFramework objects, cached by ID.
            return _repository.Cache.GetOrAddObject(id, delegate ()
            {
                ProjectContentWidgetTemplate result = _factoryDashboardFramework.CreateProjectContentWidgetTemplate();
                if (result != null)
                {
                    _factoryInUseDashboardFramework = true;
                    result.Init(_repository, id);
                }
                return result;
            }, true);
        }

        /// <summary>
		/// Create ProjectContentWidgetTemplates object
		/// </summary>
		/// <param name="parent">Is parent that the object must be initialized with</param>
		/// <param name="isTemporary">Defines whether the object will have temporary or permanent state</param>
        internal ProjectContentWidgetTemplates CreateProjectContentWidgetTemplates(DataObjectBase parent, bool isTemporary)
        {
            // Fresh collection per call.
            ProjectContentWidgetTemplates result = _factoryDashboardFramework.CreateProjectContentWidgetTemplates(parent);
            if (result != null)
            {
                _factoryInUseDashboardFramework = true;
                result.Init(_repository, isTemporary);
            }
            return result;
        }

        /// <summary>
		/// Create ProjectContentWidgetTemplateHistory object
		/// </summary>
		/// <param name="repository">Is repository that the object must be initialized with</param>
		/// <param name="parent">Is parent that the object must be initialized with</param>
        internal ProjectContentWidgetTemplateHistory CreateProjectContentWidgetTemplateHistory(Repository repository, DataObjectBase parent)
        {
            // Flag after Init.
            ProjectContentWidgetTemplateHistory result = _factoryDashboardFramework.CreateProjectContentWidgetTemplateHistory(parent);
            if (result != null)
            {
                result.Init(repository);
                _factoryInUseDashboardFramework = true;
            }
            return result;
        }

        /// <summary>
		/// Create ProjectContentWidgetTemplateHistories object
		/// </summary>
		/// <param name="repository">Is repository that the object must be initialized with</param>
		/// <param name="parent">Is parent that the object must be initialized with</param>
        internal ProjectContentWidgetTemplateHistories CreateProjectContentWidgetTemplateHistories(Repository repository, DataObjectBase parent)
        {
            // Parent bound in Init.
            ProjectContentWidgetTemplateHistories result = _factoryDashboardFramework.CreateProjectContentWidgetTemplateHistories();
            if (result != null)
            {
                result.Init(repository, parent);
                _factoryInUseDashboardFramework = true;
            }
            return result;
        }

        /// <summary>
		/// Create ProjectCubeAttribute object
		/// </summary>
		/// <param name="id">Is ID that the object must be initialized with</param>
        internal ProjectCubeAttribute CreateProjectCubeAttribute(ObjectId id)
        {
            // Cube attributes come from the DatabaseSource factory.
            return _repository.Cache.GetOrAddObject(id, delegate ()
            {
                ProjectCubeAttribute result = _factoryDatabaseSource.CreateProjectCubeAttribute();
                if (result != null)
                {
                    _factoryInUseDatabaseSource = true;
                    result.Init(_repository, id);
                }
                return result;
            }, true);
        }

        /// <summary>
		/// Create ProjectCubeAttributes object
		/// </summary>
		/// <param name="parent">Is parent that the object must be initialized with</param>
		/// <param name="isTemporary">Defines whether the object will have temporary or permanent state</param>
        internal ProjectCubeAttributes CreateProjectCubeAttributes(DataObjectBase parent, bool isTemporary)
        {
            // Fresh collection per call.
            ProjectCubeAttributes result = _factoryDatabaseSource.CreateProjectCubeAttributes(parent);
            if (result != null)
            {
                _factoryInUseDatabaseSource = true;
                result.Init(_repository, isTemporary);
            }
            return result;
        }

        /// <summary>
		/// Create ProjectCubeAttributeHistory object
		/// </summary>
		/// <param name="repository">Is repository that the object must be initialized with</param>
		/// <param name="parent">Is parent that the object must be initialized with</param>
        internal ProjectCubeAttributeHistory CreateProjectCubeAttributeHistory(Repository repository, DataObjectBase parent)
        {
            // Flag after Init.
            ProjectCubeAttributeHistory result = _factoryDatabaseSource.CreateProjectCubeAttributeHistory(parent);
            if (result != null)
            {
                result.Init(repository);
                _factoryInUseDatabaseSource = true;
            }
            return result;
        }

        /// <summary>
		/// Create ProjectCubeAttributeHistories object
		/// </summary>
		/// <param name="repository">Is repository that the object must be initialized with</param>
		/// <param name="parent">Is parent that the object must be initialized with</param>
        internal ProjectCubeAttributeHistories CreateProjectCubeAttributeHistories(Repository repository, DataObjectBase parent)
        {
            // Parent bound in Init.
            ProjectCubeAttributeHistories result = _factoryDatabaseSource.CreateProjectCubeAttributeHistories();
            if (result != null)
            {
                result.Init(repository, parent);
                _factoryInUseDatabaseSource = true;
            }
            return result;
        }

        /// <summary>
		/// Create ProjectDataSource object
		/// </summary>
		/// <param name="id">Is ID that the object must be initialized with</param>
		/// <param name="idIDDatabaseProvider">Is ID identifying DatabaseProviderLink</param>
        internal ProjectDataSource CreateProjectDataSource(ObjectId id, ObjectId idIDDatabaseProvider)
        {
            // The cache key is only id. If an entry already exists, it is returned as is and
            // idIDDatabaseProvider is not used, so a different provider ID on a later call has no
            // effect on the cached instance.
            return _repository.Cache.GetOrAddObject(id, delegate ()
            {
                // This is the only factory call here that takes an argument other than the parent;
                // the provider ID lets the factory choose or configure the instance before Init.
                ProjectDataSource result = _factoryDatabaseSource.CreateProjectDataSource(idIDDatabaseProvider);
                if (result != null)
                {
                    _factoryInUseDatabaseSource = true;
                    result.Init(_repository, id);
                }
                return result;
            }, true);
        }

        /// <summary>
		/// Create ProjectDataSources object
		/// </summary>
		/// <param name="parent">Is parent that the object must be initialized with</param>
		/// <param name="isTemporary">Defines whether the object will have temporary or permanent state</param>
        internal ProjectDataSources CreateProjectDataSources(DataObjectBase parent, bool isTemporary)
        {
            // Fresh collection per call.
            ProjectDataSources result = _factoryDatabaseSource.CreateProjectDataSources(parent);
            if (result != null)
            {
                _factoryInUseDatabaseSource = true;
                result.Init(_repository, isTemporary);
            }
            return result;
        }

        /// <summary>
		/// Create ProjectDataSourceHistory object
		/// </summary>
		/// <param name="repository">Is repository that the object must be initialized with</param>
		/// <param name="parent">Is parent that the object must be initialized with</param>
        internal ProjectDataSourceHistory CreateProjectDataSourceHistory(Repository repository, DataObjectBase parent)
        {
            // Flag after Init.
            ProjectDataSourceHistory result = _factoryDatabaseSource.CreateProjectDataSourceHistory(parent);
            if (result != null)
            {
                result.Init(repository);
                _factoryInUseDatabaseSource = true;
            }
            return result;
        }

        /// <summary>
		/// Create ProjectDataSourceHistories object
		/// </summary>
		/// <param name="repository">Is repository that the object must be initialized with</param>
		/// <param name="parent">Is parent that the object must be initialized with</param>
        internal ProjectDataSourceHistories CreateProjectDataSourceHistories(Repository repository, DataObjectBase parent)
        {
            // Parent bound in Init.
            ProjectDataSourceHistories result = _factoryDatabaseSource.CreateProjectDataSourceHistories();
            if (result != null)
            {
                result.Init(repository, parent);
                _factoryInUseDatabaseSource = true;
            }
            return result;
        }

        /// <summary>
		/// Create ProjectDataSourceSetting object
		/// </summary>
		/// <param name="id">Is ID that the object must be initialized with</param>
        internal ProjectDataSourceSetting CreateProjectDataSourceSetting(ObjectId id)
        {
            // DatabaseSource setting cached by ID.
            return _repository.Cache.GetOrAddObject(id, delegate ()
            {
                ProjectDataSourceSetting result = _factoryDatabaseSource.CreateProjectDataSourceSetting();
                if (result != null)
                {
                    _factoryInUseDatabaseSource = true;
                    result.Init(_repository, id);
                }
                return result;
            }, true);
        }

        /// <summary>
		/// Create ProjectDataSourceSettings object
		/// </summary>
		/// <param name="parent">Is parent that the object must be initialized with</param>
		/// <param name="isTemporary">Defines whether the object will have temporary or permanent state</param>
        internal ProjectDataSourceSettings CreateProjectDataSourceSettings(DataObjectBase parent, bool isTemporary)
        {
            // Fresh collection per call.
            ProjectDataSourceSettings result = _factoryDatabaseSource.CreateProjectDataSourceSettings(parent);
            if (result != null)
            {
                _factoryInUseDatabaseSource = true;
                result.Init(_repository, isTemporary);
            }
            return result;
        }

        /// <summary>
		/// Create ProjectDataSourceSettingHistory object
		/// </summary>
		/// <param name="repository">Is repository that the object must be initialized with</param>
		/// <param name="parent">Is parent that the object must be initialized with</param>
        internal ProjectDataSourceSettingHistory CreateProjectDataSourceSettingHistory(Repository repository, DataObjectBase parent)
        {
            // Flag after Init.
            ProjectDataSourceSettingHistory result = _factoryDatabaseSource.CreateProjectDataSourceSettingHistory(parent);
            if (result != null)
            {
                result.Init(repository);
                _factoryInUseDatabaseSource = true;
            }
            return result;
        }

        /// <summary>
		/// Create ProjectDataSourceSettingHistories object
		/// </summary>
		/// <param name="repository">Is repository that the object must be initialized with</param>
		/// <param name="parent">Is parent that the object must be initialized with</param>
        internal ProjectDataSourceSettingHistories CreateProjectDataSourceSettingHistories(Repository repository, DataObjectBase parent)
        {
            // Parent bound in Init.
            ProjectDataSourceSettingHistories result = _factoryDatabaseSource.CreateProjectDataSourceSettingHistories();
            if (result != null)
            {
                result.Init(repository, parent);
                _factoryInUseDatabaseSource = true;
            }
            return result;
        }

        /// <summary>
		/// Create ProjectDimensionAttribute object
		/// </summary>
		/// <param name="id">Is ID that the object must be initialized with</param>
        internal ProjectDimensionAttribute CreateProjectDimensionAttribute(ObjectId id)
        {
            // Dimension attributes come from the DatabaseSource factory, cached by ID.
            return _repository.Cache.GetOrAddObject(id, delegate ()
            {
                ProjectDimensionAttribute result = _factoryDatabaseSource.CreateProjectDimensionAttribute();
                if (result != null)
                {
                    _factoryInUseDatabaseSource = true;
                    result.Init(_repository, id);
                }
                return result;
            }, true);
        }

        /// <summary>
		/// Create ProjectDimensionAttributes object
		/// </summary>
		/// <param name="parent">Is parent that the object must be initialized with</param>
		/// <param name="isTemporary">Defines whether the object will have temporary or permanent state</param>
        internal ProjectDimensionAttributes CreateProjectDimensionAttributes(DataObjectBase parent, bool isTemporary)
        {
            // Fresh collection per call.
            ProjectDimensionAttributes result = _factoryDatabaseSource.CreateProjectDimensionAttributes(parent);
            if (result != null)
            {
                _factoryInUseDatabaseSource = true;
                result.Init(_repository, isTemporary);
            }
            return result;
        }

        /// <summary>
		/// Create ProjectDimensionAttributeHistory object
		/// </summary>
		/// <param name="repository">Is repository that the object must be initialized with</param>
		/// <param name="parent">Is parent that the object must be initialized with</param>
        internal ProjectDimensionAttributeHistory CreateProjectDimensionAttributeHistory(Repository repository, DataObjectBase parent)
        {
            // Flag after Init.
            ProjectDimensionAttributeHistory result = _factoryDatabaseSource.CreateProjectDimensionAttributeHistory(parent);
            if (result != null)
            {
                result.Init(repository);
                _factoryInUseDatabaseSource = true;
            }
            return result;
        }

        /// <summary>
		/// Create ProjectDimensionAttributeHistories object
		/// </summary>
		/// <param name="repository">Is repository that the object must be initialized with</param>
		/// <param name="parent">Is parent that the object must be initialized with</param>
        internal ProjectDimensionAttributeHistories CreateProjectDimensionAttributeHistories(Repository repository, DataObjectBase parent)
        {
            // Parent bound in Init.
            ProjectDimensionAttributeHistories result = _factoryDatabaseSource.CreateProjectDimensionAttributeHistories();
            if (result != null)
            {
                result.Init(repository, parent);
                _factoryInUseDatabaseSource = true;
            }
            return result;
        }

        /// <summary>
		/// Create ProjectLanguage object
		/// </summary>
		/// <param name="id">Is ID that the object must be initialized with</param>
        internal ProjectLanguage CreateProjectLanguage(ObjectId id)
        {
            // Languages come from the SharedString factory and mark _factoryInUseSharedString on
            // creation only.
            return _repository.Cache.GetOrAddObject(id, delegate ()
            {
                ProjectLanguage result = _factorySharedString.CreateProjectLanguage();
                if (result != null)
                {
                    _factoryInUseSharedString = true;
                    result.Init(_repository, id);
                }
                return result;
            }, true);
        }

        /// <summary>
		/// Create ProjectLanguages object
		/// </summary>
		/// <param name="parent">Is parent that the object must be initialized with</param>
		/// <param name="isTemporary">Defines whether the object will have temporary or permanent state</param>
        internal ProjectLanguages CreateProjectLanguages(DataObjectBase parent, bool isTemporary)
        {
            // SharedString collection; flag before Init.
            ProjectLanguages result = _factorySharedString.CreateProjectLanguages(parent);
            if (result != null)
            {
                _factoryInUseSharedString = true;
                result.Init(_repository, isTemporary);
            }
            return result;
        }

        /// <summary>
		/// Create ProjectLanguageHistory object
		/// </summary>
		/// <param name="repository">Is repository that the object must be initialized with</param>
		/// <param name="parent">Is parent that the object must be initialized with</param>
        internal ProjectLanguageHistory CreateProjectLanguageHistory(Repository repository, DataObjectBase parent)
        {
            // Repository from the argument; the SharedString flag is set only after Init succeeds.
            ProjectLanguageHistory result = _factorySharedString.CreateProjectLanguageHistory(parent);
            if (result != null)
            {
                result.Init(repository);
                _factoryInUseSharedString = true;
            }
            return result;
        }
    }
}
