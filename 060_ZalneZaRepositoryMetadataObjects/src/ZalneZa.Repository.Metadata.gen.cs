/*
 * Builds repository metadata objects for project variables, project visualizations, registered
 * applications and role permissions, and for reporting and reporting books, by having one of five
 * domain factories held by the manager construct each object and then initializing it. Objects
 * that have an id are obtained through the repository cache with a creation delegate keyed by that
 * id, while collection, history and history-collection objects are built directly on every call.
 * Each domain factory has its own in-use flag, and that flag is set to true whenever its factory
 * returns a non-null object. A null from a factory is never initialized and is passed straight
 * back, or into the cache for id-based objects. The in-use flags are only ever raised in this
 * code, never cleared.
 */
using System;
using System.Runtime.CompilerServices;
using ZalneZa.Common;
namespace ZalneZa.Repository.Metadata.Objects { public sealed partial class ClassFactoryManager {

        #region Object ProjectVariableHistories

        /// <summary>
        /// Builds a history collection for project variables. The variable factory gets no
        /// arguments, so both repository and parent reach the object only through Init, and the
        /// in-use flag is raised only after Init has returned.
        /// </summary>
        internal ProjectVariableHistories CreateProjectVariableHistories(Repository repository, DataObjectBase parent)
        {
            // Unlike the single history item, the parent is not passed to the factory here, so
            // Init must be the call that links the collection to its owner.
            ProjectVariableHistories result = _factoryVariable.CreateProjectVariableHistories();

            // A null from the factory skips Init, leaves the variable in-use flag unchanged, and
            // is returned to the caller as null.
            if (result != null)
            {
                result.Init(repository, parent);
                // This is one of several places that raise the variable factory flag; none of them
                // resets it, so once true it stays true.
                _factoryInUseVariable = true;
            }

            return result;
        }
        
        #endregion

        #region Object ProjectVariableRoleValue

        /// <summary>
        /// Returns the role value for an id through the repository cache rather than calling the
        /// factory directly. Factory call, flag change and Init all happen inside the delegate, so
        /// they occur only if the cache runs it.
        /// </summary>
        internal ProjectVariableRoleValue CreateProjectVariableRoleValue(ObjectId id)
        {
            // The manager's own _repository field supplies both the cache and the repository given
            // to Init, so this creator has no repository parameter. The literal true is passed to
            // GetOrAddObject unchanged, as it is by every id-based creator in this file.
            return _repository.Cache.GetOrAddObject<ProjectVariableRoleValue>(id, () =>
            {
                ProjectVariableRoleValue localResult = _factoryVariable.CreateProjectVariableRoleValue();
                
                if (localResult != null)
                {
                    // The flag is raised before Init here, the reverse of the history creators, so
                    // it is set even if Init throws afterwards.
                    _factoryInUseVariable = true;
                    // Init receives the same id that keys the cache, so the object built matches
                    // the entry it is stored under.
                    localResult.Init(_repository, id);
                }
                
                // A null from the factory becomes the delegate's return value, and the cache
                // decides what to do with it.
                return localResult;
            }, true);
        }
        
        #endregion

        #region Object ProjectVariableRoleValues

        /// <summary>
        /// Builds a role-value collection. The parent goes to the factory rather than to Init, and
        /// Init gets the manager's repository plus the isTemporary flag, so callers choose
        /// temporariness but not the repository.
        /// </summary>
        internal ProjectVariableRoleValues CreateProjectVariableRoleValues(DataObjectBase parent, bool isTemporary)
        {
            ProjectVariableRoleValues result = _factoryVariable.CreateProjectVariableRoleValues(parent);

            if (result != null)
            {
                _factoryInUseVariable = true;
                // The isTemporary value reaches the collection only through this Init call; the
                // factory never sees it.
                result.Init(_repository, isTemporary);
            }

            return result;
        }
        
        #endregion

        #region Object ProjectVariableRoleValueHistory

        /// <summary>
        /// Builds one role-value history entry. The parent goes to the factory, and Init receives
        /// only the repository argument, not the manager's _repository field, so the entry binds to
        /// whatever repository the caller supplies.
        /// </summary>
        internal ProjectVariableRoleValueHistory CreateProjectVariableRoleValueHistory(Repository repository, DataObjectBase parent)
        {
            ProjectVariableRoleValueHistory result = _factoryVariable.CreateProjectVariableRoleValueHistory(parent);

            if (result != null)
            {
                // Init runs before the flag is raised, so an exception thrown from Init leaves the
                // variable in-use flag as it was.
                result.Init(repository);
                _factoryInUseVariable = true;
            }

            return result;
        }
        
        #endregion

        #region Object ProjectVariableRoleValueHistories

        /// <summary>
        /// Builds the role-value history collection. As with the other history collections, the
        /// factory is called with no arguments and both repository and parent are handed to Init.
        /// </summary>
        internal ProjectVariableRoleValueHistories CreateProjectVariableRoleValueHistories(Repository repository, DataObjectBase parent)
        {
            ProjectVariableRoleValueHistories result = _factoryVariable.CreateProjectVariableRoleValueHistories();

            if (result != null)
            {
                // Parent is the second Init argument here; moving it to the factory call would not
                // match the parameterless factory method used above.
                result.Init(repository, parent);
                _factoryInUseVariable = true;
            }

            return result;
        }
        
        #endregion

        #region Object ProjectVariableValue

        /// <summary>
        /// Cached creator for a project variable value. It follows the role-value path: the
        /// delegate builds through the variable factory, raises its flag, then calls Init with the
        /// cache id.
        /// </summary>
        internal ProjectVariableValue CreateProjectVariableValue(ObjectId id)
        {
            return _repository.Cache.GetOrAddObject<ProjectVariableValue>(id, () =>
            {
                ProjectVariableValue localResult = _factoryVariable.CreateProjectVariableValue();
                
                if (localResult != null)
                {
                    _factoryInUseVariable = true;
                    // The id passed to Init is the method argument captured by the lambda, the
                    // same one used as the cache key.
                    localResult.Init(_repository, id);
                }
                
                return localResult;
            }, true);
        }
        
        #endregion

        #region Object ProjectVariableValues

        /// <summary>
        /// Builds a project variable value collection. The parent is given to the factory, and the
        /// manager's repository and the isTemporary flag are given to Init.
        /// </summary>
        internal ProjectVariableValues CreateProjectVariableValues(DataObjectBase parent, bool isTemporary)
        {
            ProjectVariableValues result = _factoryVariable.CreateProjectVariableValues(parent);

            if (result != null)
            {
                _factoryInUseVariable = true;
                result.Init(_repository, isTemporary);
            }

            return result;
        }
        
