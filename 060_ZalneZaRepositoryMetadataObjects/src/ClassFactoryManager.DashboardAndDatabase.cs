/*
 * Builds repository metadata objects for dashboard catalog settings and permissions, dashboard
 * framework items, database sources and data links by handing construction to one of four
 * sub-factories and then initializing the result against the repository. Each creator records that
 * its sub-factory was used by setting a matching in-use flag, but only when that sub-factory
 * returned a non-null object. Single objects keyed by ObjectId are built inside a delegate passed
 * to _repository.Cache.GetOrAddObject, while collections, history entries and history collections
 * are built directly and returned. These shapes differ in where the parent goes and which
 * repository is used: collections pass parent to the sub-factory and initialize with the
 * _repository field and isTemporary, history entries pass parent to the sub-factory and initialize
 * with the repository argument, and history collections pass nothing to the sub-factory and give
 * both the repository argument and parent to Init.
 */
using ZalneZa.Common;
using ZalneZa.Log;
using ZalneZa.Repository.Resources;
using Common = ZalneZa.Service.Common;
using Log = ZalneZa.Log;

namespace ZalneZa.Repository.Metadata.Objects
{
    public sealed partial class ClassFactoryManager
    {
        #region DashboardCatalogRoleSettings

        /// <summary>
        /// Builds a DashboardCatalogRoleSettings collection under parent through the project
        /// sub-factory. Only that sub-factory call uses parent. Init then receives the shared
        /// _repository field rather than a repository argument, together with isTemporary.
        /// </summary>
        internal DashboardCatalogRoleSettings CreateDashboardCatalogRoleSettings(DataObjectBase parent, bool isTemporary)
        {
            // _factoryProject does all the construction. This method only adds the flag update and
            // the initialization around it.
            DashboardCatalogRoleSettings newObject = _factoryProject.CreateDashboardCatalogRoleSettings(parent);

            // A null result from the sub-factory skips both the flag and Init. The caller gets
            // null, and _factoryInUseProject keeps whatever value it already had.
            if (newObject != null)
            {
                // The flag is raised before Init. If Init throws, the project sub-factory is still
                // recorded as used even though no object reaches the caller.
                _factoryInUseProject = true;
                newObject.Init(_repository, isTemporary);
            }
            return newObject;
        }

        #endregion

        #region DashboardCatalogRoleSettingHistory

        /// <summary>
        /// Builds one DashboardCatalogRoleSettingHistory entry for parent. Unlike the collection
        /// creators, Init uses the repository argument, which need not be the same instance as the
        /// _repository field.
        /// </summary>
        internal DashboardCatalogRoleSettingHistory CreateDashboardCatalogRoleSettingHistory(Repository repository, DataObjectBase parent)
        {
            DashboardCatalogRoleSettingHistory newObject = _factoryProject.CreateDashboardCatalogRoleSettingHistory(parent);
            // Same null guard as the collection creators: with no object there is no Init call and
            // no change to _factoryInUseProject.
            if (newObject != null)
            {
                // Here Init runs before the flag is set, the reverse of the collection and
                // keyed-object creators. An exception from Init therefore leaves
                // _factoryInUseProject untouched.
                newObject.Init(repository);
                _factoryInUseProject = true;
            }
            return newObject;
        }

        #endregion

        #region DashboardCatalogRoleSettingHistories

        /// <summary>
        /// Builds the DashboardCatalogRoleSettingHistories collection. The sub-factory call takes
        /// no arguments, and parent is supplied afterwards through Init together with the
        /// repository argument.
        /// </summary>
        internal DashboardCatalogRoleSettingHistories CreateDashboardCatalogRoleSettingHistories(Repository repository, DataObjectBase parent)
        {
            // The sub-factory never sees parent, so the link between this collection and its owner
            // exists only after Init has run.
            DashboardCatalogRoleSettingHistories newObject = _factoryProject.CreateDashboardCatalogRoleSettingHistories();
            if (newObject != null)
            {
                // As in the single history creator, Init comes before the flag, so a failing Init
                // leaves the flag unset.
                newObject.Init(repository, parent);
                _factoryInUseProject = true;
            }
            return newObject;
        }

        #endregion

        #region DashboardCatalogUserPermission
        /// <summary>
        /// Returns the DashboardCatalogUserPermission for id through the repository cache. It
        /// passes a delegate that builds and initializes the object, and passes the third argument
        /// true on unchanged.
        /// </summary>
        internal DashboardCatalogUserPermission CreateDashboardCatalogUserPermission(ObjectId id)
        {
            // The sub-factory call, the flag update and Init all sit inside the delegate, so they
            // happen only if and when the cache invokes it. The method returns whatever
            // GetOrAddObject returns.
            return _repository.Cache.GetOrAddObject(id, () =>
            {
                // The keyed sub-factory call takes no arguments. The object's identity is supplied
                // afterwards through Init, using the same id that keys the cache.
                DashboardCatalogUserPermission newObject = _factoryProject.CreateDashboardCatalogUserPermission();

                if (newObject != null)
                {
                    // Because the flag is set inside the delegate, a lookup that never invokes the
                    // delegate does not mark _factoryProject as used.
                    _factoryInUseProject = true;
                    // Init receives the _repository field, the same repository whose Cache is
                    // being asked for the object, plus the id.
                    newObject.Init(_repository, id);
                }
                // If the sub-factory produced null, the delegate hands null to the cache; what
                // follows from that depends on GetOrAddObject.
                return newObject;
            }, true);
        }
        #endregion

        #region DashboardCatalogUserPermissions

        /// <summary>
        /// Builds a DashboardCatalogUserPermissions collection for parent through _factoryProject
        /// and initializes it against _repository with isTemporary. A null sub-factory result is
        /// returned as is and leaves the flag alone.
        /// </summary>
        internal DashboardCatalogUserPermissions CreateDashboardCatalogUserPermissions(DataObjectBase parent, bool isTemporary)
        {
            DashboardCatalogUserPermissions newObject = _factoryProject.CreateDashboardCatalogUserPermissions(parent);

            if (newObject != null)
            {
                _factoryInUseProject = true;
                newObject.Init(_repository, isTemporary);
            }
            return newObject;
        }

        #endregion

        #region DashboardCatalogUserPermissionHistory

        /// <summary>
        /// Creates a DashboardCatalogUserPermissionHistory entry. parent goes to the project
        /// sub-factory, the repository argument goes to Init, and _factoryInUseProject is set only
        /// after Init completes.
        /// </summary>
        internal DashboardCatalogUserPermissionHistory CreateDashboardCatalogUserPermissionHistory(Repository repository, DataObjectBase parent)
        {
            DashboardCatalogUserPermissionHistory newObject = _factoryProject.CreateDashboardCatalogUserPermissionHistory(parent);
            if (newObject != null)
            {
                newObject.Init(repository);
                _factoryInUseProject = true;
            }
            return newObject;
        }

