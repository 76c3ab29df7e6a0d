/*
 * Builds repository metadata objects by handing construction to one of four sub-factories
 * (_factoryReporting, _factoryProject, _factoryReportingBook, _factorySecurity) and then calling
 * Init on the result. Each method sets the _factoryInUse flag that matches its sub-factory, but
 * only when that sub-factory returned a non-null object. Single objects keyed by an ObjectId go
 * through this._repository.Cache with a creation lambda, so the build, the flag and Init all run
 * inside that lambda. Collections, history objects and history lists skip the cache and are built
 * on every call. Collections are initialised with this._repository, while history objects and
 * history lists use the repository argument the caller passes in.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
	using ZalneZa.Common;
	
	public sealed partial class ClassFactoryManager
	{
		/// <summary>
		/// Asks the cache for the object under id and passes a lambda that builds it with
		/// _factoryReporting. _factoryInUseReporting is set only inside that lambda, so a call
		/// where the cache does not invoke it leaves the flag as it was.
		/// </summary>
		internal ReportingReportUserPermission CreateReportingReportUserPermission(ObjectId id)
		{
			return (this._repository.Cache.GetOrAddObject(id, () =>
			{
				var obj = _factoryReporting.CreateReportingReportUserPermission();
				// A null from the sub-factory skips both the flag and Init, and the lambda hands
				// that null back to GetOrAddObject.
				if (obj != null)
				{
					// Here the flag is raised before Init, so it stays set even if Init throws.
					// The history builders below raise their flag after Init instead.
					_factoryInUseReporting = true;
					// The object is initialised with the same id that keyed the cache lookup,
					// together with this._repository captured by the lambda.
					obj.Init(this._repository, id);
				}
				return obj;
			}, true));
		}
		
		/// <summary>
		/// Builds the collection directly, with no cache lookup, so every call returns whatever
		/// _factoryReporting produces for parent. parent goes only to the sub-factory; Init
		/// receives this._repository and isTemporary.
		/// </summary>
		internal ReportingReportUserPermissions CreateReportingReportUserPermissions(DataObjectBase parent, bool isTemporary)
		{
			var obj = _factoryReporting.CreateReportingReportUserPermissions(parent);
			if (obj != null)
			{
				_factoryInUseReporting = true;
				// isTemporary is passed to Init unchanged; this method reads nothing from it.
				obj.Init(this._repository, isTemporary);
			}
			return obj;
		}
		
		/// <summary>
		/// Init uses the repository argument rather than this._repository, so the caller decides
		/// which Repository the history object is bound to. parent is consumed only by the
		/// sub-factory call.
		/// </summary>
		internal ReportingReportUserPermissionHistory CreateReportingReportUserPermissionHistory(Repository repository, DataObjectBase parent)
		{
			var obj = _factoryReporting.CreateReportingReportUserPermissionHistory(parent);
			if (obj != null)
			{
				obj.Init(repository);
				// Because the flag is set after Init, an exception from Init leaves
				// _factoryInUseReporting at its previous value.
				_factoryInUseReporting = true;
			}
			return obj;
		}
		
		/// <summary>
		/// Unlike the single history object, the history list is created by the sub-factory with no
		/// arguments, and parent reaches it through Init instead.
		/// </summary>
		internal ReportingReportUserPermissionHistories CreateReportingReportUserPermissionHistories(Repository repository, DataObjectBase parent)
		{
			var obj = _factoryReporting.CreateReportingReportUserPermissionHistories();
			if (obj != null)
			{
				// This is the only builder shape in this class whose Init receives the parent. A
				// null parent goes straight into Init, because this method does not check it.
				obj.Init(repository, parent);
				_factoryInUseReporting = true;
			}
			return obj;
		}
		
		/// <summary>
		/// Cached user-setting object for a report, built the same way as the report user
		/// permission: cache lookup by id, then _factoryReporting, the flag, and Init with
		/// this._repository and id.
		/// </summary>
		internal ReportingReportUserSetting CreateReportingReportUserSetting(ObjectId id)
		{
			return (this._repository.Cache.GetOrAddObject(id, () =>
			{
				var obj = _factoryReporting.CreateReportingReportUserSetting();
				if (obj != null)
				{
					_factoryInUseReporting = true;
					obj.Init(this._repository, id);
				}
				return obj;
			}, true));
		}
		
		/// <summary>
		/// Collection of report user settings, built fresh by _factoryReporting from parent and
		/// initialised with this._repository and isTemporary.
		/// </summary>
		internal ReportingReportUserSettings CreateReportingReportUserSettings(DataObjectBase parent, bool isTemporary)
		{
			var obj = _factoryReporting.CreateReportingReportUserSettings(parent);
			if (obj != null)
			{
				_factoryInUseReporting = true;
				obj.Init(this._repository, isTemporary);
			}
			return obj;
		}
		
		/// <summary>
		/// History object for a report user setting, bound to the caller's repository. The flag is
		/// raised only after Init returns.
		/// </summary>
		internal ReportingReportUserSettingHistory CreateReportingReportUserSettingHistory(Repository repository, DataObjectBase parent)
		{
			var obj = _factoryReporting.CreateReportingReportUserSettingHistory(parent);
			if (obj != null)
			{
				obj.Init(repository);
				_factoryInUseReporting = true;
			}
			return obj;
		}
		
		/// <summary>
		/// History list for report user settings. The sub-factory takes no arguments, and
		/// repository and parent are both supplied through Init.
		/// </summary>
		internal ReportingReportUserSettingHistories CreateReportingReportUserSettingHistories(Repository repository, DataObjectBase parent)
		{
			var obj = _factoryReporting.CreateReportingReportUserSettingHistories();
			if (obj != null)
			{
				obj.Init(repository, parent);
				_factoryInUseReporting = true;
			}
			return obj;
		}
		
		/// <summary>
		/// Cached report variable keyed by id, produced by _factoryReporting inside the cache
		/// lambda.
		/// </summary>
		internal ReportingReportVariable CreateReportingReportVariable(ObjectId id)
		{
			return (this._repository.Cache.GetOrAddObject(id, () =>
			{
				var obj = _factoryReporting.CreateReportingReportVariable();
				if (obj != null)
				{
					_factoryInUseReporting = true;
					obj.Init(this._repository, id);
				}
				return obj;
			}, true));
		}
		
		/// <summary>
		/// Report variable collection. Example: if CreateReportingReportVariables(parent) returns
		/// null, this method returns null and does not touch _factoryInUseReporting.
		/// </summary>
		internal ReportingReportVariables CreateReportingReportVariables(DataObjectBase parent, bool isTemporary)
		{
			var obj = _factoryReporting.CreateReportingReportVariables(parent);
			if (obj != null)
			{
				_factoryInUseReporting = true;
				obj.Init(this._repository, isTemporary);
			}
			return obj;
		}
		
		/// <summary>
		/// Report variable history bound to the supplied repository. Init runs before the flag
		/// assignment, so a throwing Init leaves the flag unchanged.
		/// </summary>
		internal ReportingReportVariableHistory CreateReportingReportVariableHistory(Repository repository, DataObjectBase parent)
		{
			var obj = _factoryReporting.CreateReportingReportVariableHistory(parent);
			if (obj != null)
			{
				obj.Init(repository);
				_factoryInUseReporting = true;
			}
			return obj;
		}
		
		/// <summary>
		/// Report variable history list initialised with repository and parent. A null result from
		/// the sub-factory is returned as is.
		/// </summary>
		internal ReportingReportVariableHistories CreateReportingReportVariableHistories(Repository repository, DataObjectBase parent)
		{
			var obj = _factoryReporting.CreateReportingReportVariableHistories();
			if (obj != null)
			{
				obj.Init(repository, parent);
				_factoryInUseReporting = true;
			}
			return obj;
		}
		
		/// <summary>
		/// Cached ReportingReportVariableVar keyed by id. The _factoryReporting call happens only
		/// if the cache invokes the lambda.
		/// </summary>
		internal ReportingReportVariableVar CreateReportingReportVariableVar(ObjectId id)
		{
			return (this._repository.Cache.GetOrAddObject(id, () =>
			{
				var obj = _factoryReporting.CreateReportingReportVariableVar();
				if (obj != null)
				{
					_factoryInUseReporting = true;
					obj.Init(this._repository, id);
				}
				return obj;
			}, true));
		}
		
		/// <summary>
		/// Collection of ReportingReportVariableVar objects, built on every call with no caching.
		/// </summary>
		internal ReportingReportVariableVars CreateReportingReportVariableVars(DataObjectBase parent, bool isTemporary)
		{
			var obj = _factoryReporting.CreateReportingReportVariableVars(parent);
			if (obj != null)
			{
				_factoryInUseReporting = true;
				obj.Init(this._repository, isTemporary);
			}
			return obj;
		}
		
		/// <summary>
		/// History object for ReportingReportVariableVar, built from parent and initialised with
		/// the caller's repository.
		/// </summary>
		internal ReportingReportVariableVarHistory CreateReportingReportVariableVarHistory(Repository repository, DataObjectBase parent)
		{
			var obj = _factoryReporting.CreateReportingReportVariableVarHistory(parent);
			if (obj != null)
			{
				obj.Init(repository);
				_factoryInUseReporting = true;
			}
			return obj;
		}
		
		/// <summary>
		/// History list for ReportingReportVariableVar, built with no arguments and then given
		/// repository and parent in Init.
		/// </summary>
		internal ReportingReportVariableVarHistories CreateReportingReportVariableVarHistories(Repository repository, DataObjectBase parent)
		{
			var obj = _factoryReporting.CreateReportingReportVariableVarHistories();
			if (obj != null)
			{
				obj.Init(repository, parent);
				_factoryInUseReporting = true;
			}
			return obj;
		}
		
		/// <summary>
		/// Although the name starts with Reporting, this object comes from _factoryProject, so a
		/// non-null result raises _factoryInUseProject, not the reporting flag.
		/// </summary>
		internal ReportingRole CreateReportingRole(ObjectId id)
		{
			return (this._repository.Cache.GetOrAddObject(id, () =>
			{
				var obj = _factoryProject.CreateReportingRole();
				if (obj != null)
				{
					_factoryInUseProject = true;
					obj.Init(this._repository, id);
				}
				return obj;
			}, true));
		}
		
		/// <summary>
		/// Reporting role collection from _factoryProject. The flag is set before Init, so it stays
		/// set even if Init throws.
		/// </summary>
		internal ReportingRoles CreateReportingRoles(DataObjectBase parent, bool isTemporary)
		{
			var obj = _factoryProject.CreateReportingRoles(parent);
			if (obj != null)
			{
				_factoryInUseProject = true;
				obj.Init(this._repository, isTemporary);
			}
			return obj;
		}
		
		/// <summary>
		/// Reporting role history from _factoryProject, initialised with the caller's repository
		/// before _factoryInUseProject is raised.
		/// </summary>
		internal ReportingRoleHistory CreateReportingRoleHistory(Repository repository, DataObjectBase parent)
		{
			var obj = _factoryProject.CreateReportingRoleHistory(parent);
			if (obj != null)
			{
				obj.Init(repository);
				_factoryInUseProject = true;
			}
			return obj;
		}
		
		/// <summary>
		/// Reporting role history list from _factoryProject, with parent passed to Init rather than
		/// to the sub-factory.
		/// </summary>
		internal ReportingRoleHistories CreateReportingRoleHistories(Repository repository, DataObjectBase parent)
		{
			var obj = _factoryProject.CreateReportingRoleHistories();
			if (obj != null)
			{
				obj.Init(repository, parent);
				_factoryInUseProject = true;
			}
			return obj;
		}
		
		/// <summary>
		/// Cached role authorization object keyed by id. It is built by _factoryProject and shares
		/// this._repository.Cache with all other id-keyed objects in this class.
		/// </summary>
		internal ReportingRoleAuthorizationObject CreateReportingRoleAuthorizationObject(ObjectId id)
		{
			return (this._repository.Cache.GetOrAddObject(id, () =>
			{
				var obj = _factoryProject.CreateReportingRoleAuthorizationObject();
				if (obj != null)
				{
					_factoryInUseProject = true;
					obj.Init(this._repository, id);
				}
				return obj;
			}, true));
		}
		
		/// <summary>
		/// Collection of role authorization objects, created from parent by _factoryProject on
		/// every call.
		/// </summary>
		internal ReportingRoleAuthorizationObjects CreateReportingRoleAuthorizationObjects(DataObjectBase parent, bool isTemporary)
		{
			var obj = _factoryProject.CreateReportingRoleAuthorizationObjects(parent);
			if (obj != null)
			{
				_factoryInUseProject = true;
				obj.Init(this._repository, isTemporary);
			}
			return obj;
		}
		
		/// <summary>
		/// History object for a role authorization object, bound to the repository argument.
		/// </summary>
		internal ReportingRoleAuthorizationObjectHistory CreateReportingRoleAuthorizationObjectHistory(Repository repository, DataObjectBase parent)
		{
			var obj = _factoryProject.CreateReportingRoleAuthorizationObjectHistory(parent);
			if (obj != null)
			{
				obj.Init(repository);
				_factoryInUseProject = true;
			}
			return obj;
		}
		
		/// <summary>
		/// History list for role authorization objects. Example: a null from the sub-factory makes
		/// this method return null with _factoryInUseProject unchanged.
		/// </summary>
		internal ReportingRoleAuthorizationObjectHistories CreateReportingRoleAuthorizationObjectHistories(Repository repository, DataObjectBase parent)
		{
			var obj = _factoryProject.CreateReportingRoleAuthorizationObjectHistories();
			if (obj != null)
			{
				obj.Init(repository, parent);
				_factoryInUseProject = true;
			}
			return obj;
		}
		
		/// <summary>
		/// Cached role permission from _factoryProject, initialised with this._repository and id
		/// inside the cache lambda.
		/// </summary>
		internal ReportingRolePermission CreateReportingRolePermission(ObjectId id)
		{
			return (this._repository.Cache.GetOrAddObject(id, () =>
			{
				var obj = _factoryProject.CreateReportingRolePermission();
				if (obj != null)
				{
					_factoryInUseProject = true;
					obj.Init(this._repository, id);
				}
				return obj;
			}, true));
		}
		
		/// <summary>
		/// Role permission collection from _factoryProject, initialised with this._repository and
		/// the caller's isTemporary value.
		/// </summary>
		internal ReportingRolePermissions CreateReportingRolePermissions(DataObjectBase parent, bool isTemporary)
		{
			var obj = _factoryProject.CreateReportingRolePermissions(parent);
			if (obj != null)
			{
				_factoryInUseProject = true;
				obj.Init(this._repository, isTemporary);
			}
			return obj;
		}
		
		/// <summary>
		/// Role permission history from _factoryProject. The caller's repository is used instead of
		/// this._repository.
		/// </summary>
		internal ReportingRolePermissionHistory CreateReportingRolePermissionHistory(Repository repository, DataObjectBase parent)
		{
			var obj = _factoryProject.CreateReportingRolePermissionHistory(parent);
			if (obj != null)
			{
				obj.Init(repository);
				_factoryInUseProject = true;
			}
			return obj;
		}
		
		/// <summary>
		/// Role permission history list from _factoryProject, initialised with repository and
		/// parent.
		/// </summary>
		internal ReportingRolePermissionHistories CreateReportingRolePermissionHistories(Repository repository, DataObjectBase parent)
		{
			var obj = _factoryProject.CreateReportingRolePermissionHistories();
			if (obj != null)
			{
				obj.Init(repository, parent);
				_factoryInUseProject = true;
			}
			return obj;
		}
		
		/// <summary>
		/// Cached role setting keyed by id. It uses _factoryProject and raises _factoryInUseProject
		/// only when the lambda builds a non-null object.
		/// </summary>
		internal ReportingRoleSetting CreateReportingRoleSetting(ObjectId id)
		{
			return (this._repository.Cache.GetOrAddObject(id, () =>
			{
				var obj = _factoryProject.CreateReportingRoleSetting();
				if (obj != null)
				{
					_factoryInUseProject = true;
					obj.Init(this._repository, id);
				}
				return obj;
			}, true));
		}
		
		/// <summary>
		/// Role setting collection, built directly from parent by _factoryProject.
		/// </summary>
		internal ReportingRoleSettings CreateReportingRoleSettings(DataObjectBase parent, bool isTemporary)
		{
			var obj = _factoryProject.CreateReportingRoleSettings(parent);
			if (obj != null)
			{
				_factoryInUseProject = true;
				obj.Init(this._repository, isTemporary);
			}
			return obj;
		}
		
		/// <summary>
		/// Role setting history bound to the supplied repository. The flag is raised only after
		/// Init completes.
		/// </summary>
		internal ReportingRoleSettingHistory CreateReportingRoleSettingHistory(Repository repository, DataObjectBase parent)
		{
			var obj = _factoryProject.CreateReportingRoleSettingHistory(parent);
			if (obj != null)
			{
				obj.Init(repository);
				_factoryInUseProject = true;
			}
			return obj;
		}
		
		/// <summary>
		/// Role setting history list. The parent reaches it only through Init.
		/// </summary>
		internal ReportingRoleSettingHistories CreateReportingRoleSettingHistories(Repository repository, DataObjectBase parent)
		{
			var obj = _factoryProject.CreateReportingRoleSettingHistories();
			if (obj != null)
			{
				obj.Init(repository, parent);
				_factoryInUseProject = true;
			}
			return obj;
		}
		
		/// <summary>
		/// Cached script object from _factoryReporting. The lookup, build and Init follow the same
		/// order as the other id-keyed builders.
		/// </summary>
		internal ReportingScript CreateReportingScript(ObjectId id)
		{
			return (this._repository.Cache.GetOrAddObject(id, () =>
			{
				var obj = _factoryReporting.CreateReportingScript();
				if (obj != null)
				{
					_factoryInUseReporting = true;
					obj.Init(this._repository, id);
				}
				return obj;
			}, true));
		}
		
		/// <summary>
		/// Script collection from _factoryReporting, initialised with this._repository and
		/// isTemporary.
		/// </summary>
		internal ReportingScripts CreateReportingScripts(DataObjectBase parent, bool isTemporary)
		{
			var obj = _factoryReporting.CreateReportingScripts(parent);
			if (obj != null)
			{
				_factoryInUseReporting = true;
				obj.Init(this._repository, isTemporary);
			}
			return obj;
		}
		
		/// <summary>
		/// Script history bound to the caller's repository. Init runs before _factoryInUseReporting
		/// is set.
		/// </summary>
		internal ReportingScriptHistory CreateReportingScriptHistory(Repository repository, DataObjectBase parent)
		{
			var obj = _factoryReporting.CreateReportingScriptHistory(parent);
			if (obj != null)
			{
				obj.Init(repository);
				_factoryInUseReporting = true;
			}
			return obj;
		}
		
		/// <summary>
		/// Script history list, created with no arguments and then given repository and parent.
		/// </summary>
		internal ReportingScriptHistories CreateReportingScriptHistories(Repository repository, DataObjectBase parent)
		{
			var obj = _factoryReporting.CreateReportingScriptHistories();
			if (obj != null)
			{
				obj.Init(repository, parent);
				_factoryInUseReporting = true;
			}
			return obj;
		}
		
		/// <summary>
		/// Cached script event keyed by id and built by _factoryReporting.
		/// </summary>
		internal ReportingScriptEvent CreateReportingScriptEvent(ObjectId id)
		{
			return (this._repository.Cache.GetOrAddObject(id, () =>
			{
				var obj = _factoryReporting.CreateReportingScriptEvent();
				if (obj != null)
				{
					_factoryInUseReporting = true;
					obj.Init(this._repository, id);
				}
				return obj;
			}, true));
		}
		
		/// <summary>
		/// Script event collection, built from parent with no cache lookup.
		/// </summary>
		internal ReportingScriptEvents CreateReportingScriptEvents(DataObjectBase parent, bool isTemporary)
		{
			var obj = _factoryReporting.CreateReportingScriptEvents(parent);
			if (obj != null)
			{
				_factoryInUseReporting = true;
				obj.Init(this._repository, isTemporary);
			}
			return obj;
		}
		
		/// <summary>
		/// Cached script language keyed by id. A null from _factoryReporting leaves the flag unset
		/// and is returned to the cache.
		/// </summary>
		internal ReportingScriptLanguage CreateReportingScriptLanguage(ObjectId id)
		{
			return (this._repository.Cache.GetOrAddObject(id, () =>
			{
				var obj = _factoryReporting.CreateReportingScriptLanguage();
				if (obj != null)
				{
					_factoryInUseReporting = true;
					obj.Init(this._repository, id);
				}
				return obj;
			}, true));
		}
		
		/// <summary>
		/// Script language collection from _factoryReporting, initialised with this._repository and
		/// isTemporary.
		/// </summary>
		internal ReportingScriptLanguages CreateReportingScriptLanguages(DataObjectBase parent, bool isTemporary)
		{
			var obj = _factoryReporting.CreateReportingScriptLanguages(parent);
			if (obj != null)
			{
				_factoryInUseReporting = true;
				obj.Init(this._repository, isTemporary);
			}
			return obj;
		}
		
		/// <summary>
		/// Schedule objects come from _factoryReportingBook and raise _factoryInUseReportingBook,
		/// but they are still cached in this._repository.Cache by id.
		/// </summary>
		internal ReportingSchedule CreateReportingSchedule(ObjectId id)
		{
			return (this._repository.Cache.GetOrAddObject(id, () =>
			{
				var obj = _factoryReportingBook.CreateReportingSchedule();
				if (obj != null)
				{
					_factoryInUseReportingBook = true;
					obj.Init(this._repository, id);
				}
				return obj;
			}, true));
		}
		
		/// <summary>
		/// Schedule collection from _factoryReportingBook. The flag is set before Init, as in the
		/// other collection builders.
		/// </summary>
		internal ReportingSchedules CreateReportingSchedules(DataObjectBase parent, bool isTemporary)
		{
			var obj = _factoryReportingBook.CreateReportingSchedules(parent);
			if (obj != null)
			{
				_factoryInUseReportingBook = true;
				obj.Init(this._repository, isTemporary);
			}
			return obj;
		}
		
		/// <summary>
		/// Schedule history from _factoryReportingBook, bound to the repository argument, with the
		/// flag raised after Init.
		/// </summary>
		internal ReportingScheduleHistory CreateReportingScheduleHistory(Repository repository, DataObjectBase parent)
		{
			var obj = _factoryReportingBook.CreateReportingScheduleHistory(parent);
			if (obj != null)
			{
				obj.Init(repository);
				_factoryInUseReportingBook = true;
			}
			return obj;
		}
		
		/// <summary>
		/// Schedule history list from _factoryReportingBook, initialised with repository and
		/// parent.
		/// </summary>
		internal ReportingScheduleHistories CreateReportingScheduleHistories(Repository repository, DataObjectBase parent)
		{
			var obj = _factoryReportingBook.CreateReportingScheduleHistories();
			if (obj != null)
			{
				obj.Init(repository, parent);
				_factoryInUseReportingBook = true;
			}
			return obj;
		}
		
		/// <summary>
		/// Cached schedule activity keyed by id, built by _factoryReportingBook inside the cache
		/// lambda.
		/// </summary>
		internal ReportingScheduleActivity CreateReportingScheduleActivity(ObjectId id)
		{
			return (this._repository.Cache.GetOrAddObject(id, () =>
			{
				var obj = _factoryReportingBook.CreateReportingScheduleActivity();
				if (obj != null)
				{
					_factoryInUseReportingBook = true;
					obj.Init(this._repository, id);
				}
				return obj;
			}, true));
		}
		
		/// <summary>
		/// Collection of schedule activities, built from parent on every call by
		/// _factoryReportingBook.
		/// </summary>
		internal ReportingScheduleActivitys CreateReportingScheduleActivitys(DataObjectBase parent, bool isTemporary)
		{
			var obj = _factoryReportingBook.CreateReportingScheduleActivitys(parent);
			if (obj != null)
			{
				_factoryInUseReportingBook = true;
				obj.Init(this._repository, isTemporary);
			}
			return obj;
		}
		
		/// <summary>
		/// Schedule activity history bound to the caller's repository rather than this._repository.
		/// </summary>
		internal ReportingScheduleActivityHistory CreateReportingScheduleActivityHistory(Repository repository, DataObjectBase parent)
		{
			var obj = _factoryReportingBook.CreateReportingScheduleActivityHistory(parent);
			if (obj != null)
			{
				obj.Init(repository);
				_factoryInUseReportingBook = true;
			}
			return obj;
		}
		
		/// <summary>
		/// Schedule activity history list. Example: if _factoryReportingBook returns null, Init is
		/// skipped and null is returned.
		/// </summary>
		internal ReportingScheduleActivityHistories CreateReportingScheduleActivityHistories(Repository repository, DataObjectBase parent)
		{
			var obj = _factoryReportingBook.CreateReportingScheduleActivityHistories();
			if (obj != null)
			{
				obj.Init(repository, parent);
				_factoryInUseReportingBook = true;
			}
			return obj;
		}
		
		/// <summary>
		/// Cached schedule delivery type keyed by id and built by _factoryReportingBook.
		/// </summary>
		internal ReportingScheduleDeliveryType CreateReportingScheduleDeliveryType(ObjectId id)
		{
			return (this._repository.Cache.GetOrAddObject(id, () =>
			{
				var obj = _factoryReportingBook.CreateReportingScheduleDeliveryType();
				if (obj != null)
				{
					_factoryInUseReportingBook = true;
					obj.Init(this._repository, id);
				}
				return obj;
			}, true));
		}
		
		/// <summary>
		/// Collection of schedule delivery types from _factoryReportingBook, initialised with
		/// this._repository and isTemporary.
		/// </summary>
		internal ReportingScheduleDeliveryTypes CreateReportingScheduleDeliveryTypes(DataObjectBase parent, bool isTemporary)
		{
			var obj = _factoryReportingBook.CreateReportingScheduleDeliveryTypes(parent);
			if (obj != null)
			{
				_factoryInUseReportingBook = true;
				obj.Init(this._repository, isTemporary);
			}
			return obj;
		}
		
		/// <summary>
		/// Cached schedule format type. _factoryInUseReportingBook changes only when the cache runs
		/// the lambda and gets a non-null object.
		/// </summary>
		internal ReportingScheduleFormatType CreateReportingScheduleFormatType(ObjectId id)
		{
			return (this._repository.Cache.GetOrAddObject(id, () =>
			{
				var obj = _factoryReportingBook.CreateReportingScheduleFormatType();
				if (obj != null)
				{
					_factoryInUseReportingBook = true;
					obj.Init(this._repository, id);
				}
				return obj;
			}, true));
		}
		
		/// <summary>
		/// Collection of schedule format types, built directly from parent.
		/// </summary>
		internal ReportingScheduleFormatTypes CreateReportingScheduleFormatTypes(DataObjectBase parent, bool isTemporary)
		{
			var obj = _factoryReportingBook.CreateReportingScheduleFormatTypes(parent);
			if (obj != null)
			{
				_factoryInUseReportingBook = true;
				obj.Init(this._repository, isTemporary);
			}
			return obj;
		}
		
		/// <summary>
		/// Cached schedule result type keyed by id and built by _factoryReportingBook.
		/// </summary>
		internal ReportingScheduleResultType CreateReportingScheduleResultType(ObjectId id)
		{
			return (this._repository.Cache.GetOrAddObject(id, () =>
			{
				var obj = _factoryReportingBook.CreateReportingScheduleResultType();
				if (obj != null)
				{
					_factoryInUseReportingBook = true;
					obj.Init(this._repository, id);
				}
				return obj;
			}, true));
		}
		
		/// <summary>
		/// Collection of schedule result types from _factoryReportingBook. isTemporary is forwarded
		/// to Init unchanged.
		/// </summary>
		internal ReportingScheduleResultTypes CreateReportingScheduleResultTypes(DataObjectBase parent, bool isTemporary)
		{
			var obj = _factoryReportingBook.CreateReportingScheduleResultTypes(parent);
			if (obj != null)
			{
				_factoryInUseReportingBook = true;
				obj.Init(this._repository, isTemporary);
			}
			return obj;
		}
		
		/// <summary>
		/// Cached slice keyed by id. This group is built by _factoryReporting again and raises
		/// _factoryInUseReporting.
		/// </summary>
		internal ReportingSlice CreateReportingSlice(ObjectId id)
		{
			return (this._repository.Cache.GetOrAddObject(id, () =>
			{
				var obj = _factoryReporting.CreateReportingSlice();
				if (obj != null)
				{
					_factoryInUseReporting = true;
					obj.Init(this._repository, id);
				}
				return obj;
			}, true));
		}
		
		/// <summary>
		/// Slice collection from _factoryReporting, built from parent with no caching.
		/// </summary>
		internal ReportingSlices CreateReportingSlices(DataObjectBase parent, bool isTemporary)
		{
			var obj = _factoryReporting.CreateReportingSlices(parent);
			if (obj != null)
			{
				_factoryInUseReporting = true;
				obj.Init(this._repository, isTemporary);
			}
			return obj;
		}
		
		/// <summary>
		/// Slice history bound to the caller's repository. The flag is raised only after Init.
		/// </summary>
		internal ReportingSliceHistory CreateReportingSliceHistory(Repository repository, DataObjectBase parent)
		{
			var obj = _factoryReporting.CreateReportingSliceHistory(parent);
			if (obj != null)
			{
				obj.Init(repository);
				_factoryInUseReporting = true;
			}
			return obj;
		}
		
		/// <summary>
		/// Slice history list, initialised with repository and parent after a call to the
		/// sub-factory with no arguments.
		/// </summary>
		internal ReportingSliceHistories CreateReportingSliceHistories(Repository repository, DataObjectBase parent)
		{
			var obj = _factoryReporting.CreateReportingSliceHistories();
			if (obj != null)
			{
				obj.Init(repository, parent);
				_factoryInUseReporting = true;
			}
			return obj;
		}
		
		/// <summary>
		/// Cached reporting type keyed by id and produced by _factoryReporting.
		/// </summary>
		internal ReportingType CreateReportingType(ObjectId id)
		{
			return (this._repository.Cache.GetOrAddObject(id, () =>
			{
				var obj = _factoryReporting.CreateReportingType();
				if (obj != null)
				{
					_factoryInUseReporting = true;
					obj.Init(this._repository, id);
				}
				return obj;
			}, true));
		}
		
		/// <summary>
		/// Reporting type collection, initialised with this._repository and isTemporary when the
		/// sub-factory returns an object.
		/// </summary>
		internal ReportingTypes CreateReportingTypes(DataObjectBase parent, bool isTemporary)
		{
			var obj = _factoryReporting.CreateReportingTypes(parent);
			if (obj != null)
			{
				_factoryInUseReporting = true;
				obj.Init(this._repository, isTemporary);
			}
			return obj;
		}
		
		/// <summary>
		/// Cached reporting user permission. Like the reporting role, it comes from _factoryProject
		/// and raises _factoryInUseProject.
		/// </summary>
		internal ReportingUserPermission CreateReportingUserPermission(ObjectId id)
		{
			return (this._repository.Cache.GetOrAddObject(id, () =>
			{
				var obj = _factoryProject.CreateReportingUserPermission();
				if (obj != null)
				{
					_factoryInUseProject = true;
					obj.Init(this._repository, id);
				}
				return obj;
			}, true));
		}
		
		/// <summary>
		/// Reporting user permission collection from _factoryProject, built from parent on every
		/// call.
		/// </summary>
		internal ReportingUserPermissions CreateReportingUserPermissions(DataObjectBase parent, bool isTemporary)
		{
			var obj = _factoryProject.CreateReportingUserPermissions(parent);
			if (obj != null)
			{
				_factoryInUseProject = true;
				obj.Init(this._repository, isTemporary);
			}
			return obj;
		}
		
		/// <summary>
		/// Reporting user permission history from _factoryProject, bound to the supplied
		/// repository.
		/// </summary>
		internal ReportingUserPermissionHistory CreateReportingUserPermissionHistory(Repository repository, DataObjectBase parent)
		{
			var obj = _factoryProject.CreateReportingUserPermissionHistory(parent);
			if (obj != null)
			{
				obj.Init(repository);
				_factoryInUseProject = true;
			}
			return obj;
		}
		
		/// <summary>
		/// Reporting user permission history list from _factoryProject, initialised with repository
		/// and parent.
		/// </summary>
		internal ReportingUserPermissionHistories CreateReportingUserPermissionHistories(Repository repository, DataObjectBase parent)
		{
			var obj = _factoryProject.CreateReportingUserPermissionHistories();
			if (obj != null)
			{
				obj.Init(repository, parent);
				_factoryInUseProject = true;
			}
			return obj;
		}
		
		/// <summary>
		/// Cached reporting user setting keyed by id and built by _factoryProject.
		/// </summary>
		internal ReportingUserSetting CreateReportingUserSetting(ObjectId id)
		{
			return (this._repository.Cache.GetOrAddObject(id, () =>
			{
				var obj = _factoryProject.CreateReportingUserSetting();
				if (obj != null)
				{
					_factoryInUseProject = true;
					obj.Init(this._repository, id);
				}
				return obj;
			}, true));
		}
		
		/// <summary>
		/// Reporting user setting collection from _factoryProject. The flag is set before Init, so
		/// it stays set if Init throws.
		/// </summary>
		internal ReportingUserSettings CreateReportingUserSettings(DataObjectBase parent, bool isTemporary)
		{
			var obj = _factoryProject.CreateReportingUserSettings(parent);
			if (obj != null)
			{
				_factoryInUseProject = true;
				obj.Init(this._repository, isTemporary);
			}
			return obj;
		}
		
		/// <summary>
		/// Reporting user setting history. Init uses the repository argument, and the flag follows
		/// Init.
		/// </summary>
		internal ReportingUserSettingHistory CreateReportingUserSettingHistory(Repository repository, DataObjectBase parent)
		{
			var obj = _factoryProject.CreateReportingUserSettingHistory(parent);
			if (obj != null)
			{
				obj.Init(repository);
				_factoryInUseProject = true;
			}
			return obj;
		}
		
		/// <summary>
		/// Reporting user setting history list, with parent passed through Init.
		/// </summary>
		internal ReportingUserSettingHistories CreateReportingUserSettingHistories(Repository repository, DataObjectBase parent)
		{
			var obj = _factoryProject.CreateReportingUserSettingHistories();
			if (obj != null)
			{
				obj.Init(repository, parent);
				_factoryInUseProject = true;
			}
			return obj;
		}
		
		/// <summary>
		/// Repository roles come from _factorySecurity and raise _factoryInUseSecurity. The object
		/// is cached by id in this._repository.Cache.
		/// </summary>
		internal RepositoryRole CreateRepositoryRole(ObjectId id)
		{
			return (this._repository.Cache.GetOrAddObject(id, () =>
			{
				var obj = _factorySecurity.CreateRepositoryRole();
				if (obj != null)
				{
					_factoryInUseSecurity = true;
					obj.Init(this._repository, id);
				}
				return obj;
			}, true));
		}
		
		/// <summary>
		/// Repository role collection from _factorySecurity, initialised with this._repository and
		/// isTemporary.
		/// </summary>
		internal RepositoryRoles CreateRepositoryRoles(DataObjectBase parent, bool isTemporary)
		{
			var obj = _factorySecurity.CreateRepositoryRoles(parent);
			if (obj != null)
			{
				_factoryInUseSecurity = true;
				obj.Init(this._repository, isTemporary);
			}
			return obj;
		}
		
		/// <summary>
		/// Repository role history from _factorySecurity, bound to the caller's repository and
		/// flagged after Init.
		/// </summary>
		internal RepositoryRoleHistory CreateRepositoryRoleHistory(Repository repository, DataObjectBase parent)
		{
			var obj = _factorySecurity.CreateRepositoryRoleHistory(parent);
			if (obj != null)
			{
				obj.Init(repository);
				_factoryInUseSecurity = true;
			}
			return obj;
		}
		
		/// <summary>
		/// Repository role history list from _factorySecurity, initialised with repository and
		/// parent.
		/// </summary>
		internal RepositoryRoleHistories CreateRepositoryRoleHistories(Repository repository, DataObjectBase parent)
		{
			var obj = _factorySecurity.CreateRepositoryRoleHistories();
			if (obj != null)
			{
				obj.Init(repository, parent);
				_factoryInUseSecurity = true;
			}
			return obj;
		}
		
		/// <summary>
		/// Cached repository role permission keyed by id, built by _factorySecurity inside the
		/// cache lambda.
		/// </summary>
		internal RepositoryRolePermission CreateRepositoryRolePermission(ObjectId id)
		{
			return (this._repository.Cache.GetOrAddObject(id, () =>
			{
				var obj = _factorySecurity.CreateRepositoryRolePermission();
				if (obj != null)
				{
					_factoryInUseSecurity = true;
					obj.Init(this._repository, id);
				}
				return obj;
			}, true));
		}
		
		/// <summary>
		/// Repository role permission collection, built from parent on every call by
		/// _factorySecurity.
		/// </summary>
		internal RepositoryRolePermissions CreateRepositoryRolePermissions(DataObjectBase parent, bool isTemporary)
		{
			var obj = _factorySecurity.CreateRepositoryRolePermissions(parent);
			if (obj != null)
			{
				_factoryInUseSecurity = true;
				obj.Init(this._repository, isTemporary);
			}
			return obj;
		}
		
		/// <summary>
		/// Repository role permission history bound to the repository argument rather than
		/// this._repository.
		/// </summary>
		internal RepositoryRolePermissionHistory CreateRepositoryRolePermissionHistory(Repository repository, DataObjectBase parent)
		{
			var obj = _factorySecurity.CreateRepositoryRolePermissionHistory(parent);
			if (obj != null)
			{
				obj.Init(repository);
				_factoryInUseSecurity = true;
			}
			return obj;
		}
		
		/// <summary>
		/// Repository role permission history list. A null from _factorySecurity leaves
		/// _factoryInUseSecurity unchanged and is returned.
		/// </summary>
		internal RepositoryRolePermissionHistories CreateRepositoryRolePermissionHistories(Repository repository, DataObjectBase parent)
		{
			var obj = _factorySecurity.CreateRepositoryRolePermissionHistories();
			if (obj != null)
			{
				obj.Init(repository, parent);
				_factoryInUseSecurity = true;
			}
			return obj;
		}
		
		/// <summary>
		/// Cached setting keyed by id, built by _factoryProject and initialised with
		/// this._repository and id.
		/// </summary>
		internal Setting CreateSetting(ObjectId id)
		{
			return (this._repository.Cache.GetOrAddObject(id, () =>
			{
				var obj = _factoryProject.CreateSetting();
				if (obj != null)
				{
					_factoryInUseProject = true;
					obj.Init(this._repository, id);
				}
				return obj;
			}, true));
		}
		
		/// <summary>
		/// Setting collection from _factoryProject, created from parent with no cache lookup.
		/// </summary>
		internal Settings CreateSettings(DataObjectBase parent, bool isTemporary)
		{
			var obj = _factoryProject.CreateSettings(parent);
			if (obj != null)
			{
				_factoryInUseProject = true;
				obj.Init(this._repository, isTemporary);
			}
			return obj;
		}
		
		/// <summary>
		/// Setting history from _factoryProject, bound to the caller's repository, with the flag
		/// raised after Init.
		/// </summary>
		internal SettingHistory CreateSettingHistory(Repository repository, DataObjectBase parent)
		{
			var obj = _factoryProject.CreateSettingHistory(parent);
			if (obj != null)
			{
				obj.Init(repository);
				_factoryInUseProject = true;
			}
			return obj;
		}
		
		/// <summary>
		/// Setting history list from _factoryProject, initialised with repository and parent.
		/// </summary>
		internal SettingHistories CreateSettingHistories(Repository repository, DataObjectBase parent)
		{
			var obj = _factoryProject.CreateSettingHistories();
			if (obj != null)
			{
				obj.Init(repository, parent);
				_factoryInUseProject = true;
			}
			return obj;
		}
		
		/// <summary>
		/// Cached authentication-level setting keyed by id and produced by _factoryProject.
		/// </summary>
		internal SettingAuthenticationLevel CreateSettingAuthenticationLevel(ObjectId id)
		{
			return (this._repository.Cache.GetOrAddObject(id, () =>
			{
				var obj = _factoryProject.CreateSettingAuthenticationLevel();
				if (obj != null)
				{
					_factoryInUseProject = true;
					obj.Init(this._repository, id);
				}
				return obj;
			}, true));
		}
		
		/// <summary>
		/// Collection of authentication-level settings from _factoryProject, initialised with
		/// this._repository and isTemporary.
		/// </summary>
		internal SettingAuthenticationLevels CreateSettingAuthenticationLevels(DataObjectBase parent, bool isTemporary)
		{
			var obj = _factoryProject.CreateSettingAuthenticationLevels(parent);
			if (obj != null)
			{
				_factoryInUseProject = true;
				obj.Init(this._repository, isTemporary);
			}
			return obj;
		}
		
		/// <summary>
		/// Cached setting data type keyed by id. _factoryInUseProject is raised only when the
		/// lambda builds a non-null object.
		/// </summary>
		internal SettingDataType CreateSettingDataType(ObjectId id)
		{
			return (this._repository.Cache.GetOrAddObject(id, () =>
			{
				var obj = _factoryProject.CreateSettingDataType();
				if (obj != null)
				{
					_factoryInUseProject = true;
					obj.Init(this._repository, id);
				}
				return obj;
			}, true));
		}
		
		/// <summary>
		/// Setting data type collection. Example: if _factoryProject.CreateSettingDataTypes(parent)
		/// returns null, this method returns null and _factoryInUseProject keeps its previous
		/// value.
		/// </summary>
		internal SettingDataTypes CreateSettingDataTypes(DataObjectBase parent, bool isTemporary)
		{
			var obj = _factoryProject.CreateSettingDataTypes(parent);
			if (obj != null)
			{
				_factoryInUseProject = true;
				obj.Init(this._repository, isTemporary);
			}
			return obj;
		}
	}
}