        #endregion

        #region Object ProjectVariableValueHistory

        /// <summary>
        /// Builds a single variable value history entry. The caller's repository, not the manager's
        /// field, is the only Init argument, and the parent reaches the object through the factory.
        /// </summary>
        internal ProjectVariableValueHistory CreateProjectVariableValueHistory(Repository repository, DataObjectBase parent)
        {
            ProjectVariableValueHistory result = _factoryVariable.CreateProjectVariableValueHistory(parent);

            if (result != null)
            {
                result.Init(repository);
                _factoryInUseVariable = true;
            }

            return result;
        }
        
        #endregion

        #region Object ProjectVariableValueHistories

        /// <summary>
        /// Builds the variable value history collection, passing the repository and parent to Init
        /// after the factory has created the bare object without arguments.
        /// </summary>
        internal ProjectVariableValueHistories CreateProjectVariableValueHistories(Repository repository, DataObjectBase parent)
        {
            ProjectVariableValueHistories result = _factoryVariable.CreateProjectVariableValueHistories();

            if (result != null)
            {
                result.Init(repository, parent);
                _factoryInUseVariable = true;
            }

            return result;
        }
        
        #endregion

        #region Object ProjectVisualizationObject

        /// <summary>
        /// Cached creator for a visualization object. It is routed to the shared-media factory, so
        /// success raises the shared-media flag rather than the variable one.
        /// </summary>
        internal ProjectVisualizationObject CreateProjectVisualizationObject(ObjectId id)
        {
            return _repository.Cache.GetOrAddObject<ProjectVisualizationObject>(id, () =>
            {
                ProjectVisualizationObject localResult = _factorySharedMedia.CreateProjectVisualizationObject();
                
                if (localResult != null)
                {
                    // The shared-media flag follows the factory that produced the object; routing
                    // this type to a different factory would also require changing which flag is
                    // set.
                    _factoryInUseSharedMedia = true;
                    localResult.Init(_repository, id);
                }
                
                return localResult;
            }, true);
        }
        
        #endregion

        #region Object ProjectVisualizationObjects

        /// <summary>
        /// Builds a visualization object collection through the shared-media factory, with the
        /// parent given to the factory and isTemporary given to Init.
        /// </summary>
        internal ProjectVisualizationObjects CreateProjectVisualizationObjects(DataObjectBase parent, bool isTemporary)
        {
            ProjectVisualizationObjects result = _factorySharedMedia.CreateProjectVisualizationObjects(parent);

            if (result != null)
            {
                _factoryInUseSharedMedia = true;
                result.Init(_repository, isTemporary);
            }

            return result;
        }
        
        #endregion

        #region Object ProjectVisualizationObjectHistory

        /// <summary>
        /// Builds one visualization history entry. Init takes only the caller-supplied repository,
        /// and the shared-media flag is raised after Init succeeds.
        /// </summary>
        internal ProjectVisualizationObjectHistory CreateProjectVisualizationObjectHistory(Repository repository, DataObjectBase parent)
        {
            ProjectVisualizationObjectHistory result = _factorySharedMedia.CreateProjectVisualizationObjectHistory(parent);

            if (result != null)
            {
                result.Init(repository);
                _factoryInUseSharedMedia = true;
            }

            return result;
        }
        
        #endregion

        #region Object ProjectVisualizationObjectHistories

        /// <summary>
        /// Builds the visualization history collection. The shared-media factory takes no
        /// arguments, and Init attaches the repository and parent.
        /// </summary>
        internal ProjectVisualizationObjectHistories CreateProjectVisualizationObjectHistories(Repository repository, DataObjectBase parent)
        {
            ProjectVisualizationObjectHistories result = _factorySharedMedia.CreateProjectVisualizationObjectHistories();

            if (result != null)
            {
                result.Init(repository, parent);
                _factoryInUseSharedMedia = true;
            }

            return result;
        }
        
        #endregion

        #region Object RegisterredApplication

        /// <summary>
        /// Cached creator for a registered application, built through the security factory; a
        /// non-null result raises the security in-use flag before Init binds it to the manager's
        /// repository and the id.
        /// </summary>
        internal RegisterredApplication CreateRegisterredApplication(ObjectId id)
        {
            return _repository.Cache.GetOrAddObject<RegisterredApplication>(id, () =>
            {
                RegisterredApplication localResult = _factorySecurity.CreateRegisterredApplication();
                
                if (localResult != null)
                {
                    _factoryInUseSecurity = true;
                    localResult.Init(_repository, id);
                }
                
                return localResult;
            }, true);
        }
        
        #endregion

        #region Object RegisterredApplications

        /// <summary>
        /// Builds a registered application collection through the security factory. The parent is a
        /// factory argument, and temporariness is set by Init.
        /// </summary>
        internal RegisterredApplications CreateRegisterredApplications(DataObjectBase parent, bool isTemporary)
        {
            RegisterredApplications result = _factorySecurity.CreateRegisterredApplications(parent);

            if (result != null)
            {
                _factoryInUseSecurity = true;
                result.Init(_repository, isTemporary);
            }

            return result;
        }
        
        #endregion

        #region Object RegisterredApplicationHistory

        /// <summary>
        /// Builds one registered application history entry. The parent goes to the security
        /// factory, and the repository argument goes to Init.
        /// </summary>
        internal RegisterredApplicationHistory CreateRegisterredApplicationHistory(Repository repository, DataObjectBase parent)
        {
            RegisterredApplicationHistory result = _factorySecurity.CreateRegisterredApplicationHistory(parent);

            if (result != null)
            {
                result.Init(repository);
                // Because this flag assignment follows Init, a failing Init means the security
                // factory is not marked as used by this call.
                _factoryInUseSecurity = true;
            }

            return result;
        }
        
        #endregion

        #region Object RegisterredApplicationHistories

        /// <summary>
        /// Builds the registered application history collection. The parameterless security factory
        /// call leaves repository and parent to Init.
        /// </summary>
        internal RegisterredApplicationHistories CreateRegisterredApplicationHistories(Repository repository, DataObjectBase parent)
        {
            RegisterredApplicationHistories result = _factorySecurity.CreateRegisterredApplicationHistories();

            if (result != null)
            {
                result.Init(repository, parent);
                _factoryInUseSecurity = true;
            }

            return result;
        }
        
        #endregion

        #region Object RegisterredRolePermission