        #endregion

        #region DashboardCatalogUserPermissionHistories

        /// <summary>
        /// Builds DashboardCatalogUserPermissionHistories with a parameterless sub-factory call. It
        /// then attaches repository and parent through Init before recording that _factoryProject
        /// was used.
        /// </summary>
        internal DashboardCatalogUserPermissionHistories CreateDashboardCatalogUserPermissionHistories(Repository repository, DataObjectBase parent)
        {
            DashboardCatalogUserPermissionHistories newObject = _factoryProject.CreateDashboardCatalogUserPermissionHistories();
            if (newObject != null)
            {
                newObject.Init(repository, parent);
                _factoryInUseProject = true;
            }
            return newObject;
        }

        #endregion

        #region DashboardCatalogUserSetting
        /// <summary>
        /// Looks up or builds the DashboardCatalogUserSetting for id through _repository.Cache. The
        /// delegate creates the object with _factoryProject and initializes it with _repository and
        /// id.
        /// </summary>
        internal DashboardCatalogUserSetting CreateDashboardCatalogUserSetting(ObjectId id)
        {
            return _repository.Cache.GetOrAddObject(id, () =>
            {
                DashboardCatalogUserSetting newObject = _factoryProject.CreateDashboardCatalogUserSetting();

                if (newObject != null)
                {
                    // The flag is set ahead of Init, matching the other keyed creators, so a
                    // throwing Init still leaves _factoryInUseProject true.
                    _factoryInUseProject = true;
                    newObject.Init(_repository, id);
                }
                return newObject;
            }, true);
        }
        #endregion

        #region DashboardCatalogUserSettings

        /// <summary>
        /// Creates a DashboardCatalogUserSettings collection. For example, with isTemporary true
        /// and a non-null sub-factory result, _factoryInUseProject becomes true and
        /// Init(_repository, true) runs before the collection is returned.
        /// </summary>
        internal DashboardCatalogUserSettings CreateDashboardCatalogUserSettings(DataObjectBase parent, bool isTemporary)
        {
            DashboardCatalogUserSettings newObject = _factoryProject.CreateDashboardCatalogUserSettings(parent);

            if (newObject != null)
            {
                _factoryInUseProject = true;
                newObject.Init(_repository, isTemporary);
            }
            return newObject;
        }

        #endregion

        #region DashboardCatalogUserSettingHistory

        /// <summary>
        /// Builds a history entry for a DashboardCatalogUserSetting. The sub-factory receives
        /// parent, Init receives only the repository argument, and the flag is set after Init.
        /// </summary>
        internal DashboardCatalogUserSettingHistory CreateDashboardCatalogUserSettingHistory(Repository repository, DataObjectBase parent)
        {
            DashboardCatalogUserSettingHistory newObject = _factoryProject.CreateDashboardCatalogUserSettingHistory(parent);
            if (newObject != null)
            {
                newObject.Init(repository);
                _factoryInUseProject = true;
            }
            return newObject;
        }

        #endregion

        #region DashboardCatalogUserSettingHistories

        /// <summary>
        /// Builds a history collection for DashboardCatalogUserSetting entries without sub-factory
        /// arguments and ties it to repository and parent in Init. It is the last of the creators
        /// here that use _factoryProject.
        /// </summary>
        internal DashboardCatalogUserSettingHistories CreateDashboardCatalogUserSettingHistories(Repository repository, DataObjectBase parent)
        {
            DashboardCatalogUserSettingHistories newObject = _factoryProject.CreateDashboardCatalogUserSettingHistories();
            if (newObject != null)
            {
                newObject.Init(repository, parent);
                _factoryInUseProject = true;
            }
            return newObject;
        }

        #endregion

        #region DashboardCollapsingDirectionType
        /// <summary>
        /// From here on the dashboard framework sub-factory and its flag
        /// _factoryInUseDashboardFramework are used. DashboardCollapsingDirectionType is resolved
        /// by id through the cache, with creation deferred into the delegate.
        /// </summary>
        internal DashboardCollapsingDirectionType CreateDashboardCollapsingDirectionType(ObjectId id)
        {
            return _repository.Cache.GetOrAddObject(id, () =>
            {
                // Only the sub-factory and the flag differ from the project-based keyed creators.
                // The delegate still returns null when construction yields nothing.
                DashboardCollapsingDirectionType newObject = _factoryDashboardFramework.CreateDashboardCollapsingDirectionType();

                if (newObject != null)
                {
                    _factoryInUseDashboardFramework = true;
                    newObject.Init(_repository, id);
                }
                return newObject;
            }, true);
        }
        #endregion

        #region DashboardCollapsingDirectionTypes

        /// <summary>
        /// Builds DashboardCollapsingDirectionTypes under parent via _factoryDashboardFramework. It
        /// marks that sub-factory as used before Init(_repository, isTemporary) runs.
        /// </summary>
        internal DashboardCollapsingDirectionTypes CreateDashboardCollapsingDirectionTypes(DataObjectBase parent, bool isTemporary)
        {
            DashboardCollapsingDirectionTypes newObject = _factoryDashboardFramework.CreateDashboardCollapsingDirectionTypes(parent);

            if (newObject != null)
            {
                _factoryInUseDashboardFramework = true;
                newObject.Init(_repository, isTemporary);
            }
            return newObject;
        }

        #endregion

        #region DashboardFolder
        /// <summary>
        /// Resolves a DashboardFolder by id through _repository.Cache. For example, calling twice
        /// with the same id passes the same key both times; whether the delegate builds a second
        /// object is decided by GetOrAddObject, not here.
        /// </summary>
        internal DashboardFolder CreateDashboardFolder(ObjectId id)
        {
            return _repository.Cache.GetOrAddObject(id, () =>
            {
                DashboardFolder newObject = _factoryDashboardFramework.CreateDashboardFolder();

                if (newObject != null)
                {
                    // The flag is set only on the path where the delegate actually produced a
                    // folder.
                    _factoryInUseDashboardFramework = true;
                    newObject.Init(_repository, id);
                }
                return newObject;
            }, true);
        }
        #endregion

        #region DashboardFolders

        /// <summary>
        /// Builds a DashboardFolders collection for parent. isTemporary is passed straight to Init,
        /// and null from the sub-factory comes back to the caller as null.
        /// </summary>
        internal DashboardFolders CreateDashboardFolders(DataObjectBase parent, bool isTemporary)
        {
            DashboardFolders newObject = _factoryDashboardFramework.CreateDashboardFolders(parent);

            if (newObject != null)
            {
                _factoryInUseDashboardFramework = true;
                newObject.Init(_repository, isTemporary);
            }
            return newObject;
        }

        #endregion

        #region DashboardFolderHistory