        /// <summary>
        /// Cached creator for a registered role permission through the security factory. The id is
        /// the cache key and is also what Init stores, so a mismatch between the two cannot arise
        /// here.
        /// </summary>
        internal RegisterredRolePermission CreateRegisterredRolePermission(ObjectId id)
        {
            return _repository.Cache.GetOrAddObject<RegisterredRolePermission>(id, () =>
            {
                RegisterredRolePermission localResult = _factorySecurity.CreateRegisterredRolePermission();
                
                if (localResult != null)
                {
                    _factoryInUseSecurity = true;
                    localResult.Init(_repository, id);
                }
                
                return localResult;
            }, true);
        }
        
        #endregion

        #region Object RegisterredRolePermissions

        /// <summary>
        /// Builds a registered role permission collection. The security factory receives the
        /// parent, and Init receives the manager's repository and the isTemporary flag.
        /// </summary>
        internal RegisterredRolePermissions CreateRegisterredRolePermissions(DataObjectBase parent, bool isTemporary)
        {
            RegisterredRolePermissions result = _factorySecurity.CreateRegisterredRolePermissions(parent);

            if (result != null)
            {
                _factoryInUseSecurity = true;
                result.Init(_repository, isTemporary);
            }

            return result;
        }
        
        #endregion

        #region Object RegisterredRolePermissionHistory

        /// <summary>
        /// Builds one registered role permission history entry, binding it to the caller's
        /// repository and raising the security flag only once Init has completed.
        /// </summary>
        internal RegisterredRolePermissionHistory CreateRegisterredRolePermissionHistory(Repository repository, DataObjectBase parent)
        {
            RegisterredRolePermissionHistory result = _factorySecurity.CreateRegisterredRolePermissionHistory(parent);

            if (result != null)
            {
                result.Init(repository);
                _factoryInUseSecurity = true;
            }

            return result;
        }
        
        #endregion

        #region Object RegisterredRolePermissionHistories

        /// <summary>
        /// Builds the registered role permission history collection; the factory makes it without
        /// arguments and Init links repository and parent.
        /// </summary>
        internal RegisterredRolePermissionHistories CreateRegisterredRolePermissionHistories(Repository repository, DataObjectBase parent)
        {
            RegisterredRolePermissionHistories result = _factorySecurity.CreateRegisterredRolePermissionHistories();

            if (result != null)
            {
                result.Init(repository, parent);
                _factoryInUseSecurity = true;
            }

            return result;
        }
        
        #endregion

        #region Object Reporting

        /// <summary>
        /// Cached creator for a reporting object with an optional type id that defaults to null.
        /// The type id is handed only to the reporting factory and plays no part in the cache key,
        /// which is id alone.
        /// </summary>
        internal Reporting CreateReporting(ObjectId id, ObjectId idType = null)
        {
            return _repository.Cache.GetOrAddObject<Reporting>(id, () =>
            {
                // When the caller omits idType, null is what the reporting factory receives; how
                // it treats null is up to that factory.
                Reporting localResult = _factoryReporting.CreateReporting(idType);
                
                if (localResult != null)
                {
                    // The reporting flag is raised before Init, so it stays set even if Init then
                    // throws.
                    _factoryInUseReporting = true;
                    localResult.Init(_repository, id);
                }
                
                return localResult;
            }, true);
        }
        
        #endregion

        #region Object Reportings

        /// <summary>
        /// Builds a reporting collection through the reporting factory, with the parent passed to
        /// the factory and the temporariness flag passed to Init with the manager's repository.
        /// </summary>
        internal Reportings CreateReportings(DataObjectBase parent, bool isTemporary)
        {
            Reportings result = _factoryReporting.CreateReportings(parent);

            if (result != null)
            {
                _factoryInUseReporting = true;
                result.Init(_repository, isTemporary);
            }

            return result;
        }
        
        #endregion

        #region Object ReportingHistory

        /// <summary>
        /// Builds one reporting history entry. The parent is given to the reporting factory, and
        /// the caller's repository is the sole Init argument.
        /// </summary>
        internal ReportingHistory CreateReportingHistory(Repository repository, DataObjectBase parent)
        {
            ReportingHistory result = _factoryReporting.CreateReportingHistory(parent);

            if (result != null)
            {
                result.Init(repository);
                _factoryInUseReporting = true;
            }

            return result;
        }
        
        #endregion

        #region Object ReportingHistories

        /// <summary>
        /// Builds the reporting history collection. The factory call takes nothing, so the caller's
        /// repository and parent reach the object only through Init.
        /// </summary>
        internal ReportingHistories CreateReportingHistories(Repository repository, DataObjectBase parent)
        {
            ReportingHistories result = _factoryReporting.CreateReportingHistories();

            if (result != null)
            {
                result.Init(repository, parent);
                _factoryInUseReporting = true;
            }

            return result;
        }
        
        #endregion

        #region Object ReportingAlias

        /// <summary>
        /// Cached creator for a reporting alias through the reporting factory. Unlike
        /// CreateReporting, no type id is involved; only the id is captured.
        /// </summary>
        internal ReportingAlias CreateReportingAlias(ObjectId id)
        {
            return _repository.Cache.GetOrAddObject<ReportingAlias>(id, () =>
            {
                ReportingAlias localResult = _factoryReporting.CreateReportingAlias();
                
                if (localResult != null)
                {
                    _factoryInUseReporting = true;
                    localResult.Init(_repository, id);
                }
                
                return localResult;
            }, true);
        }
        
        #endregion

        #region Object ReportingAliass

        /// <summary>
        /// Builds a reporting alias collection; the type and method names are used as they stand.
        /// The parent goes to the factory, and isTemporary goes to Init.
        /// </summary>
        internal ReportingAliass CreateReportingAliass(DataObjectBase parent, bool isTemporary)
        {
            ReportingAliass result = _factoryReporting.CreateReportingAliass(parent);

            if (result != null)
            {
                _factoryInUseReporting = true;
                result.Init(_repository, isTemporary);
            }

            return result;
        }
        
        #endregion

        #region Object ReportingAliasHistory

        /// <summary>
        /// Builds a reporting alias history entry. Init takes the caller's repository, and the
        /// reporting flag is raised afterwards.
        /// </summary>
        internal ReportingAliasHistory CreateReportingAliasHistory(Repository repository, DataObjectBase parent)
        {
            ReportingAliasHistory result = _factoryReporting.CreateReportingAliasHistory(parent);

            if (result != null)
            {
                result.Init(repository);
                _factoryInUseReporting = true;
            }

            return result;
        }
        
        #endregion

        #region Object ReportingAliasHistories

        /// <summary>
        /// Builds the reporting alias history collection, with repository and parent supplied to
        /// Init after a parameterless factory call.
        /// </summary>
        internal ReportingAliasHistories CreateReportingAliasHistories(Repository repository, DataObjectBase parent)
        {
            ReportingAliasHistories result = _factoryReporting.CreateReportingAliasHistories();

            if (result != null)
            {
                result.Init(repository, parent);
                _factoryInUseReporting = true;
            }

            return result;
        }
        
        #endregion

        #region Object ReportingBook

        /// <summary>
        /// Cached creator for a reporting book through the reporting-book factory. Its type id
        /// parameter has no default, so every caller must supply one, while the cache is still
        /// keyed only by id.
        /// </summary>
        internal ReportingBook CreateReportingBook(ObjectId id, ObjectId idIDReportingBookType)
        {
            return _repository.Cache.GetOrAddObject<ReportingBook>(id, () =>
            {
                // The type id reaches the factory only, never Init; the object's own id comes from
                // Init below.
                ReportingBook localResult = _factoryReportingBook.CreateReportingBook(idIDReportingBookType);
                
                if (localResult != null)
                {
                    // Reporting books mark the reporting-book flag, which is separate from the
                    // reporting flag used for book permissions and settings further down.
                    _factoryInUseReportingBook = true;
                    localResult.Init(_repository, id);
                }
                
                return localResult;
            }, true);
        }
        
        #endregion

        #region Object ReportingBooks

        /// <summary>
        /// Builds a reporting book collection through the reporting-book factory, with the parent
        /// passed in at construction and isTemporary applied in Init.
        /// </summary>
        internal ReportingBooks CreateReportingBooks(DataObjectBase parent, bool isTemporary)
        {
            ReportingBooks result = _factoryReportingBook.CreateReportingBooks(parent);

            if (result != null)
            {
                _factoryInUseReportingBook = true;
                result.Init(_repository, isTemporary);
            }

            return result;
        }
        
        #endregion

        #region Object ReportingBookHistory

        /// <summary>
        /// Builds one reporting book history entry. The reporting-book factory receives the parent,
        /// Init receives the caller's repository, and the flag is set last.
        /// </summary>
        internal ReportingBookHistory CreateReportingBookHistory(Repository repository, DataObjectBase parent)
        {
            ReportingBookHistory result = _factoryReportingBook.CreateReportingBookHistory(parent);

            if (result != null)
            {
                result.Init(repository);
                _factoryInUseReportingBook = true;
            }

            return result;
        }
        
        #endregion

        #region Object ReportingBookHistories

        /// <summary>
        /// Builds the reporting book history collection; both repository and parent are applied by
        /// Init because the factory call takes no arguments.
        /// </summary>
        internal ReportingBookHistories CreateReportingBookHistories(Repository repository, DataObjectBase parent)
        {
            ReportingBookHistories result = _factoryReportingBook.CreateReportingBookHistories();

            if (result != null)
            {
                result.Init(repository, parent);
                _factoryInUseReportingBook = true;
            }

            return result;
        }
        
        #endregion

        #region Object ReportingBookFolder

        /// <summary>
        /// Cached creator for a reporting book folder. Its folder type id defaults to null, unlike
        /// the required type id of CreateReportingBook; for example, calling it with only an id
        /// passes null to the reporting-book factory.
        /// </summary>
        internal ReportingBookFolder CreateReportingBookFolder(ObjectId id, ObjectId idIDReportingBookFolderType = null)
        {
            return _repository.Cache.GetOrAddObject<ReportingBookFolder>(id, () =>
            {
                // The optional type id is captured by the delegate, so it is used only if the
                // cache runs the delegate.
                ReportingBookFolder localResult = _factoryReportingBook.CreateReportingBookFolder(idIDReportingBookFolderType);
                
                if (localResult != null)
                {
                    _factoryInUseReportingBook = true;
                    localResult.Init(_repository, id);
                }
                
                return localResult;
            }, true);
        }
        
        #endregion

        #region Object ReportingBookFolders

        /// <summary>
        /// Builds a reporting book folder collection through the reporting-book factory, linking
        /// the parent at construction and temporariness at Init.
        /// </summary>
        internal ReportingBookFolders CreateReportingBookFolders(DataObjectBase parent, bool isTemporary)
        {
            ReportingBookFolders result = _factoryReportingBook.CreateReportingBookFolders(parent);

            if (result != null)
            {
                _factoryInUseReportingBook = true;
                result.Init(_repository, isTemporary);
            }

            return result;
        }
        
        #endregion

        #region Object ReportingBookFolderHistory

        /// <summary>
        /// Builds one reporting book folder history entry, initialized against the caller-supplied
        /// repository rather than the manager's field.
        /// </summary>
        internal ReportingBookFolderHistory CreateReportingBookFolderHistory(Repository repository, DataObjectBase parent)
        {
            ReportingBookFolderHistory result = _factoryReportingBook.CreateReportingBookFolderHistory(parent);

            if (result != null)
            {
                result.Init(repository);
                _factoryInUseReportingBook = true;
            }

            return result;
        }
        
        #endregion

        #region Object ReportingBookFolderHistories

        /// <summary>
        /// Builds the reporting book folder history collection, which gets repository and parent
        /// from Init after parameterless construction.
        /// </summary>
        internal ReportingBookFolderHistories CreateReportingBookFolderHistories(Repository repository, DataObjectBase parent)
        {
            ReportingBookFolderHistories result = _factoryReportingBook.CreateReportingBookFolderHistories();

            if (result != null)
            {
                result.Init(repository, parent);
                _factoryInUseReportingBook = true;
            }

            return result;
        }
        
        #endregion

        #region Object ReportingBookFolderRolePermission

        /// <summary>
        /// Cached creator for a folder role permission. It is built by the reporting factory, not
        /// the reporting-book factory, so success raises the reporting flag even though the type
        /// belongs to a book folder.
        /// </summary>
        internal ReportingBookFolderRolePermission CreateReportingBookFolderRolePermission(ObjectId id)
        {
            return _repository.Cache.GetOrAddObject<ReportingBookFolderRolePermission>(id, () =>
            {
                ReportingBookFolderRolePermission localResult = _factoryReporting.CreateReportingBookFolderRolePermission();
                
                if (localResult != null)
                {
                    // Keep this flag aligned with the factory used two lines above; the two must
                    // change together if the factory routing changes.
                    _factoryInUseReporting = true;
                    localResult.Init(_repository, id);
                }
                
                return localResult;
            }, true);
        }
        
        #endregion

        #region Object ReportingBookFolderRolePermissions

        /// <summary>
        /// Builds a folder role permission collection through the reporting factory, with the
        /// parent at construction and the manager's repository and isTemporary at Init.
        /// </summary>
        internal ReportingBookFolderRolePermissions CreateReportingBookFolderRolePermissions(DataObjectBase parent, bool isTemporary)
        {
            ReportingBookFolderRolePermissions result = _factoryReporting.CreateReportingBookFolderRolePermissions(parent);

            if (result != null)
            {
                _factoryInUseReporting = true;
                result.Init(_repository, isTemporary);
            }

            return result;
        }
        