        /// <summary>
        /// Creates a DashboardFolderHistory entry. The sub-factory gets parent, and Init gets the
        /// repository argument rather than _repository, so history can be built against a
        /// repository instance passed in by the caller.
        /// </summary>
        internal DashboardFolderHistory CreateDashboardFolderHistory(Repository repository, DataObjectBase parent)
        {
            DashboardFolderHistory newObject = _factoryDashboardFramework.CreateDashboardFolderHistory(parent);
            if (newObject != null)
            {
                // Init before the flag: _factoryInUseDashboardFramework changes only once the
                // history entry has been initialized.
                newObject.Init(repository);
                _factoryInUseDashboardFramework = true;
            }
            return newObject;
        }

        #endregion

        #region DashboardFolderHistories

        /// <summary>
        /// Builds DashboardFolderHistories, giving parent to Init instead of the sub-factory. The
        /// flag is raised only after Init succeeds.
        /// </summary>
        internal DashboardFolderHistories CreateDashboardFolderHistories(Repository repository, DataObjectBase parent)
        {
            DashboardFolderHistories newObject = _factoryDashboardFramework.CreateDashboardFolderHistories();
            if (newObject != null)
            {
                newObject.Init(repository, parent);
                _factoryInUseDashboardFramework = true;
            }
            return newObject;
        }

        #endregion

        #region DashboardFolderRolePermission
        /// <summary>
        /// Resolves a DashboardFolderRolePermission by id. Construction, flag update and
        /// Init(_repository, id) happen inside the delegate given to the cache, with true as the
        /// third argument.
        /// </summary>
        internal DashboardFolderRolePermission CreateDashboardFolderRolePermission(ObjectId id)
        {
            return _repository.Cache.GetOrAddObject(id, () =>
            {
                DashboardFolderRolePermission newObject = _factoryDashboardFramework.CreateDashboardFolderRolePermission();

                if (newObject != null)
                {
                    _factoryInUseDashboardFramework = true;
                    newObject.Init(_repository, id);
                }
                return newObject;
            }, true);
        }
        #endregion

        #region DashboardFolderRolePermissions

        /// <summary>
        /// Builds a DashboardFolderRolePermissions collection under parent. The flag precedes
        /// Init(_repository, isTemporary), following the collection pattern.
        /// </summary>
        internal DashboardFolderRolePermissions CreateDashboardFolderRolePermissions(DataObjectBase parent, bool isTemporary)
        {
            DashboardFolderRolePermissions newObject = _factoryDashboardFramework.CreateDashboardFolderRolePermissions(parent);

            if (newObject != null)
            {
                _factoryInUseDashboardFramework = true;
                newObject.Init(_repository, isTemporary);
            }
            return newObject;
        }

        #endregion

        #region DashboardFolderRolePermissionHistory

        /// <summary>
        /// Creates a DashboardFolderRolePermissionHistory entry for parent. The entry is
        /// initialized with the repository argument, and the framework flag is set afterwards.
        /// </summary>
        internal DashboardFolderRolePermissionHistory CreateDashboardFolderRolePermissionHistory(Repository repository, DataObjectBase parent)
        {
            DashboardFolderRolePermissionHistory newObject = _factoryDashboardFramework.CreateDashboardFolderRolePermissionHistory(parent);
            if (newObject != null)
            {
                newObject.Init(repository);
                _factoryInUseDashboardFramework = true;
            }
            return newObject;
        }

        #endregion

        #region DashboardFolderRolePermissionHistories

        /// <summary>
        /// Builds DashboardFolderRolePermissionHistories. The sub-factory is called with no parent;
        /// Init supplies repository and parent before the flag is set.
        /// </summary>
        internal DashboardFolderRolePermissionHistories CreateDashboardFolderRolePermissionHistories(Repository repository, DataObjectBase parent)
        {
            DashboardFolderRolePermissionHistories newObject = _factoryDashboardFramework.CreateDashboardFolderRolePermissionHistories();
            if (newObject != null)
            {
                newObject.Init(repository, parent);
                _factoryInUseDashboardFramework = true;
            }
            return newObject;
        }

        #endregion

        #region DashboardFolderUserPermission
        /// <summary>
        /// Resolves a DashboardFolderUserPermission by id through the cache. The delegate returns
        /// the new object, or null when the framework sub-factory produced none.
        /// </summary>
        internal DashboardFolderUserPermission CreateDashboardFolderUserPermission(ObjectId id)
        {
            return _repository.Cache.GetOrAddObject(id, () =>
            {
                DashboardFolderUserPermission newObject = _factoryDashboardFramework.CreateDashboardFolderUserPermission();

                if (newObject != null)
                {
                    _factoryInUseDashboardFramework = true;
                    newObject.Init(_repository, id);
                }
                return newObject;
            }, true);
        }
        #endregion

        #region DashboardFolderUserPermissions

        /// <summary>
        /// Builds DashboardFolderUserPermissions under parent and initializes it against the
        /// _repository field with the caller's isTemporary value.
        /// </summary>
        internal DashboardFolderUserPermissions CreateDashboardFolderUserPermissions(DataObjectBase parent, bool isTemporary)
        {
            DashboardFolderUserPermissions newObject = _factoryDashboardFramework.CreateDashboardFolderUserPermissions(parent);

            if (newObject != null)
            {
                _factoryInUseDashboardFramework = true;
                newObject.Init(_repository, isTemporary);
            }
            return newObject;
        }

        #endregion

        #region DashboardFolderUserPermissionHistory

        /// <summary>
        /// Creates a DashboardFolderUserPermissionHistory entry. Init(repository) runs before
        /// _factoryInUseDashboardFramework is set, so a failure during Init leaves the flag as it
        /// was.
        /// </summary>
        internal DashboardFolderUserPermissionHistory CreateDashboardFolderUserPermissionHistory(Repository repository, DataObjectBase parent)
        {
            DashboardFolderUserPermissionHistory newObject = _factoryDashboardFramework.CreateDashboardFolderUserPermissionHistory(parent);
            if (newObject != null)
            {
                newObject.Init(repository);
                _factoryInUseDashboardFramework = true;
            }
            return newObject;
        }

        #endregion

        #region DashboardFolderUserPermissionHistories

        /// <summary>
        /// Builds DashboardFolderUserPermissionHistories, binding repository and parent through
        /// Init after a parameterless sub-factory call.
        /// </summary>
        internal DashboardFolderUserPermissionHistories CreateDashboardFolderUserPermissionHistories(Repository repository, DataObjectBase parent)
        {
            DashboardFolderUserPermissionHistories newObject = _factoryDashboardFramework.CreateDashboardFolderUserPermissionHistories();
            if (newObject != null)
            {
                newObject.Init(repository, parent);
                _factoryInUseDashboardFramework = true;
            }
            return newObject;
        }

        #endregion