        #endregion

        #region Object ReportingBookFolderRolePermissionHistory

        /// <summary>
        /// Builds one folder role permission history entry through the reporting factory; Init gets
        /// only the repository argument, and the reporting flag follows it.
        /// </summary>
        internal ReportingBookFolderRolePermissionHistory CreateReportingBookFolderRolePermissionHistory(Repository repository, DataObjectBase parent)
        {
            ReportingBookFolderRolePermissionHistory result = _factoryReporting.CreateReportingBookFolderRolePermissionHistory(parent);

            if (result != null)
            {
                result.Init(repository);
                _factoryInUseReporting = true;
            }

            return result;
        }
        
        #endregion

        #region Object ReportingBookFolderRolePermissionHistories

        /// <summary>
        /// Builds the folder role permission history collection. The reporting factory takes no
        /// arguments, and Init attaches the repository and parent.
        /// </summary>
        internal ReportingBookFolderRolePermissionHistories CreateReportingBookFolderRolePermissionHistories(Repository repository, DataObjectBase parent)
        {
            ReportingBookFolderRolePermissionHistories result = _factoryReporting.CreateReportingBookFolderRolePermissionHistories();

            if (result != null)
            {
                result.Init(repository, parent);
                _factoryInUseReporting = true;
            }

            return result;
        }
        
        #endregion

        #region Object ReportingBookFolderRoleSetting

        /// <summary>
        /// Cached creator for a folder role setting, also routed to the reporting factory, so the
        /// reporting flag rather than the reporting-book flag is raised.
        /// </summary>
        internal ReportingBookFolderRoleSetting CreateReportingBookFolderRoleSetting(ObjectId id)
        {
            return _repository.Cache.GetOrAddObject<ReportingBookFolderRoleSetting>(id, () =>
            {
                ReportingBookFolderRoleSetting localResult = _factoryReporting.CreateReportingBookFolderRoleSetting();
                
                if (localResult != null)
                {
                    _factoryInUseReporting = true;
                    localResult.Init(_repository, id);
                }
                
                return localResult;
            }, true);
        }
        
        #endregion

        #region Object ReportingBookFolderRoleSettings

        /// <summary>
        /// Builds a folder role setting collection; the parent goes to the reporting factory, and
        /// isTemporary is applied by Init.
        /// </summary>
        internal ReportingBookFolderRoleSettings CreateReportingBookFolderRoleSettings(DataObjectBase parent, bool isTemporary)
        {
            ReportingBookFolderRoleSettings result = _factoryReporting.CreateReportingBookFolderRoleSettings(parent);

            if (result != null)
            {
                _factoryInUseReporting = true;
                result.Init(_repository, isTemporary);
            }

            return result;
        }
        
        #endregion

        #region Object ReportingBookFolderRoleSettingHistory

        /// <summary>
        /// Builds one folder role setting history entry, bound by Init to the caller's repository
        /// and marking the reporting factory used only after Init returns.
        /// </summary>
        internal ReportingBookFolderRoleSettingHistory CreateReportingBookFolderRoleSettingHistory(Repository repository, DataObjectBase parent)
        {
            ReportingBookFolderRoleSettingHistory result = _factoryReporting.CreateReportingBookFolderRoleSettingHistory(parent);

            if (result != null)
            {
                result.Init(repository);
                _factoryInUseReporting = true;
            }

            return result;
        }
        
        #endregion

        #region Object ReportingBookFolderRoleSettingHistories

        /// <summary>
        /// Builds the folder role setting history collection through a parameterless reporting
        /// factory call, then initializes it with repository and parent.
        /// </summary>
        internal ReportingBookFolderRoleSettingHistories CreateReportingBookFolderRoleSettingHistories(Repository repository, DataObjectBase parent)
        {
            ReportingBookFolderRoleSettingHistories result = _factoryReporting.CreateReportingBookFolderRoleSettingHistories();

            if (result != null)
            {
                result.Init(repository, parent);
                _factoryInUseReporting = true;
            }

            return result;
        }
        
        #endregion

        #region Object ReportingBookFolderType

        /// <summary>
        /// Cached creator for a reporting book folder type. It goes through the reporting-book
        /// factory and, unlike the folder itself, takes no type id.
        /// </summary>
        internal ReportingBookFolderType CreateReportingBookFolderType(ObjectId id)
        {
            return _repository.Cache.GetOrAddObject<ReportingBookFolderType>(id, () =>
            {
                ReportingBookFolderType localResult = _factoryReportingBook.CreateReportingBookFolderType();
                
                if (localResult != null)
                {
                    _factoryInUseReportingBook = true;
                    localResult.Init(_repository, id);
                }
                
                return localResult;
            }, true);
        }
        
        #endregion

        #region Object ReportingBookFolderTypes

        /// <summary>
        /// Builds a folder type collection through the reporting-book factory, with the parent at
        /// construction and temporariness at Init.
        /// </summary>
        internal ReportingBookFolderTypes CreateReportingBookFolderTypes(DataObjectBase parent, bool isTemporary)
        {
            ReportingBookFolderTypes result = _factoryReportingBook.CreateReportingBookFolderTypes(parent);

            if (result != null)
            {
                _factoryInUseReportingBook = true;
                result.Init(_repository, isTemporary);
            }

            return result;
        }
        
        #endregion

        #region Object ReportingBookFolderUserPermission

        /// <summary>
        /// Cached creator for a folder user permission, built by the reporting factory like the
        /// role-based folder permissions, so it raises the reporting flag.
        /// </summary>
        internal ReportingBookFolderUserPermission CreateReportingBookFolderUserPermission(ObjectId id)
        {
            return _repository.Cache.GetOrAddObject<ReportingBookFolderUserPermission>(id, () =>
            {
                ReportingBookFolderUserPermission localResult = _factoryReporting.CreateReportingBookFolderUserPermission();
                
                if (localResult != null)
                {
                    _factoryInUseReporting = true;
                    localResult.Init(_repository, id);
                }
                
                return localResult;
            }, true);
        }
        
        #endregion

        #region Object ReportingBookFolderUserPermissions

        /// <summary>
        /// Builds a folder user permission collection through the reporting factory, passing the
        /// parent to the factory and isTemporary to Init.
        /// </summary>
        internal ReportingBookFolderUserPermissions CreateReportingBookFolderUserPermissions(DataObjectBase parent, bool isTemporary)
        {
            ReportingBookFolderUserPermissions result = _factoryReporting.CreateReportingBookFolderUserPermissions(parent);

            if (result != null)
            {
                _factoryInUseReporting = true;
                result.Init(_repository, isTemporary);
            }

            return result;
        }
        
        #endregion

        #region Object ReportingBookFolderUserPermissionHistory

        /// <summary>
        /// Builds one folder user permission history entry. The reporting factory gets the parent,
        /// and Init gets only the caller's repository.
        /// </summary>
        internal ReportingBookFolderUserPermissionHistory CreateReportingBookFolderUserPermissionHistory(Repository repository, DataObjectBase parent)
        {
            ReportingBookFolderUserPermissionHistory result = _factoryReporting.CreateReportingBookFolderUserPermissionHistory(parent);

            if (result != null)
            {
                result.Init(repository);
                _factoryInUseReporting = true;
            }

            return result;
        }
        
        #endregion

        #region Object ReportingBookFolderUserPermissionHistories

        /// <summary>
        /// Builds the folder user permission history collection. Repository and parent are supplied
        /// to Init because the factory method takes none.
        /// </summary>
        internal ReportingBookFolderUserPermissionHistories CreateReportingBookFolderUserPermissionHistories(Repository repository, DataObjectBase parent)
        {
            ReportingBookFolderUserPermissionHistories result = _factoryReporting.CreateReportingBookFolderUserPermissionHistories();

            if (result != null)
            {
                result.Init(repository, parent);
                _factoryInUseReporting = true;
            }

            return result;
        }
        
        #endregion

        #region Object ReportingBookFolderUserSetting

        /// <summary>
        /// Cached creator for a folder user setting through the reporting factory; the id captured
        /// by the delegate is both the cache key and the Init argument.
        /// </summary>
        internal ReportingBookFolderUserSetting CreateReportingBookFolderUserSetting(ObjectId id)
        {
            return _repository.Cache.GetOrAddObject<ReportingBookFolderUserSetting>(id, () =>
            {
                ReportingBookFolderUserSetting localResult = _factoryReporting.CreateReportingBookFolderUserSetting();
                
                if (localResult != null)
                {
                    _factoryInUseReporting = true;
                    localResult.Init(_repository, id);
                }
                
                return localResult;
            }, true);
        }
        
        #endregion

        #region Object ReportingBookFolderUserSettings

        /// <summary>
        /// Builds a folder user setting collection; the reporting factory links the parent, and
        /// Init applies the manager's repository and the temporariness flag.
        /// </summary>
        internal ReportingBookFolderUserSettings CreateReportingBookFolderUserSettings(DataObjectBase parent, bool isTemporary)
        {
            ReportingBookFolderUserSettings result = _factoryReporting.CreateReportingBookFolderUserSettings(parent);

            if (result != null)
            {
                _factoryInUseReporting = true;
                result.Init(_repository, isTemporary);
            }

            return result;
        }
        
        #endregion

        #region Object ReportingBookFolderUserSettingHistory

        /// <summary>
        /// Builds one folder user setting history entry, initialized with the caller's repository
        /// before the reporting flag is raised.
        /// </summary>
        internal ReportingBookFolderUserSettingHistory CreateReportingBookFolderUserSettingHistory(Repository repository, DataObjectBase parent)
        {
            ReportingBookFolderUserSettingHistory result = _factoryReporting.CreateReportingBookFolderUserSettingHistory(parent);

            if (result != null)
            {
                result.Init(repository);
                _factoryInUseReporting = true;
            }

            return result;
        }
        
        #endregion

        #region Object ReportingBookFolderUserSettingHistories

        /// <summary>
        /// Builds the folder user setting history collection with a parameterless reporting factory
        /// call followed by Init with repository and parent.
        /// </summary>
        internal ReportingBookFolderUserSettingHistories CreateReportingBookFolderUserSettingHistories(Repository repository, DataObjectBase parent)
        {
            ReportingBookFolderUserSettingHistories result = _factoryReporting.CreateReportingBookFolderUserSettingHistories();

            if (result != null)
            {
                result.Init(repository, parent);
                _factoryInUseReporting = true;
            }

            return result;
        }
        
        #endregion

        #region Object ReportingBookReport

        /// <summary>
        /// Cached creator for a reporting book report. Its type id is required, as for books, and
        /// is passed only to the reporting-book factory, not to the cache key or Init.
        /// </summary>
        internal ReportingBookReport CreateReportingBookReport(ObjectId id, ObjectId idIDReportingBookReportType)
        {
            return _repository.Cache.GetOrAddObject<ReportingBookReport>(id, () =>
            {
                ReportingBookReport localResult = _factoryReportingBook.CreateReportingBookReport(idIDReportingBookReportType);
                
                if (localResult != null)
                {
                    _factoryInUseReportingBook = true;
                    localResult.Init(_repository, id);
                }
                
                return localResult;
            }, true);
        }
        
        #endregion

        #region Object ReportingBookReports

        /// <summary>
        /// Builds a reporting book report collection through the reporting-book factory, with the
        /// parent at construction and isTemporary at Init.
        /// </summary>
        internal ReportingBookReports CreateReportingBookReports(DataObjectBase parent, bool isTemporary)
        {
            ReportingBookReports result = _factoryReportingBook.CreateReportingBookReports(parent);

            if (result != null)
            {
                _factoryInUseReportingBook = true;
                result.Init(_repository, isTemporary);
            }

            return result;
        }
        
        #endregion

        #region Object ReportingBookReportHistory

        /// <summary>
        /// Builds one reporting book report history entry through the reporting-book factory, bound
        /// to the caller's repository.
        /// </summary>
        internal ReportingBookReportHistory CreateReportingBookReportHistory(Repository repository, DataObjectBase parent)
        {
            ReportingBookReportHistory result = _factoryReportingBook.CreateReportingBookReportHistory(parent);

            if (result != null)
            {
                result.Init(repository);
                _factoryInUseReportingBook = true;
            }

            return result;
        }
        
        #endregion

        #region Object ReportingBookReportHistories

        /// <summary>
        /// Builds the reporting book report history collection, taking repository and parent
        /// through Init.
        /// </summary>
        internal ReportingBookReportHistories CreateReportingBookReportHistories(Repository repository, DataObjectBase parent)
        {
            ReportingBookReportHistories result = _factoryReportingBook.CreateReportingBookReportHistories();

            if (result != null)
            {
                result.Init(repository, parent);
                _factoryInUseReportingBook = true;
            }

            return result;
        }
        
        #endregion

        #region Object ReportingBookReportAction