        #region DashboardLayout
        /// <summary>
        /// Resolves a DashboardLayout by id. The layout is created by _factoryDashboardFramework
        /// and initialized with _repository and the same id used as the cache key.
        /// </summary>
        internal DashboardLayout CreateDashboardLayout(ObjectId id)
        {
            return _repository.Cache.GetOrAddObject(id, () =>
            {
                DashboardLayout newObject = _factoryDashboardFramework.CreateDashboardLayout();

                if (newObject != null)
                {
                    _factoryInUseDashboardFramework = true;
                    newObject.Init(_repository, id);
                }
                return newObject;
            }, true);
        }
        #endregion

        #region DashboardLayouts

        /// <summary>
        /// Builds a DashboardLayouts collection for parent. A null sub-factory result skips both
        /// the flag and Init(_repository, isTemporary).
        /// </summary>
        internal DashboardLayouts CreateDashboardLayouts(DataObjectBase parent, bool isTemporary)
        {
            DashboardLayouts newObject = _factoryDashboardFramework.CreateDashboardLayouts(parent);

            if (newObject != null)
            {
                _factoryInUseDashboardFramework = true;
                newObject.Init(_repository, isTemporary);
            }
            return newObject;
        }

        #endregion

        #region DashboardLayoutHistory

        /// <summary>
        /// Creates a DashboardLayoutHistory entry. parent reaches only the sub-factory, and Init
        /// receives only the repository argument.
        /// </summary>
        internal DashboardLayoutHistory CreateDashboardLayoutHistory(Repository repository, DataObjectBase parent)
        {
            DashboardLayoutHistory newObject = _factoryDashboardFramework.CreateDashboardLayoutHistory(parent);
            if (newObject != null)
            {
                newObject.Init(repository);
                _factoryInUseDashboardFramework = true;
            }
            return newObject;
        }

        #endregion

        #region DashboardLayoutHistories

        /// <summary>
        /// Builds DashboardLayoutHistories without passing parent to the sub-factory;
        /// Init(repository, parent) establishes both links before the flag is set.
        /// </summary>
        internal DashboardLayoutHistories CreateDashboardLayoutHistories(Repository repository, DataObjectBase parent)
        {
            DashboardLayoutHistories newObject = _factoryDashboardFramework.CreateDashboardLayoutHistories();
            if (newObject != null)
            {
                newObject.Init(repository, parent);
                _factoryInUseDashboardFramework = true;
            }
            return newObject;
        }

        #endregion

        #region DashboardRolePermission
        /// <summary>
        /// Resolves a DashboardRolePermission by id through the cache, deferring the framework
        /// sub-factory call and Init into the delegate.
        /// </summary>
        internal DashboardRolePermission CreateDashboardRolePermission(ObjectId id)
        {
            return _repository.Cache.GetOrAddObject(id, () =>
            {
                DashboardRolePermission newObject = _factoryDashboardFramework.CreateDashboardRolePermission();

                if (newObject != null)
                {
                    _factoryInUseDashboardFramework = true;
                    newObject.Init(_repository, id);
                }
                return newObject;
            }, true);
        }
        #endregion

        #region DashboardRolePermissions

        /// <summary>
        /// Builds a DashboardRolePermissions collection. The framework flag is set before Init, so
        /// it reflects a non-null construction even if initialization later fails.
        /// </summary>
        internal DashboardRolePermissions CreateDashboardRolePermissions(DataObjectBase parent, bool isTemporary)
        {
            DashboardRolePermissions newObject = _factoryDashboardFramework.CreateDashboardRolePermissions(parent);

            if (newObject != null)
            {
                _factoryInUseDashboardFramework = true;
                newObject.Init(_repository, isTemporary);
            }
            return newObject;
        }

        #endregion

        #region DashboardRolePermissionHistory

        /// <summary>
        /// Creates a DashboardRolePermissionHistory entry for parent, initialized with the
        /// repository argument, with the flag set afterwards.
        /// </summary>
        internal DashboardRolePermissionHistory CreateDashboardRolePermissionHistory(Repository repository, DataObjectBase parent)
        {
            DashboardRolePermissionHistory newObject = _factoryDashboardFramework.CreateDashboardRolePermissionHistory(parent);
            if (newObject != null)
            {
                newObject.Init(repository);
                _factoryInUseDashboardFramework = true;
            }
            return newObject;
        }

        #endregion

        #region DashboardRolePermissionHistories

        /// <summary>
        /// Builds DashboardRolePermissionHistories and attaches repository and parent through Init.
        /// A null sub-factory result is returned without any flag change.
        /// </summary>
        internal DashboardRolePermissionHistories CreateDashboardRolePermissionHistories(Repository repository, DataObjectBase parent)
        {
            DashboardRolePermissionHistories newObject = _factoryDashboardFramework.CreateDashboardRolePermissionHistories();
            if (newObject != null)
            {
                newObject.Init(repository, parent);
                _factoryInUseDashboardFramework = true;
            }
            return newObject;
        }

        #endregion

        #region DashboardTheme
        /// <summary>
        /// Resolves a DashboardTheme by id. If the sub-factory returns null, the delegate returns
        /// null and Init is never called with that id.
        /// </summary>
        internal DashboardTheme CreateDashboardTheme(ObjectId id)
        {
            return _repository.Cache.GetOrAddObject(id, () =>
            {
                DashboardTheme newObject = _factoryDashboardFramework.CreateDashboardTheme();

                if (newObject != null)
                {
                    _factoryInUseDashboardFramework = true;
                    newObject.Init(_repository, id);
                }
                return newObject;
            }, true);
        }
        #endregion

        #region DashboardThemes

        /// <summary>
        /// Builds a DashboardThemes collection under parent and initializes it with _repository and
        /// isTemporary.
        /// </summary>
        internal DashboardThemes CreateDashboardThemes(DataObjectBase parent, bool isTemporary)
        {
            DashboardThemes newObject = _factoryDashboardFramework.CreateDashboardThemes(parent);

            if (newObject != null)
            {
                _factoryInUseDashboardFramework = true;
                newObject.Init(_repository, isTemporary);
            }
            return newObject;
        }

        #endregion

        #region DashboardThemeHistory

        /// <summary>
        /// Creates a DashboardThemeHistory entry. Unlike the keyed and collection creators, it uses
        /// the repository argument, and it sets the flag only after Init.
        /// </summary>
        internal DashboardThemeHistory CreateDashboardThemeHistory(Repository repository, DataObjectBase parent)
        {
            DashboardThemeHistory newObject = _factoryDashboardFramework.CreateDashboardThemeHistory(parent);
            if (newObject != null)
            {
                newObject.Init(repository);
                _factoryInUseDashboardFramework = true;
            }
            return newObject;
        }

        #endregion

        #region DashboardThemeHistories

        /// <summary>
        /// Builds DashboardThemeHistories from a parameterless sub-factory call and hands
        /// repository and parent to Init.
        /// </summary>
        internal DashboardThemeHistories CreateDashboardThemeHistories(Repository repository, DataObjectBase parent)
        {
            DashboardThemeHistories newObject = _factoryDashboardFramework.CreateDashboardThemeHistories();
            if (newObject != null)
            {
                newObject.Init(repository, parent);
                _factoryInUseDashboardFramework = true;
            }
            return newObject;
        }

        #endregion

        #region DashboardUserPermission
        /// <summary>
        /// Resolves a DashboardUserPermission by id through _repository.Cache. The flag and Init
        /// run inside the delegate, and only for a non-null object.
        /// </summary>
        internal DashboardUserPermission CreateDashboardUserPermission(ObjectId id)
        {
            return _repository.Cache.GetOrAddObject(id, () =>
            {
                DashboardUserPermission newObject = _factoryDashboardFramework.CreateDashboardUserPermission();

                if (newObject != null)
                {
                    _factoryInUseDashboardFramework = true;
                    newObject.Init(_repository, id);
                }
                return newObject;
            }, true);
        }
        #endregion

        #region DashboardUserPermissions

        /// <summary>
        /// Builds a DashboardUserPermissions collection for parent, marking
        /// _factoryDashboardFramework as used before Init(_repository, isTemporary).
        /// </summary>
        internal DashboardUserPermissions CreateDashboardUserPermissions(DataObjectBase parent, bool isTemporary)
        {
            DashboardUserPermissions newObject = _factoryDashboardFramework.CreateDashboardUserPermissions(parent);

            if (newObject != null)
            {
                _factoryInUseDashboardFramework = true;
                newObject.Init(_repository, isTemporary);
            }
            return newObject;
        }

        #endregion

        #region DashboardUserPermissionHistory

        /// <summary>
        /// Creates a DashboardUserPermissionHistory entry: parent goes to the sub-factory, the
        /// repository argument goes to Init, and the flag follows Init.
        /// </summary>
        internal DashboardUserPermissionHistory CreateDashboardUserPermissionHistory(Repository repository, DataObjectBase parent)
        {
            DashboardUserPermissionHistory newObject = _factoryDashboardFramework.CreateDashboardUserPermissionHistory(parent);
            if (newObject != null)
            {
                newObject.Init(repository);
                _factoryInUseDashboardFramework = true;
            }
            return newObject;
        }

        #endregion

        #region DashboardUserPermissionHistories

        /// <summary>
        /// Builds DashboardUserPermissionHistories, with parent supplied only through Init together
        /// with repository.
        /// </summary>
        internal DashboardUserPermissionHistories CreateDashboardUserPermissionHistories(Repository repository, DataObjectBase parent)
        {
            DashboardUserPermissionHistories newObject = _factoryDashboardFramework.CreateDashboardUserPermissionHistories();
            if (newObject != null)
            {
                newObject.Init(repository, parent);
                _factoryInUseDashboardFramework = true;
            }
            return newObject;
        }

        #endregion

        #region DashboardWidget
        /// <summary>
        /// Resolves a DashboardWidget by id. The widget is created by the framework sub-factory
        /// inside the cache delegate and initialized with _repository and id.
        /// </summary>
        internal DashboardWidget CreateDashboardWidget(ObjectId id)
        {
            return _repository.Cache.GetOrAddObject(id, () =>
            {
                DashboardWidget newObject = _factoryDashboardFramework.CreateDashboardWidget();

                if (newObject != null)
                {
                    _factoryInUseDashboardFramework = true;
                    newObject.Init(_repository, id);
                }
                return newObject;
            }, true);
        }
        #endregion

        #region DashboardWidgets

        /// <summary>
        /// Builds a DashboardWidgets collection under parent. For example, a null result from
        /// _factoryDashboardFramework returns null and leaves _factoryInUseDashboardFramework
        /// unchanged.
        /// </summary>
        internal DashboardWidgets CreateDashboardWidgets(DataObjectBase parent, bool isTemporary)
        {
            DashboardWidgets newObject = _factoryDashboardFramework.CreateDashboardWidgets(parent);

            if (newObject != null)
            {
                _factoryInUseDashboardFramework = true;
                newObject.Init(_repository, isTemporary);
            }
            return newObject;
        }

        #endregion

        #region DashboardWidgetHistory

        /// <summary>
        /// Creates a DashboardWidgetHistory entry for parent. Init(repository) precedes the flag
        /// update.
        /// </summary>
        internal DashboardWidgetHistory CreateDashboardWidgetHistory(Repository repository, DataObjectBase parent)
        {
            DashboardWidgetHistory newObject = _factoryDashboardFramework.CreateDashboardWidgetHistory(parent);
            if (newObject != null)
            {
                newObject.Init(repository);
                _factoryInUseDashboardFramework = true;
            }
            return newObject;
        }

        #endregion

        #region DashboardWidgetHistories

        /// <summary>
        /// Builds DashboardWidgetHistories without a parent argument to the sub-factory; Init
        /// supplies repository and parent.
        /// </summary>
        internal DashboardWidgetHistories CreateDashboardWidgetHistories(Repository repository, DataObjectBase parent)
        {
            DashboardWidgetHistories newObject = _factoryDashboardFramework.CreateDashboardWidgetHistories();
            if (newObject != null)
            {
                newObject.Init(repository, parent);
                _factoryInUseDashboardFramework = true;
            }
            return newObject;
        }

        #endregion

        #region DashboardWidgetLayout
        /// <summary>
        /// Resolves a DashboardWidgetLayout by id through the cache, with the third argument true
        /// passed on as in every keyed creator here.
        /// </summary>
        internal DashboardWidgetLayout CreateDashboardWidgetLayout(ObjectId id)
        {
            return _repository.Cache.GetOrAddObject(id, () =>
            {
                DashboardWidgetLayout newObject = _factoryDashboardFramework.CreateDashboardWidgetLayout();

                if (newObject != null)
                {
                    _factoryInUseDashboardFramework = true;
                    newObject.Init(_repository, id);
                }
                return newObject;
            }, true);
        }
        #endregion

        #region DashboardWidgetLayouts

        /// <summary>
        /// Builds a DashboardWidgetLayouts collection for parent and initializes it against
        /// _repository with isTemporary.
        /// </summary>
        internal DashboardWidgetLayouts CreateDashboardWidgetLayouts(DataObjectBase parent, bool isTemporary)
        {
            DashboardWidgetLayouts newObject = _factoryDashboardFramework.CreateDashboardWidgetLayouts(parent);

            if (newObject != null)
            {
                _factoryInUseDashboardFramework = true;
                newObject.Init(_repository, isTemporary);
            }
            return newObject;
        }

        #endregion

        #region DashboardWidgetLayoutHistory