        /// <summary>
        /// Cached creator for a report action through the reporting-book factory, with no type id;
        /// a non-null result raises the reporting-book flag before Init.
        /// </summary>
        internal ReportingBookReportAction CreateReportingBookReportAction(ObjectId id)
        {
            return _repository.Cache.GetOrAddObject<ReportingBookReportAction>(id, () =>
            {
                ReportingBookReportAction localResult = _factoryReportingBook.CreateReportingBookReportAction();
                
                if (localResult != null)
                {
                    _factoryInUseReportingBook = true;
                    localResult.Init(_repository, id);
                }
                
                return localResult;
            }, true);
        }
        
        #endregion

        #region Object ReportingBookReportActions

        /// <summary>
        /// Builds a report action collection; the parent goes to the reporting-book factory and
        /// temporariness to Init.
        /// </summary>
        internal ReportingBookReportActions CreateReportingBookReportActions(DataObjectBase parent, bool isTemporary)
        {
            ReportingBookReportActions result = _factoryReportingBook.CreateReportingBookReportActions(parent);

            if (result != null)
            {
                _factoryInUseReportingBook = true;
                result.Init(_repository, isTemporary);
            }

            return result;
        }
        
        #endregion

        #region Object ReportingBookReportActionHistory

        /// <summary>
        /// Builds one report action history entry. Init uses only the caller's repository, and the
        /// reporting-book flag is raised after it.
        /// </summary>
        internal ReportingBookReportActionHistory CreateReportingBookReportActionHistory(Repository repository, DataObjectBase parent)
        {
            ReportingBookReportActionHistory result = _factoryReportingBook.CreateReportingBookReportActionHistory(parent);

            if (result != null)
            {
                result.Init(repository);
                _factoryInUseReportingBook = true;
            }

            return result;
        }
        
        #endregion

        #region Object ReportingBookReportActionHistories

        /// <summary>
        /// Builds the report action history collection, initialized with repository and parent
        /// after parameterless construction.
        /// </summary>
        internal ReportingBookReportActionHistories CreateReportingBookReportActionHistories(Repository repository, DataObjectBase parent)
        {
            ReportingBookReportActionHistories result = _factoryReportingBook.CreateReportingBookReportActionHistories();

            if (result != null)
            {
                result.Init(repository, parent);
                _factoryInUseReportingBook = true;
            }

            return result;
        }
        
        #endregion

        #region Object ReportingBookReportType

        /// <summary>
        /// Cached creator for a reporting book report type through the reporting-book factory; it
        /// needs only the id.
        /// </summary>
        internal ReportingBookReportType CreateReportingBookReportType(ObjectId id)
        {
            return _repository.Cache.GetOrAddObject<ReportingBookReportType>(id, () =>
            {
                ReportingBookReportType localResult = _factoryReportingBook.CreateReportingBookReportType();
                
                if (localResult != null)
                {
                    _factoryInUseReportingBook = true;
                    localResult.Init(_repository, id);
                }
                
                return localResult;
            }, true);
        }
        
        #endregion

        #region Object ReportingBookReportTypes

        /// <summary>
        /// Builds a report type collection through the reporting-book factory, with the parent
        /// given at construction and isTemporary at Init.
        /// </summary>
        internal ReportingBookReportTypes CreateReportingBookReportTypes(DataObjectBase parent, bool isTemporary)
        {
            ReportingBookReportTypes result = _factoryReportingBook.CreateReportingBookReportTypes(parent);

            if (result != null)
            {
                _factoryInUseReportingBook = true;
                result.Init(_repository, isTemporary);
            }

            return result;
        }
        
        #endregion

        #region Object ReportingBookRolePermission

        /// <summary>
        /// Cached creator for a reporting book role permission. Like the folder permissions, it
        /// comes from the reporting factory, so the reporting flag is raised.
        /// </summary>
        internal ReportingBookRolePermission CreateReportingBookRolePermission(ObjectId id)
        {
            return _repository.Cache.GetOrAddObject<ReportingBookRolePermission>(id, () =>
            {
                ReportingBookRolePermission localResult = _factoryReporting.CreateReportingBookRolePermission();
                
                if (localResult != null)
                {
                    _factoryInUseReporting = true;
                    localResult.Init(_repository, id);
                }
                
                return localResult;
            }, true);
        }
        
        #endregion

        #region Object ReportingBookRolePermissions

        /// <summary>
        /// Builds a book role permission collection; the reporting factory receives the parent, and
        /// Init receives the manager's repository and isTemporary.
        /// </summary>
        internal ReportingBookRolePermissions CreateReportingBookRolePermissions(DataObjectBase parent, bool isTemporary)
        {
            ReportingBookRolePermissions result = _factoryReporting.CreateReportingBookRolePermissions(parent);

            if (result != null)
            {
                _factoryInUseReporting = true;
                result.Init(_repository, isTemporary);
            }

            return result;
        }
        
        #endregion

        #region Object ReportingBookRolePermissionHistory

        /// <summary>
        /// Builds one book role permission history entry through the reporting factory, bound to
        /// the caller's repository before the flag is set.
        /// </summary>
        internal ReportingBookRolePermissionHistory CreateReportingBookRolePermissionHistory(Repository repository, DataObjectBase parent)
        {
            ReportingBookRolePermissionHistory result = _factoryReporting.CreateReportingBookRolePermissionHistory(parent);

            if (result != null)
            {
                result.Init(repository);
                _factoryInUseReporting = true;
            }

            return result;
        }
        
        #endregion

        #region Object ReportingBookRolePermissionHistories

        /// <summary>
        /// Builds the book role permission history collection; the parameterless reporting factory
        /// call leaves repository and parent to Init.
        /// </summary>
        internal ReportingBookRolePermissionHistories CreateReportingBookRolePermissionHistories(Repository repository, DataObjectBase parent)
        {
            ReportingBookRolePermissionHistories result = _factoryReporting.CreateReportingBookRolePermissionHistories();

            if (result != null)
            {
                result.Init(repository, parent);
                _factoryInUseReporting = true;
            }

            return result;
        }
        
        #endregion

        #region Object ReportingBookRoleSetting

        /// <summary>
        /// Cached creator for a reporting book role setting, produced by the reporting factory and
        /// initialized with the manager's repository and the cache id.
        /// </summary>
        internal ReportingBookRoleSetting CreateReportingBookRoleSetting(ObjectId id)
        {
            return _repository.Cache.GetOrAddObject<ReportingBookRoleSetting>(id, () =>
            {
                ReportingBookRoleSetting localResult = _factoryReporting.CreateReportingBookRoleSetting();
                
                if (localResult != null)
                {
                    _factoryInUseReporting = true;
                    localResult.Init(_repository, id);
                }
                
                return localResult;
            }, true);
        }
        
        #endregion

        #region Object ReportingBookRoleSettings