        /// <summary>
        /// Creates a DashboardWidgetLayoutHistory entry, initialized with the repository argument,
        /// with the framework flag set only after Init completes.
        /// </summary>
        internal DashboardWidgetLayoutHistory CreateDashboardWidgetLayoutHistory(Repository repository, DataObjectBase parent)
        {
            DashboardWidgetLayoutHistory newObject = _factoryDashboardFramework.CreateDashboardWidgetLayoutHistory(parent);
            if (newObject != null)
            {
                newObject.Init(repository);
                _factoryInUseDashboardFramework = true;
            }
            return newObject;
        }

        #endregion

        #region DashboardWidgetLayoutHistories

        /// <summary>
        /// Builds DashboardWidgetLayoutHistories and ties it to repository and parent in Init,
        /// after a parameterless sub-factory call.
        /// </summary>
        internal DashboardWidgetLayoutHistories CreateDashboardWidgetLayoutHistories(Repository repository, DataObjectBase parent)
        {
            DashboardWidgetLayoutHistories newObject = _factoryDashboardFramework.CreateDashboardWidgetLayoutHistories();
            if (newObject != null)
            {
                newObject.Init(repository, parent);
                _factoryInUseDashboardFramework = true;
            }
            return newObject;
        }

        #endregion

        #region DashboardWidgetNetwork
        /// <summary>
        /// Resolves a DashboardWidgetNetwork by id. Sub-factory call, flag and Init(_repository,
        /// id) all happen inside the delegate given to GetOrAddObject.
        /// </summary>
        internal DashboardWidgetNetwork CreateDashboardWidgetNetwork(ObjectId id)
        {
            return _repository.Cache.GetOrAddObject(id, () =>
            {
                DashboardWidgetNetwork newObject = _factoryDashboardFramework.CreateDashboardWidgetNetwork();

                if (newObject != null)
                {
                    _factoryInUseDashboardFramework = true;
                    newObject.Init(_repository, id);
                }
                return newObject;
            }, true);
        }
        #endregion

        #region DashboardWidgetNetworks

        /// <summary>
        /// Builds a DashboardWidgetNetworks collection for parent. The flag precedes
        /// Init(_repository, isTemporary).
        /// </summary>
        internal DashboardWidgetNetworks CreateDashboardWidgetNetworks(DataObjectBase parent, bool isTemporary)
        {
            DashboardWidgetNetworks newObject = _factoryDashboardFramework.CreateDashboardWidgetNetworks(parent);

            if (newObject != null)
            {
                _factoryInUseDashboardFramework = true;
                newObject.Init(_repository, isTemporary);
            }
            return newObject;
        }

        #endregion

        #region DashboardWidgetNetworkHistory

        /// <summary>
        /// Creates a DashboardWidgetNetworkHistory entry for parent, initialized with the
        /// repository argument before the flag is set.
        /// </summary>
        internal DashboardWidgetNetworkHistory CreateDashboardWidgetNetworkHistory(Repository repository, DataObjectBase parent)
        {
            DashboardWidgetNetworkHistory newObject = _factoryDashboardFramework.CreateDashboardWidgetNetworkHistory(parent);
            if (newObject != null)
            {
                newObject.Init(repository);
                _factoryInUseDashboardFramework = true;
            }
            return newObject;
        }

        #endregion

        #region DashboardWidgetNetworkHistories

        /// <summary>
        /// Builds DashboardWidgetNetworkHistories; the parent link comes only from Init(repository,
        /// parent).
        /// </summary>
        internal DashboardWidgetNetworkHistories CreateDashboardWidgetNetworkHistories(Repository repository, DataObjectBase parent)
        {
            DashboardWidgetNetworkHistories newObject = _factoryDashboardFramework.CreateDashboardWidgetNetworkHistories();
            if (newObject != null)
            {
                newObject.Init(repository, parent);
                _factoryInUseDashboardFramework = true;
            }
            return newObject;
        }

        #endregion

        #region DashboardWidgetNetworkNode
        /// <summary>
        /// Resolves a DashboardWidgetNetworkNode by id through the cache. A null sub-factory result
        /// means the delegate returns null without Init.
        /// </summary>
        internal DashboardWidgetNetworkNode CreateDashboardWidgetNetworkNode(ObjectId id)
        {
            return _repository.Cache.GetOrAddObject(id, () =>
            {
                DashboardWidgetNetworkNode newObject = _factoryDashboardFramework.CreateDashboardWidgetNetworkNode();

                if (newObject != null)
                {
                    _factoryInUseDashboardFramework = true;
                    newObject.Init(_repository, id);
                }
                return newObject;
            }, true);
        }
        #endregion

        #region DashboardWidgetNetworkNodes

        /// <summary>
        /// Builds a DashboardWidgetNetworkNodes collection under parent and initializes it with
        /// _repository and isTemporary.
        /// </summary>
        internal DashboardWidgetNetworkNodes CreateDashboardWidgetNetworkNodes(DataObjectBase parent, bool isTemporary)
        {
            DashboardWidgetNetworkNodes newObject = _factoryDashboardFramework.CreateDashboardWidgetNetworkNodes(parent);

            if (newObject != null)
            {
                _factoryInUseDashboardFramework = true;
                newObject.Init(_repository, isTemporary);
            }
            return newObject;
        }

        #endregion

        #region DashboardWidgetNetworkNodeHistory

        /// <summary>
        /// Creates a DashboardWidgetNetworkNodeHistory entry. parent goes to the sub-factory, and
        /// Init receives the repository argument.
        /// </summary>
        internal DashboardWidgetNetworkNodeHistory CreateDashboardWidgetNetworkNodeHistory(Repository repository, DataObjectBase parent)
        {
            DashboardWidgetNetworkNodeHistory newObject = _factoryDashboardFramework.CreateDashboardWidgetNetworkNodeHistory(parent);
            if (newObject != null)
            {
                newObject.Init(repository);
                _factoryInUseDashboardFramework = true;
            }
            return newObject;
        }

        #endregion

        #region DashboardWidgetNetworkNodeHistories

        /// <summary>
        /// Builds DashboardWidgetNetworkNodeHistories, the last creator here that uses
        /// _factoryDashboardFramework. Repository and parent are bound in Init before the flag is
        /// set.
        /// </summary>
        internal DashboardWidgetNetworkNodeHistories CreateDashboardWidgetNetworkNodeHistories(Repository repository, DataObjectBase parent)
        {
            DashboardWidgetNetworkNodeHistories newObject = _factoryDashboardFramework.CreateDashboardWidgetNetworkNodeHistories();
            if (newObject != null)
            {
                newObject.Init(repository, parent);
                _factoryInUseDashboardFramework = true;
            }
            return newObject;
        }

        #endregion

        #region DatabaseAuthenticationType
        /// <summary>
        /// From here the database source sub-factory and _factoryInUseDatabaseSource are used.
        /// DatabaseAuthenticationType is resolved by id through the cache with construction
        /// deferred into the delegate.
        /// </summary>
        internal DatabaseAuthenticationType CreateDatabaseAuthenticationType(ObjectId id)
        {
            return _repository.Cache.GetOrAddObject(id, () =>
            {
                // As in the other keyed creators, the sub-factory call takes no id; the id reaches
                // the object only through Init.
                DatabaseAuthenticationType newObject = _factoryDatabaseSource.CreateDatabaseAuthenticationType();

                if (newObject != null)
                {
                    _factoryInUseDatabaseSource = true;
                    newObject.Init(_repository, id);
                }
                return newObject;
            }, true);
        }
        #endregion

        #region DatabaseAuthenticationTypes

        /// <summary>
        /// Builds a DatabaseAuthenticationTypes collection under parent.
        /// _factoryInUseDatabaseSource is set before Init(_repository, isTemporary).
        /// </summary>
        internal DatabaseAuthenticationTypes CreateDatabaseAuthenticationTypes(DataObjectBase parent, bool isTemporary)
        {
            DatabaseAuthenticationTypes newObject = _factoryDatabaseSource.CreateDatabaseAuthenticationTypes(parent);

            if (newObject != null)
            {
                _factoryInUseDatabaseSource = true;
                newObject.Init(_repository, isTemporary);
            }
            return newObject;
        }

        #endregion

        #region DatabaseProvider
        /// <summary>
        /// Resolves a DatabaseProvider by id. The delegate creates it with _factoryDatabaseSource
        /// and initializes it with _repository and id.
        /// </summary>
        internal DatabaseProvider CreateDatabaseProvider(ObjectId id)
        {
            return _repository.Cache.GetOrAddObject(id, () =>
            {
                DatabaseProvider newObject = _factoryDatabaseSource.CreateDatabaseProvider();

                if (newObject != null)
                {
                    _factoryInUseDatabaseSource = true;
                    newObject.Init(_repository, id);
                }
                return newObject;
            }, true);
        }
        #endregion

        #region DatabaseProviders

        /// <summary>
        /// Builds a DatabaseProviders collection for parent. A null result skips the flag and Init
        /// and is returned as null.
        /// </summary>
        internal DatabaseProviders CreateDatabaseProviders(DataObjectBase parent, bool isTemporary)
        {
            DatabaseProviders newObject = _factoryDatabaseSource.CreateDatabaseProviders(parent);

            if (newObject != null)
            {
                _factoryInUseDatabaseSource = true;
                newObject.Init(_repository, isTemporary);
            }
            return newObject;
        }

        #endregion

        #region DatabaseProviderHistory

        /// <summary>
        /// Creates a DatabaseProviderHistory entry for parent. Init(repository) runs first, and
        /// _factoryInUseDatabaseSource is set only afterwards.
        /// </summary>
        internal DatabaseProviderHistory CreateDatabaseProviderHistory(Repository repository, DataObjectBase parent)
        {
            DatabaseProviderHistory newObject = _factoryDatabaseSource.CreateDatabaseProviderHistory(parent);
            if (newObject != null)
            {
                newObject.Init(repository);
                _factoryInUseDatabaseSource = true;
            }
            return newObject;
        }

        #endregion

        #region DatabaseProviderHistories

        /// <summary>
        /// Builds DatabaseProviderHistories from a parameterless sub-factory call and attaches
        /// repository and parent through Init.
        /// </summary>
        internal DatabaseProviderHistories CreateDatabaseProviderHistories(Repository repository, DataObjectBase parent)
        {
            DatabaseProviderHistories newObject = _factoryDatabaseSource.CreateDatabaseProviderHistories();
            if (newObject != null)
            {
                newObject.Init(repository, parent);
                _factoryInUseDatabaseSource = true;
            }
            return newObject;
        }

        #endregion

        #region DatabaseProviderAuthentication
        /// <summary>
        /// Resolves a DatabaseProviderAuthentication by id through _repository.Cache. Flag and Init
        /// run only when the delegate is invoked and the sub-factory returns an object.
        /// </summary>
        internal DatabaseProviderAuthentication CreateDatabaseProviderAuthentication(ObjectId id)
        {
            return _repository.Cache.GetOrAddObject(id, () =>
            {
                DatabaseProviderAuthentication newObject = _factoryDatabaseSource.CreateDatabaseProviderAuthentication();

                if (newObject != null)
                {
                    _factoryInUseDatabaseSource = true;
                    newObject.Init(_repository, id);
                }
                return newObject;
            }, true);
        }
        #endregion

        #region DatabaseProviderAuthentications

        /// <summary>
        /// Builds a DatabaseProviderAuthentications collection under parent and initializes it with
        /// _repository and isTemporary.
        /// </summary>
        internal DatabaseProviderAuthentications CreateDatabaseProviderAuthentications(DataObjectBase parent, bool isTemporary)
        {
            DatabaseProviderAuthentications newObject = _factoryDatabaseSource.CreateDatabaseProviderAuthentications(parent);

            if (newObject != null)
            {
                _factoryInUseDatabaseSource = true;
                newObject.Init(_repository, isTemporary);
            }
            return newObject;
        }

        #endregion

        #region DatabaseProviderAuthenticationHistory

        /// <summary>
        /// Creates a DatabaseProviderAuthenticationHistory entry. The sub-factory gets parent, Init
        /// gets the repository argument, and the flag comes last.
        /// </summary>
        internal DatabaseProviderAuthenticationHistory CreateDatabaseProviderAuthenticationHistory(Repository repository, DataObjectBase parent)
        {
            DatabaseProviderAuthenticationHistory newObject = _factoryDatabaseSource.CreateDatabaseProviderAuthenticationHistory(parent);
            if (newObject != null)
            {
                newObject.Init(repository);
                _factoryInUseDatabaseSource = true;
            }
            return newObject;
        }

        #endregion

        #region DatabaseProviderAuthenticationHistories

        /// <summary>
        /// Builds DatabaseProviderAuthenticationHistories, with parent passed only to Init
        /// alongside repository.
        /// </summary>
        internal DatabaseProviderAuthenticationHistories CreateDatabaseProviderAuthenticationHistories(Repository repository, DataObjectBase parent)
        {
            DatabaseProviderAuthenticationHistories newObject = _factoryDatabaseSource.CreateDatabaseProviderAuthenticationHistories();
            if (newObject != null)
            {
                newObject.Init(repository, parent);
                _factoryInUseDatabaseSource = true;
            }
            return newObject;
        }

        #endregion

        #region DatabaseProviderDataType
        /// <summary>
        /// Resolves a DatabaseProviderDataType by id through the cache, building and initializing
        /// it inside the delegate.
        /// </summary>
        internal DatabaseProviderDataType CreateDatabaseProviderDataType(ObjectId id)
        {
            return _repository.Cache.GetOrAddObject(id, () =>
            {
                DatabaseProviderDataType newObject = _factoryDatabaseSource.CreateDatabaseProviderDataType();

                if (newObject != null)
                {
                    _factoryInUseDatabaseSource = true;
                    newObject.Init(_repository, id);
                }
                return newObject;
            }, true);
        }
        #endregion