        /// <summary>
        /// Builds a book role setting collection through the reporting factory, passing the parent
        /// to the factory and temporariness to Init.
        /// </summary>
        internal ReportingBookRoleSettings CreateReportingBookRoleSettings(DataObjectBase parent, bool isTemporary)
        {
            ReportingBookRoleSettings result = _factoryReporting.CreateReportingBookRoleSettings(parent);

            if (result != null)
            {
                _factoryInUseReporting = true;
                result.Init(_repository, isTemporary);
            }

            return result;
        }
        
        #endregion

        #region Object ReportingBookRoleSettingHistory

        /// <summary>
        /// Builds one book role setting history entry; Init takes the caller's repository, and the
        /// reporting flag is raised only if Init completes.
        /// </summary>
        internal ReportingBookRoleSettingHistory CreateReportingBookRoleSettingHistory(Repository repository, DataObjectBase parent)
        {
            ReportingBookRoleSettingHistory result = _factoryReporting.CreateReportingBookRoleSettingHistory(parent);

            if (result != null)
            {
                result.Init(repository);
                _factoryInUseReporting = true;
            }

            return result;
        }
        
        #endregion

        #region Object ReportingBookRoleSettingHistories

        /// <summary>
        /// Builds the book role setting history collection, with repository and parent attached by
        /// Init.
        /// </summary>
        internal ReportingBookRoleSettingHistories CreateReportingBookRoleSettingHistories(Repository repository, DataObjectBase parent)
        {
            ReportingBookRoleSettingHistories result = _factoryReporting.CreateReportingBookRoleSettingHistories();

            if (result != null)
            {
                result.Init(repository, parent);
                _factoryInUseReporting = true;
            }

            return result;
        }
        
        #endregion

        #region Object ReportingBookType

        /// <summary>
        /// Cached creator for a reporting book type through the reporting-book factory, taking only
        /// the id and raising the reporting-book flag on success.
        /// </summary>
        internal ReportingBookType CreateReportingBookType(ObjectId id)
        {
            return _repository.Cache.GetOrAddObject<ReportingBookType>(id, () =>
            {
                ReportingBookType localResult = _factoryReportingBook.CreateReportingBookType();
                
                if (localResult != null)
                {
                    _factoryInUseReportingBook = true;
                    localResult.Init(_repository, id);
                }
                
                return localResult;
            }, true);
        }
        
        #endregion

        #region Object ReportingBookTypes

        /// <summary>
        /// Builds a reporting book type collection through the reporting-book factory, with the
        /// parent at construction and isTemporary at Init.
        /// </summary>
        internal ReportingBookTypes CreateReportingBookTypes(DataObjectBase parent, bool isTemporary)
        {
            ReportingBookTypes result = _factoryReportingBook.CreateReportingBookTypes(parent);

            if (result != null)
            {
                _factoryInUseReportingBook = true;
                result.Init(_repository, isTemporary);
            }

            return result;
        }
        
        #endregion

        #region Object ReportingBookUserPermission

        /// <summary>
        /// Cached creator for a reporting book user permission, routed to the reporting factory
        /// like the other book permissions and settings.
        /// </summary>
        internal ReportingBookUserPermission CreateReportingBookUserPermission(ObjectId id)
        {
            return _repository.Cache.GetOrAddObject<ReportingBookUserPermission>(id, () =>
            {
                ReportingBookUserPermission localResult = _factoryReporting.CreateReportingBookUserPermission();
                
                if (localResult != null)
                {
                    _factoryInUseReporting = true;
                    localResult.Init(_repository, id);
                }
                
                return localResult;
            }, true);
        }
        
        #endregion

        #region Object ReportingBookUserPermissions

        /// <summary>
        /// Builds a book user permission collection; the reporting factory links the parent, and
        /// Init applies the manager's repository and isTemporary.
        /// </summary>
        internal ReportingBookUserPermissions CreateReportingBookUserPermissions(DataObjectBase parent, bool isTemporary)
        {
            ReportingBookUserPermissions result = _factoryReporting.CreateReportingBookUserPermissions(parent);

            if (result != null)
            {
                _factoryInUseReporting = true;
                result.Init(_repository, isTemporary);
            }

            return result;
        }
        
        #endregion

        #region Object ReportingBookUserPermissionHistory

        /// <summary>
        /// Builds one book user permission history entry through the reporting factory. Only the
        /// caller's repository goes to Init, and the flag follows it.
        /// </summary>
        internal ReportingBookUserPermissionHistory CreateReportingBookUserPermissionHistory(Repository repository, DataObjectBase parent)
        {
            ReportingBookUserPermissionHistory result = _factoryReporting.CreateReportingBookUserPermissionHistory(parent);

            if (result != null)
            {
                result.Init(repository);
                _factoryInUseReporting = true;
            }

            return result;
        }
        
        #endregion

        #region Object ReportingBookUserPermissionHistories

        /// <summary>
        /// Builds the book user permission history collection through a parameterless factory call,
        /// then Init with the repository and parent.
        /// </summary>
        internal ReportingBookUserPermissionHistories CreateReportingBookUserPermissionHistories(Repository repository, DataObjectBase parent)
        {
            ReportingBookUserPermissionHistories result = _factoryReporting.CreateReportingBookUserPermissionHistories();

            if (result != null)
            {
                result.Init(repository, parent);
                _factoryInUseReporting = true;
            }

            return result;
        }
        
        #endregion

        #region Object ReportingBookUserSetting

        /// <summary>
        /// Cached creator for a reporting book user setting through the reporting factory; a null
        /// from the factory is returned to the cache without Init or a flag change.
        /// </summary>
        internal ReportingBookUserSetting CreateReportingBookUserSetting(ObjectId id)
        {
            return _repository.Cache.GetOrAddObject<ReportingBookUserSetting>(id, () =>
            {
                ReportingBookUserSetting localResult = _factoryReporting.CreateReportingBookUserSetting();
                
                if (localResult != null)
                {
                    _factoryInUseReporting = true;
                    localResult.Init(_repository, id);
                }
                
                return localResult;
            }, true);
        }
        
        #endregion

        #region Object ReportingBookUserSettings

        /// <summary>
        /// Builds a book user setting collection through the reporting factory. The parent is a
        /// factory argument, and temporariness and the manager's repository come from Init.
        /// </summary>
        internal ReportingBookUserSettings CreateReportingBookUserSettings(DataObjectBase parent, bool isTemporary)
        {
            ReportingBookUserSettings result = _factoryReporting.CreateReportingBookUserSettings(parent);

            if (result != null)
            {
                _factoryInUseReporting = true;
                result.Init(_repository, isTemporary);
            }

            return result;
        }
        
        #endregion
}}