        #region DatabaseProviderDataTypes

        /// <summary>
        /// Builds a DatabaseProviderDataTypes collection for parent, marking the database source
        /// sub-factory as used before Init.
        /// </summary>
        internal DatabaseProviderDataTypes CreateDatabaseProviderDataTypes(DataObjectBase parent, bool isTemporary)
        {
            DatabaseProviderDataTypes newObject = _factoryDatabaseSource.CreateDatabaseProviderDataTypes(parent);

            if (newObject != null)
            {
                _factoryInUseDatabaseSource = true;
                newObject.Init(_repository, isTemporary);
            }
            return newObject;
        }

        #endregion

        #region DatabaseProviderDataTypeHistory

        /// <summary>
        /// Creates a DatabaseProviderDataTypeHistory entry. Init(repository) precedes the flag, so
        /// a failing Init leaves _factoryInUseDatabaseSource as it was.
        /// </summary>
        internal DatabaseProviderDataTypeHistory CreateDatabaseProviderDataTypeHistory(Repository repository, DataObjectBase parent)
        {
            DatabaseProviderDataTypeHistory newObject = _factoryDatabaseSource.CreateDatabaseProviderDataTypeHistory(parent);
            if (newObject != null)
            {
                newObject.Init(repository);
                _factoryInUseDatabaseSource = true;
            }
            return newObject;
        }

        #endregion

        #region DatabaseProviderDataTypeHistories

        /// <summary>
        /// Builds DatabaseProviderDataTypeHistories and binds repository and parent through Init
        /// after the sub-factory call.
        /// </summary>
        internal DatabaseProviderDataTypeHistories CreateDatabaseProviderDataTypeHistories(Repository repository, DataObjectBase parent)
        {
            DatabaseProviderDataTypeHistories newObject = _factoryDatabaseSource.CreateDatabaseProviderDataTypeHistories();
            if (newObject != null)
            {
                newObject.Init(repository, parent);
                _factoryInUseDatabaseSource = true;
            }
            return newObject;
        }

        #endregion

        #region DatabaseProviderType
        /// <summary>
        /// Resolves a DatabaseProviderType by id. A null sub-factory result reaches the cache as
        /// null, with Init skipped.
        /// </summary>
        internal DatabaseProviderType CreateDatabaseProviderType(ObjectId id)
        {
            return _repository.Cache.GetOrAddObject(id, () =>
            {
                DatabaseProviderType newObject = _factoryDatabaseSource.CreateDatabaseProviderType();

                if (newObject != null)
                {
                    _factoryInUseDatabaseSource = true;
                    newObject.Init(_repository, id);
                }
                return newObject;
            }, true);
        }
        #endregion

        #region DatabaseProviderTypes

        /// <summary>
        /// Builds a DatabaseProviderTypes collection under parent and initializes it against
        /// _repository with isTemporary.
        /// </summary>
        internal DatabaseProviderTypes CreateDatabaseProviderTypes(DataObjectBase parent, bool isTemporary)
        {
            DatabaseProviderTypes newObject = _factoryDatabaseSource.CreateDatabaseProviderTypes(parent);

            if (newObject != null)
            {
                _factoryInUseDatabaseSource = true;
                newObject.Init(_repository, isTemporary);
            }
            return newObject;
        }

        #endregion

        #region DatabaseProviderTypeHistory

        /// <summary>
        /// Creates a DatabaseProviderTypeHistory entry for parent, initialized with the repository
        /// argument, with the flag set afterwards.
        /// </summary>
        internal DatabaseProviderTypeHistory CreateDatabaseProviderTypeHistory(Repository repository, DataObjectBase parent)
        {
            DatabaseProviderTypeHistory newObject = _factoryDatabaseSource.CreateDatabaseProviderTypeHistory(parent);
            if (newObject != null)
            {
                newObject.Init(repository);
                _factoryInUseDatabaseSource = true;
            }
            return newObject;
        }

        #endregion

        #region DatabaseProviderTypeHistories

        /// <summary>
        /// Builds DatabaseProviderTypeHistories, the last of the creators here that use
        /// _factoryDatabaseSource; parent and repository arrive through Init.
        /// </summary>
        internal DatabaseProviderTypeHistories CreateDatabaseProviderTypeHistories(Repository repository, DataObjectBase parent)
        {
            DatabaseProviderTypeHistories newObject = _factoryDatabaseSource.CreateDatabaseProviderTypeHistories();
            if (newObject != null)
            {
                newObject.Init(repository, parent);
                _factoryInUseDatabaseSource = true;
            }
            return newObject;
        }

        #endregion

        #region DataLinkConnection
        /// <summary>
        /// From here the data link sub-factory and _factoryInUseDataLink are used.
        /// DataLinkConnection is resolved by id through the cache, with construction inside the
        /// delegate.
        /// </summary>
        internal DataLinkConnection CreateDataLinkConnection(ObjectId id)
        {
            return _repository.Cache.GetOrAddObject(id, () =>
            {
                DataLinkConnection newObject = _factoryDataLink.CreateDataLinkConnection();

                if (newObject != null)
                {
                    // The data link flag is raised before Init(_repository, id), matching the
                    // order used by every keyed creator.
                    _factoryInUseDataLink = true;
                    newObject.Init(_repository, id);
                }
                return newObject;
            }, true);
        }
        #endregion

        #region DataLinkConnections

        /// <summary>
        /// Builds a DataLinkConnections collection under parent. A null result from
        /// _factoryDataLink is returned without setting the flag or calling Init.
        /// </summary>
        internal DataLinkConnections CreateDataLinkConnections(DataObjectBase parent, bool isTemporary)
        {
            DataLinkConnections newObject = _factoryDataLink.CreateDataLinkConnections(parent);

            if (newObject != null)
            {
                _factoryInUseDataLink = true;
                newObject.Init(_repository, isTemporary);
            }
            return newObject;
        }

        #endregion

        #region DataLinkConnectionHistory

        /// <summary>
        /// Creates a DataLinkConnectionHistory entry. parent goes to _factoryDataLink, Init
        /// receives the repository argument, and _factoryInUseDataLink is set only after Init
        /// returns.
        /// </summary>
        internal DataLinkConnectionHistory CreateDataLinkConnectionHistory(Repository repository, DataObjectBase parent)
        {
            DataLinkConnectionHistory newObject = _factoryDataLink.CreateDataLinkConnectionHistory(parent);
            if (newObject != null)
            {
                newObject.Init(repository);
                _factoryInUseDataLink = true;
            }
            return newObject;
        }

        #endregion

    }
    }
