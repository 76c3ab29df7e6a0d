namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// <para>Loader for the cloner factory.</para>
	/// </summary>
	public sealed partial class ClassFactoryManager
	{
	    /// <summary>
        /// <para>Create DataLinkConnectionHistories.</para>
        /// </summary>
        /// <param name="repository">The repository.</param>
        /// <param name="parent">The parent data object.</param>
        /// <returns>instance of DataLinkConnectionHistories.</returns>
        internal Objects.DataLinkConnectionHistories CreateDataLinkConnectionHistories(Repository repository, DataObjectBase parent)
        {
            // The factory takes no parent for a history collection. The parent reaches the new
            // object only through Init below, so both arguments must be passed on there.
            DataLinkConnectionHistories r_newObject = _factoryDataLink.CreateDataLinkConnectionHistories();
            // A null from the factory is passed back to the caller unchanged. Init is skipped and
            // the data link flag stays as it was, so callers must handle a null result.
            if (r_newObject != null)
            {
                r_newObject.Init(repository, parent);
                // The flag is set only after Init returns. If Init throws, the object is not
                // returned and the data link factory is not marked as in use by this call.
                _factoryInUseDataLink = true;
            }
            return r_newObject;
        }

        /// <summary>
		/// <para>Create DataLinkDefinition.</para>
		/// </summary>
		/// <param name="id">The object id.</param>
		/// <returns>instance of DataLinkDefinition.</returns>
		internal Objects.DataLinkDefinition CreateDataLinkDefinition(ZalneZa.Common.ObjectId id)
		{
			// Single definitions are keyed by id in the repository cache. The delegate below is
			// the only place a new one is built, so the flag set inside it records factory use,
			// not cache lookups.
			return _repository.Cache.GetOrAddObject<DataLinkDefinition>(id, delegate
			{
				// A null from the factory is handed back to the cache call unchanged, and Init is
				// not run on it.
				DataLinkDefinition r_newObject = _factoryDataLink.CreateDataLinkDefinition();
				if (r_newObject != null)
				{
					// Here the flag is set before Init, unlike the history methods. If Init
					// throws, the data link factory is still marked as in use.
					_factoryInUseDataLink = true;
					// The id given to Init is the same id the cache entry is keyed by. The cached
					// object's own id therefore matches its cache key.
					r_newObject.Init(_repository, id);
				}
				return r_newObject;
			}, true);
		}

		/// <summary>
		/// <para>Create DataLinkDefinitions.</para>
		/// </summary>
		/// <param name="parent">The parent data object.</param>
        /// <param name="isTemporary">The flag for temporary object.</param>
		/// <returns>instance of DataLinkDefinitions.</returns>
		internal Objects.DataLinkDefinitions CreateDataLinkDefinitions(DataObjectBase parent, bool isTemporary)
		{
			// Collections get their parent from the factory call. Init then receives only the
			// repository and the temporary flag.
			DataLinkDefinitions r_newObject = _factoryDataLink.CreateDataLinkDefinitions(parent);
			if (r_newObject != null)
			{
				// The flag is set before Init, so a collection whose Init throws still leaves the
				// data link factory marked as in use.
				_factoryInUseDataLink = true;
				// The repository comes from this manager's field, not from a parameter. All
				// collections built here belong to the manager's own repository.
				r_newObject.Init(_repository, isTemporary);
			}
			return r_newObject;
		}

		/// <summary>
		/// <para>Create DataLinkDefinitionHistory.</para>
		/// </summary>
		/// <param name="repository">The repository.</param>
		/// <param name="parent">The parent data object.</param>
		/// <returns>instance of DataLinkDefinitionHistory.</returns>
		internal Objects.DataLinkDefinitionHistory CreateDataLinkDefinitionHistory(Repository repository, DataObjectBase parent)
		{
			// A single history entry gets its parent from the factory. Init below receives only
			// the repository argument, which can differ from the manager's own repository.
			DataLinkDefinitionHistory r_newObject = _factoryDataLink.CreateDataLinkDefinitionHistory(parent);
			if (r_newObject != null)
			{
				// Init runs before the flag is set. An exception here leaves the data link flag as
				// it was.
				r_newObject.Init(repository);
				_factoryInUseDataLink = true;
			}
			return r_newObject;
		}

		/// <summary>
		/// <para>Create DataLinkDefinitionHistories.</para>
		/// </summary>
		/// <param name="repository">The repository.</param>
		/// <param name="parent">The parent data object.</param>
		/// <returns>instance of DataLinkDefinitionHistories.</returns>
		internal Objects.DataLinkDefinitionHistories CreateDataLinkDefinitionHistories(Repository repository, DataObjectBase parent)
		{
			// As with the other history collections, the parent goes to Init rather than to the
			// factory.
			DataLinkDefinitionHistories r_newObject = _factoryDataLink.CreateDataLinkDefinitionHistories();
			if (r_newObject != null)
			{
				// This uses the caller's repository, not the manager's field.
				r_newObject.Init(repository, parent);
				_factoryInUseDataLink = true;
			}
			return r_newObject;
		}

		/// <summary>
		/// <para>Create DataLinkModel.</para>
		/// </summary>
		/// <param name="id">The object id.</param>
		/// <returns>instance of DataLinkModel.</returns>
		internal Objects.DataLinkModel CreateDataLinkModel(ZalneZa.Common.ObjectId id)
		{
			// Models are cached by id like definitions. Only a cache entry built by this delegate
			// sets the data link flag.
			return _repository.Cache.GetOrAddObject<DataLinkModel>(id, delegate
			{
				DataLinkModel r_newObject = _factoryDataLink.CreateDataLinkModel();
				if (r_newObject != null)
				{
					// The flag is set before Init, so it stays set even if Init fails.
					_factoryInUseDataLink = true;
					// The id passed here matches the cache key used above.
					r_newObject.Init(_repository, id);
				}
				return r_newObject;
			}, true);
		}

		/// <summary>
		/// <para>Create DataLinkModels.</para>
		/// </summary>
		/// <param name="parent">The parent data object.</param>
		/// <param name="isTemporary">The flag for temporary object.</param>
		/// <returns>instance of DataLinkModels.</returns>
		internal Objects.DataLinkModels CreateDataLinkModels(DataObjectBase parent, bool isTemporary)
		{
			// The parent goes to the factory; Init gets the manager's repository and the temporary
			// flag.
			DataLinkModels r_newObject = _factoryDataLink.CreateDataLinkModels(parent);
			if (r_newObject != null)
			{
				// The flag is set before Init, as for the other collection methods.
				_factoryInUseDataLink = true;
				r_newObject.Init(_repository, isTemporary);
			}
			return r_newObject;
		}

		/// <summary>
		/// <para>Create DataLinkModelHistory.</para>
		/// </summary>
		/// <param name="repository">The repository.</param>
		/// <param name="parent">The parent data object.</param>
		/// <returns>instance of DataLinkModelHistory.</returns>
		internal Objects.DataLinkModelHistory CreateDataLinkModelHistory(Repository repository, DataObjectBase parent)
		{
			// The parent is handed to the factory, and Init receives only the caller's repository.
			DataLinkModelHistory r_newObject = _factoryDataLink.CreateDataLinkModelHistory(parent);
			if (r_newObject != null)
			{
				// Init comes before the flag, so a failing Init leaves the data link flag
				// unchanged.
				r_newObject.Init(repository);
				_factoryInUseDataLink = true;
			}
			return r_newObject;
		}

		/// <summary>
		/// <para>Create DataLinkModelHistories.</para>
		/// </summary>
		/// <param name="repository">The repository.</param>
		/// <param name="parent">The parent data object.</param>
		/// <returns>instance of DataLinkModelHistories.</returns>
		internal Objects.DataLinkModelHistories CreateDataLinkModelHistories(Repository repository, DataObjectBase parent)
		{
			// The factory call takes no arguments here. The parent and repository both reach the
			// history collection through Init.
			DataLinkModelHistories r_newObject = _factoryDataLink.CreateDataLinkModelHistories();
			if (r_newObject != null)
			{
				// Both values come from the caller. The manager's own repository field is not used
				// for history collections.
				r_newObject.Init(repository, parent);
				_factoryInUseDataLink = true;
			}
			return r_newObject;
		}

        #region DataLinkModelPreferredRole

		/// <summary>
		/// <para>Create DataLinkModelPreferredRole.</para>
		/// </summary>
		/// <param name="id">The object id.</param>
		/// <returns>instance of DataLinkModelPreferredRole.</returns>
		internal Objects.DataLinkModelPreferredRole CreateDataLinkModelPreferredRole(ZalneZa.Common.ObjectId id)
		{
			// Preferred roles of data link models are built by the project factory, not the data
			// link factory. Only the project flag changes here.
			return _repository.Cache.GetOrAddObject<DataLinkModelPreferredRole>(id, delegate
			{
				// A null result is returned to the cache call as is, with no Init and no flag
				// change.
				DataLinkModelPreferredRole r_newObject = _factoryProject.CreateDataLinkModelPreferredRole();
				if (r_newObject != null)
				{
					// The flag is set before Init, so the project factory counts as used even if
					// Init throws.
					_factoryInUseProject = true;
					r_newObject.Init(_repository, id);
				}
				return r_newObject;
			}, true);
		}

		/// <summary>
		/// <para>Create DataLinkModelPreferredRoles.</para>
		/// </summary>
		/// <param name="parent">The parent data object.</param>
		/// <param name="isTemporary">The flag for temporary object.</param>
		/// <returns>instance of DataLinkModelPreferredRoles.</returns>
		internal Objects.DataLinkModelPreferredRoles CreateDataLinkModelPreferredRoles(DataObjectBase parent, bool isTemporary)
		{
			// The parent is given to the project factory. Init below gets only the manager's
			// repository and the temporary flag.
			DataLinkModelPreferredRoles r_newObject = _factoryProject.CreateDataLinkModelPreferredRoles(parent);
			if (r_newObject != null)
			{
				// The project flag is set before Init runs.
				_factoryInUseProject = true;
				r_newObject.Init(_repository, isTemporary);
			}
			return r_newObject;
		}

		/// <summary>
		/// <para>Create DataLinkModelPreferredRoleHistory.</para>
		/// </summary>
		/// <param name="repository">The repository.</param>
		/// <param name="parent">The parent data object.</param>
		/// <returns>instance of DataLinkModelPreferredRoleHistory.</returns>
		internal Objects.DataLinkModelPreferredRoleHistory CreateDataLinkModelPreferredRoleHistory(Repository repository, DataObjectBase parent)
		{
			// The history entry takes its parent from the factory and its repository from the
			// caller.
			DataLinkModelPreferredRoleHistory r_newObject = _factoryProject.CreateDataLinkModelPreferredRoleHistory(parent);
			if (r_newObject != null)
			{
				// Init runs first. The project flag is set only if it returns normally.
				r_newObject.Init(repository);
				_factoryInUseProject = true;
			}
			return r_newObject;
		}

		/// <summary>
		/// <para>Create DataLinkModelPreferredRoleHistories.</para>
		/// </summary>
		/// <param name="repository">The repository.</param>
		/// <param name="parent">The parent data object.</param>
		/// <returns>instance of DataLinkModelPreferredRoleHistories.</returns>
		internal Objects.DataLinkModelPreferredRoleHistories CreateDataLinkModelPreferredRoleHistories(Repository repository, DataObjectBase parent)
		{
			// The parent reaches the history collection only through Init.
			DataLinkModelPreferredRoleHistories r_newObject = _factoryProject.CreateDataLinkModelPreferredRoleHistories();
			if (r_newObject != null)
			{
				// The caller's repository is used, not the manager's field.
				r_newObject.Init(repository, parent);
				_factoryInUseProject = true;
			}
			return r_newObject;
		}
        #endregion DataLinkModelPreferredRole


        #region DataLinkModelRegisterredRolePermission

		/// <summary>
		/// <para>Create DataLinkModelRegisterredRolePermission.</para>
		/// </summary>
		/// <param name="id">The object id.</param>
		/// <returns>instance of DataLinkModelRegisterredRolePermission.</returns>
		internal Objects.DataLinkModelRegisterredRolePermission CreateDataLinkModelRegisterredRolePermission(ZalneZa.Common.ObjectId id)
		{
			// Registered role permissions come from the security factory. This group is the only
			// one in this part that sets the security flag.
			return _repository.Cache.GetOrAddObject<DataLinkModelRegisterredRolePermission>(id, delegate
			{
				// A null from the security factory is passed back without Init and without setting
				// the flag.
				DataLinkModelRegisterredRolePermission r_newObject = _factorySecurity.CreateDataLinkModelRegisterredRolePermission();
				if (r_newObject != null)
				{
					// The security flag is set before Init, so it stays set if Init throws.
					_factoryInUseSecurity = true;
					r_newObject.Init(_repository, id);
				}
				return r_newObject;
			}, true);
		}

		/// <summary>
		/// <para>Create DataLinkModelRegisterredRolePermissions.</para>
		/// </summary>
		/// <param name="parent">The parent data object.</param>
		/// <param name="isTemporary">The flag for temporary object.</param>
		/// <returns>instance of DataLinkModelRegisterredRolePermissions.</returns>
		internal Objects.DataLinkModelRegisterredRolePermissions CreateDataLinkModelRegisterredRolePermissions(DataObjectBase parent, bool isTemporary)
		{
			// The parent goes to the security factory; Init takes the manager's repository and the
			// temporary flag.
			DataLinkModelRegisterredRolePermissions r_newObject = _factorySecurity.CreateDataLinkModelRegisterredRolePermissions(parent);
			if (r_newObject != null)
			{
				// The flag is set ahead of Init, matching the other collection methods.
				_factoryInUseSecurity = true;
				r_newObject.Init(_repository, isTemporary);
			}
			return r_newObject;
		}

		/// <summary>
		/// <para>Create DataLinkModelRegisterredRolePermissionHistory.</para>
		/// </summary>
		/// <param name="repository">The repository.</param>
		/// <param name="parent">The parent data object.</param>
		/// <returns>instance of DataLinkModelRegisterredRolePermissionHistory.</returns>
		internal Objects.DataLinkModelRegisterredRolePermissionHistory CreateDataLinkModelRegisterredRolePermissionHistory(Repository repository, DataObjectBase parent)
		{
			// The parent is passed to the factory, and the caller's repository to Init.
			DataLinkModelRegisterredRolePermissionHistory r_newObject = _factorySecurity.CreateDataLinkModelRegisterredRolePermissionHistory(parent);
			if (r_newObject != null)
			{
				// Init precedes the flag, so the security flag changes only after a successful
				// Init.
				r_newObject.Init(repository);
				_factoryInUseSecurity = true;
			}
			return r_newObject;
		}

		/// <summary>
		/// <para>Create DataLinkModelRegisterredRolePermissionHistories.</para>
		/// </summary>
		/// <param name="repository">The repository.</param>
		/// <param name="parent">The parent data object.</param>
		/// <returns>instance of DataLinkModelRegisterredRolePermissionHistories.</returns>
		internal Objects.DataLinkModelRegisterredRolePermissionHistories CreateDataLinkModelRegisterredRolePermissionHistories(Repository repository, DataObjectBase parent)
		{
			// The parent is not passed to the factory. It is supplied through Init below.
			DataLinkModelRegisterredRolePermissionHistories r_newObject = _factorySecurity.CreateDataLinkModelRegisterredRolePermissionHistories();
			if (r_newObject != null)
			{
				// The repository here is the caller's, not the manager's field.
				r_newObject.Init(repository, parent);
				_factoryInUseSecurity = true;
			}
			return r_newObject;
		}
        #endregion DataLinkModelRegisterredRolePermission


        #region DataLinkModelRole

		/// <summary>
		/// <para>Create DataLinkModelRole.</para>
		/// </summary>
		/// <param name="id">The object id.</param>
		/// <returns>instance of DataLinkModelRole.</returns>
		internal Objects.DataLinkModelRole CreateDataLinkModelRole(ZalneZa.Common.ObjectId id)
		{
			// Data link model roles are built by the project factory and cached by id. A new entry
			// sets only the project flag.
			return _repository.Cache.GetOrAddObject<DataLinkModelRole>(id, delegate
			{
				DataLinkModelRole r_newObject = _factoryProject.CreateDataLinkModelRole();
				if (r_newObject != null)
				{
					// The flag is set before Init, so it stays set even if Init throws.
					_factoryInUseProject = true;
					r_newObject.Init(_repository, id);
				}
				return r_newObject;
			}, true);
		}

		/// <summary>
		/// <para>Create DataLinkModelRoles.</para>
		/// </summary>
		/// <param name="parent">The parent data object.</param>
		/// <param name="isTemporary">The flag for temporary object.</param>
		/// <returns>instance of DataLinkModelRoles.</returns>
		internal Objects.DataLinkModelRoles CreateDataLinkModelRoles(DataObjectBase parent, bool isTemporary)
		{
			// The parent goes to the factory; Init takes the manager's repository and the
			// temporary flag.
			DataLinkModelRoles r_newObject = _factoryProject.CreateDataLinkModelRoles(parent);
			if (r_newObject != null)
			{
				_factoryInUseProject = true;
				r_newObject.Init(_repository, isTemporary);
			}
			return r_newObject;
		}

		/// <summary>
		/// <para>Create DataLinkModelRoleHistory.</para>
		/// </summary>
		/// <param name="repository">The repository.</param>
		/// <param name="parent">The parent data object.</param>
		/// <returns>instance of DataLinkModelRoleHistory.</returns>
		internal Objects.DataLinkModelRoleHistory CreateDataLinkModelRoleHistory(Repository repository, DataObjectBase parent)
		{
			// The parent goes to the factory; the caller's repository goes to Init.
			DataLinkModelRoleHistory r_newObject = _factoryProject.CreateDataLinkModelRoleHistory(parent);
			if (r_newObject != null)
			{
				// The project flag is set only after this Init returns.
				r_newObject.Init(repository);
				_factoryInUseProject = true;
			}
			return r_newObject;
		}

		/// <summary>
		/// <para>Create DataLinkModelRoleHistories.</para>
		/// </summary>
		/// <param name="repository">The repository.</param>
		/// <param name="parent">The parent data object.</param>
		/// <returns>instance of DataLinkModelRoleHistories.</returns>
		internal Objects.DataLinkModelRoleHistories CreateDataLinkModelRoleHistories(Repository repository, DataObjectBase parent)
		{
			// The parent and repository reach the history collection through Init, not through the
			// factory.
			DataLinkModelRoleHistories r_newObject = _factoryProject.CreateDataLinkModelRoleHistories();
			if (r_newObject != null)
			{
				r_newObject.Init(repository, parent);
				_factoryInUseProject = true;
			}
			return r_newObject;
		}
        #endregion DataLinkModelRole


        #region DataLinkModelRoleAuthorizationObject

		/// <summary>
		/// <para>Create DataLinkModelRoleAuthorizationObject.</para>
		/// </summary>
		/// <param name="id">The object id.</param>
		/// <returns>instance of DataLinkModelRoleAuthorizationObject.</returns>
		internal Objects.DataLinkModelRoleAuthorizationObject CreateDataLinkModelRoleAuthorizationObject(ZalneZa.Common.ObjectId id)
		{
			// Role authorization objects are built by the project factory and cached under the
			// given id.
			return _repository.Cache.GetOrAddObject<DataLinkModelRoleAuthorizationObject>(id, delegate
			{
				DataLinkModelRoleAuthorizationObject r_newObject = _factoryProject.CreateDataLinkModelRoleAuthorizationObject();
				if (r_newObject != null)
				{
					// Setting the flag before Init means a failed Init still marks the project
					// factory as used.
					_factoryInUseProject = true;
					r_newObject.Init(_repository, id);
				}
				return r_newObject;
			}, true);
		}

		/// <summary>
		/// <para>Create DataLinkModelRoleAuthorizationObjects.</para>
		/// </summary>
		/// <param name="parent">The parent data object.</param>
		/// <param name="isTemporary">The flag for temporary object.</param>
		/// <returns>instance of DataLinkModelRoleAuthorizationObjects.</returns>
		internal Objects.DataLinkModelRoleAuthorizationObjects CreateDataLinkModelRoleAuthorizationObjects(DataObjectBase parent, bool isTemporary)
		{
			// The parent is passed to the factory, and Init receives the manager's own repository.
			DataLinkModelRoleAuthorizationObjects r_newObject = _factoryProject.CreateDataLinkModelRoleAuthorizationObjects(parent);
			if (r_newObject != null)
			{
				_factoryInUseProject = true;
				r_newObject.Init(_repository, isTemporary);
			}
			return r_newObject;
		}

		/// <summary>
		/// <para>Create DataLinkModelRoleAuthorizationObjectHistory.</para>
		/// </summary>
		/// <param name="repository">The repository.</param>
		/// <param name="parent">The parent data object.</param>
		/// <returns>instance of DataLinkModelRoleAuthorizationObjectHistory.</returns>
		internal Objects.DataLinkModelRoleAuthorizationObjectHistory CreateDataLinkModelRoleAuthorizationObjectHistory(Repository repository, DataObjectBase parent)
		{
			// The parent goes to the factory; the caller's repository goes to Init.
			DataLinkModelRoleAuthorizationObjectHistory r_newObject = _factoryProject.CreateDataLinkModelRoleAuthorizationObjectHistory(parent);
			if (r_newObject != null)
			{
				// The flag follows Init, so an exception here leaves it unchanged.
				r_newObject.Init(repository);
				_factoryInUseProject = true;
			}
			return r_newObject;
		}

		/// <summary>
		/// <para>Create DataLinkModelRoleAuthorizationObjectHistories.</para>
		/// </summary>
		/// <param name="repository">The repository.</param>
		/// <param name="parent">The parent data object.</param>
		/// <returns>instance of DataLinkModelRoleAuthorizationObjectHistories.</returns>
		internal Objects.DataLinkModelRoleAuthorizationObjectHistories CreateDataLinkModelRoleAuthorizationObjectHistories(Repository repository, DataObjectBase parent)
		{
			// The parent goes through Init, unlike the single history entry above.
			DataLinkModelRoleAuthorizationObjectHistories r_newObject = _factoryProject.CreateDataLinkModelRoleAuthorizationObjectHistories();
			if (r_newObject != null)
			{
				r_newObject.Init(repository, parent);
				_factoryInUseProject = true;
			}
			return r_newObject;
		}
        #endregion DataLinkModelRoleAuthorizationObject


        #region DataLinkModelRolePermission

		/// <summary>
		/// <para>Create DataLinkModelRolePermission.</para>
		/// </summary>
		/// <param name="id">The object id.</param>
		/// <returns>instance of DataLinkModelRolePermission.</returns>
		internal Objects.DataLinkModelRolePermission CreateDataLinkModelRolePermission(ZalneZa.Common.ObjectId id)
		{
			// Role permissions for data link models come from the project factory, not the
			// security factory used for registered role permissions.
			return _repository.Cache.GetOrAddObject<DataLinkModelRolePermission>(id, delegate
			{
				DataLinkModelRolePermission r_newObject = _factoryProject.CreateDataLinkModelRolePermission();
				if (r_newObject != null)
				{
					// The flag is set before Init runs.
					_factoryInUseProject = true;
					r_newObject.Init(_repository, id);
				}
				return r_newObject;
			}, true);
		}

		/// <summary>
		/// <para>Create DataLinkModelRolePermissions.</para>
		/// </summary>
		/// <param name="parent">The parent data object.</param>
		/// <param name="isTemporary">The flag for temporary object.</param>
		/// <returns>instance of DataLinkModelRolePermissions.</returns>
		internal Objects.DataLinkModelRolePermissions CreateDataLinkModelRolePermissions(DataObjectBase parent, bool isTemporary)
		{
			// The parent goes to the factory, and Init receives the temporary flag.
			DataLinkModelRolePermissions r_newObject = _factoryProject.CreateDataLinkModelRolePermissions(parent);
			if (r_newObject != null)
			{
				_factoryInUseProject = true;
				r_newObject.Init(_repository, isTemporary);
			}
			return r_newObject;
		}

		/// <summary>
		/// <para>Create DataLinkModelRolePermissionHistory.</para>
		/// </summary>
		/// <param name="repository">The repository.</param>
		/// <param name="parent">The parent data object.</param>
		/// <returns>instance of DataLinkModelRolePermissionHistory.</returns>
		internal Objects.DataLinkModelRolePermissionHistory CreateDataLinkModelRolePermissionHistory(Repository repository, DataObjectBase parent)
		{
			// The parent goes to the factory; the caller's repository goes to Init.
			DataLinkModelRolePermissionHistory r_newObject = _factoryProject.CreateDataLinkModelRolePermissionHistory(parent);
			if (r_newObject != null)
			{
				r_newObject.Init(repository);
				_factoryInUseProject = true;
			}
			return r_newObject;
		}

		/// <summary>
		/// <para>Create DataLinkModelRolePermissionHistories.</para>
		/// </summary>
		/// <param name="repository">The repository.</param>
		/// <param name="parent">The parent data object.</param>
		/// <returns>instance of DataLinkModelRolePermissionHistories.</returns>
		internal Objects.DataLinkModelRolePermissionHistories CreateDataLinkModelRolePermissionHistories(Repository repository, DataObjectBase parent)
		{
			// The factory call takes no arguments; everything the collection needs reaches it
			// through Init.
			DataLinkModelRolePermissionHistories r_newObject = _factoryProject.CreateDataLinkModelRolePermissionHistories();
			if (r_newObject != null)
			{
				r_newObject.Init(repository, parent);
				_factoryInUseProject = true;
			}
			return r_newObject;
		}
        #endregion DataLinkModelRolePermission


        #region DataLinkModelRoleSetting

		/// <summary>
		/// <para>Create DataLinkModelRoleSetting.</para>
		/// </summary>
		/// <param name="id">The object id.</param>
		/// <returns>instance of DataLinkModelRoleSetting.</returns>
		internal Objects.DataLinkModelRoleSetting CreateDataLinkModelRoleSetting(ZalneZa.Common.ObjectId id)
		{
			// Role settings are cached by id and built by the project factory.
			return _repository.Cache.GetOrAddObject<DataLinkModelRoleSetting>(id, delegate
			{
				DataLinkModelRoleSetting r_newObject = _factoryProject.CreateDataLinkModelRoleSetting();
				if (r_newObject != null)
				{
					// The flag is set before Init, so it stays set even if Init fails.
					_factoryInUseProject = true;
					r_newObject.Init(_repository, id);
				}
				return r_newObject;
			}, true);
		}

		/// <summary>
		/// <para>Create DataLinkModelRoleSettings.</para>
		/// </summary>
		/// <param name="parent">The parent data object.</param>
		/// <param name="isTemporary">The flag for temporary object.</param>
		/// <returns>instance of DataLinkModelRoleSettings.</returns>
		internal Objects.DataLinkModelRoleSettings CreateDataLinkModelRoleSettings(DataObjectBase parent, bool isTemporary)
		{
			// The parent goes to the factory; Init takes the manager's repository and the
			// temporary flag.
			DataLinkModelRoleSettings r_newObject = _factoryProject.CreateDataLinkModelRoleSettings(parent);
			if (r_newObject != null)
			{
				_factoryInUseProject = true;
				r_newObject.Init(_repository, isTemporary);
			}
			return r_newObject;
		}

		/// <summary>
		/// <para>Create DataLinkModelRoleSettingHistory.</para>
		/// </summary>
		/// <param name="repository">The repository.</param>
		/// <param name="parent">The parent data object.</param>
		/// <returns>instance of DataLinkModelRoleSettingHistory.</returns>
		internal Objects.DataLinkModelRoleSettingHistory CreateDataLinkModelRoleSettingHistory(Repository repository, DataObjectBase parent)
		{
			// The parent goes to the factory, and the caller's repository is used by Init.
			DataLinkModelRoleSettingHistory r_newObject = _factoryProject.CreateDataLinkModelRoleSettingHistory(parent);
			if (r_newObject != null)
			{
				r_newObject.Init(repository);
				_factoryInUseProject = true;
			}
			return r_newObject;
		}

		/// <summary>
		/// <para>Create DataLinkModelRoleSettingHistories.</para>
		/// </summary>
		/// <param name="repository">The repository.</param>
		/// <param name="parent">The parent data object.</param>
		/// <returns>instance of DataLinkModelRoleSettingHistories.</returns>
		internal Objects.DataLinkModelRoleSettingHistories CreateDataLinkModelRoleSettingHistories(Repository repository, DataObjectBase parent)
		{
			// The parent is supplied through Init, not the factory.
			DataLinkModelRoleSettingHistories r_newObject = _factoryProject.CreateDataLinkModelRoleSettingHistories();
			if (r_newObject != null)
			{
				r_newObject.Init(repository, parent);
				_factoryInUseProject = true;
			}
			return r_newObject;
		}
        #endregion DataLinkModelRoleSetting


        #region DataLinkModelUserPermission

		/// <summary>
		/// <para>Create DataLinkModelUserPermission.</para>
		/// </summary>
		/// <param name="id">The object id.</param>
		/// <returns>instance of DataLinkModelUserPermission.</returns>
		internal Objects.DataLinkModelUserPermission CreateDataLinkModelUserPermission(ZalneZa.Common.ObjectId id)
		{
			// User permissions are built by the project factory and cached by id like the role
			// objects.
			return _repository.Cache.GetOrAddObject<DataLinkModelUserPermission>(id, delegate
			{
				DataLinkModelUserPermission r_newObject = _factoryProject.CreateDataLinkModelUserPermission();
				if (r_newObject != null)
				{
					// The flag is set before Init.
					_factoryInUseProject = true;
					r_newObject.Init(_repository, id);
				}
				return r_newObject;
			}, true);
		}

		/// <summary>
		/// <para>Create DataLinkModelUserPermissions.</para>
		/// </summary>
		/// <param name="parent">The parent data object.</param>
		/// <param name="isTemporary">The flag for temporary object.</param>
		/// <returns>instance of DataLinkModelUserPermissions.</returns>
		internal Objects.DataLinkModelUserPermissions CreateDataLinkModelUserPermissions(DataObjectBase parent, bool isTemporary)
		{
			// The parent goes to the factory, and Init receives the manager's repository.
			DataLinkModelUserPermissions r_newObject = _factoryProject.CreateDataLinkModelUserPermissions(parent);
			if (r_newObject != null)
			{
				_factoryInUseProject = true;
				r_newObject.Init(_repository, isTemporary);
			}
			return r_newObject;
		}

		/// <summary>
		/// <para>Create DataLinkModelUserPermissionHistory.</para>
		/// </summary>
		/// <param name="repository">The repository.</param>
		/// <param name="parent">The parent data object.</param>
		/// <returns>instance of DataLinkModelUserPermissionHistory.</returns>
		internal Objects.DataLinkModelUserPermissionHistory CreateDataLinkModelUserPermissionHistory(Repository repository, DataObjectBase parent)
		{
			// The parent goes to the factory; Init uses the caller's repository.
			DataLinkModelUserPermissionHistory r_newObject = _factoryProject.CreateDataLinkModelUserPermissionHistory(parent);
			if (r_newObject != null)
			{
				r_newObject.Init(repository);
				_factoryInUseProject = true;
			}
			return r_newObject;
		}

		/// <summary>
		/// <para>Create DataLinkModelUserPermissionHistories.</para>
		/// </summary>
		/// <param name="repository">The repository.</param>
		/// <param name="parent">The parent data object.</param>
		/// <returns>instance of DataLinkModelUserPermissionHistories.</returns>
		internal Objects.DataLinkModelUserPermissionHistories CreateDataLinkModelUserPermissionHistories(Repository repository, DataObjectBase parent)
		{
			// The parent reaches the history collection through Init.
			DataLinkModelUserPermissionHistories r_newObject = _factoryProject.CreateDataLinkModelUserPermissionHistories();
			if (r_newObject != null)
			{
				r_newObject.Init(repository, parent);
				_factoryInUseProject = true;
			}
			return r_newObject;
		}
        #endregion DataLinkModelUserPermission


        #region DataLinkModelUserSetting

		/// <summary>
		/// <para>Create DataLinkModelUserSetting.</para>
		/// </summary>
		/// <param name="id">The object id.</param>
		/// <returns>instance of DataLinkModelUserSetting.</returns>
		internal Objects.DataLinkModelUserSetting CreateDataLinkModelUserSetting(ZalneZa.Common.ObjectId id)
		{
			// User settings are built by the project factory and cached under the given id.
			return _repository.Cache.GetOrAddObject<DataLinkModelUserSetting>(id, delegate
			{
				DataLinkModelUserSetting r_newObject = _factoryProject.CreateDataLinkModelUserSetting();
				if (r_newObject != null)
				{
					// The flag is set before Init, so a failing Init still marks the project
					// factory as used.
					_factoryInUseProject = true;
					r_newObject.Init(_repository, id);
				}
				return r_newObject;
			}, true);
		}

		/// <summary>
		/// <para>Create DataLinkModelUserSettings.</para>
		/// </summary>
		/// <param name="parent">The parent data object.</param>
		/// <param name="isTemporary">The flag for temporary object.</param>
		/// <returns>instance of DataLinkModelUserSettings.</returns>
		internal Objects.DataLinkModelUserSettings CreateDataLinkModelUserSettings(DataObjectBase parent, bool isTemporary)
		{
			// The parent goes to the factory; Init takes the temporary flag.
			DataLinkModelUserSettings r_newObject = _factoryProject.CreateDataLinkModelUserSettings(parent);
			if (r_newObject != null)
			{
				_factoryInUseProject = true;
				r_newObject.Init(_repository, isTemporary);
			}
			return r_newObject;
		}

		/// <summary>
		/// <para>Create DataLinkModelUserSettingHistory.</para>
		/// </summary>
		/// <param name="repository">The repository.</param>
		/// <param name="parent">The parent data object.</param>
		/// <returns>instance of DataLinkModelUserSettingHistory.</returns>
		internal Objects.DataLinkModelUserSettingHistory CreateDataLinkModelUserSettingHistory(Repository repository, DataObjectBase parent)
		{
			// The parent goes to the factory, and the caller's repository goes to Init.
			DataLinkModelUserSettingHistory r_newObject = _factoryProject.CreateDataLinkModelUserSettingHistory(parent);
			if (r_newObject != null)
			{
				r_newObject.Init(repository);
				_factoryInUseProject = true;
			}
			return r_newObject;
		}

		/// <summary>
		/// <para>Create DataLinkModelUserSettingHistories.</para>
		/// </summary>
		/// <param name="repository">The repository.</param>
		/// <param name="parent">The parent data object.</param>
		/// <returns>instance of DataLinkModelUserSettingHistories.</returns>
		internal Objects.DataLinkModelUserSettingHistories CreateDataLinkModelUserSettingHistories(Repository repository, DataObjectBase parent)
		{
			// The parent is passed through Init, not the factory.
			DataLinkModelUserSettingHistories r_newObject = _factoryProject.CreateDataLinkModelUserSettingHistories();
			if (r_newObject != null)
			{
				r_newObject.Init(repository, parent);
				_factoryInUseProject = true;
			}
			return r_newObject;
		}
        #endregion DataLinkModelUserSetting

        #region GlobalDataSource

		/// <summary>
		/// <para>Create GlobalDataSource.</para>
		/// </summary>
		/// <param name="id">The object id.</param>
		/// <returns>instance of GlobalDataSource.</returns>
		internal Objects.GlobalDataSource CreateGlobalDataSource(ZalneZa.Common.ObjectId id)
		{
			// Global data sources are the only objects in this part built by the database source
			// factory. A new cache entry sets that factory's flag.
			return _repository.Cache.GetOrAddObject<GlobalDataSource>(id, delegate
			{
				// A null from the factory goes back to the cache call untouched.
				GlobalDataSource r_newObject = _factoryDatabaseSource.CreateGlobalDataSource();
				if (r_newObject != null)
				{
					// The flag is set before Init, so it stays set even if Init throws.
					_factoryInUseDatabaseSource = true;
					r_newObject.Init(_repository, id);
				}
				return r_newObject;
			}, true);
		}

		/// <summary>
		/// <para>Create GlobalDataSources.</para>
		/// </summary>
		/// <param name="parent">The parent data object.</param>
		/// <param name="isTemporary">The flag for temporary object.</param>
		/// <returns>instance of GlobalDataSources.</returns>
		internal Objects.GlobalDataSources CreateGlobalDataSources(DataObjectBase parent, bool isTemporary)
		{
			// The parent goes to the factory; Init takes the manager's repository and the
			// temporary flag.
			GlobalDataSources r_newObject = _factoryDatabaseSource.CreateGlobalDataSources(parent);
			if (r_newObject != null)
			{
				_factoryInUseDatabaseSource = true;
				r_newObject.Init(_repository, isTemporary);
			}
			return r_newObject;
		}

		/// <summary>
		/// <para>Create GlobalDataSourceHistory.</para>
		/// </summary>
		/// <param name="repository">The repository.</param>
		/// <param name="parent">The parent data object.</param>
		/// <returns>instance of GlobalDataSourceHistory.</returns>
		internal Objects.GlobalDataSourceHistory CreateGlobalDataSourceHistory(Repository repository, DataObjectBase parent)
		{
			// The parent goes to the factory; Init receives the caller's repository.
			GlobalDataSourceHistory r_newObject = _factoryDatabaseSource.CreateGlobalDataSourceHistory(parent);
			if (r_newObject != null)
			{
				// Init runs before the flag, so the flag is set only after a successful Init.
				r_newObject.Init(repository);
				_factoryInUseDatabaseSource = true;
			}
			return r_newObject;
		}

		/// <summary>
		/// <para>Create GlobalDataSourceHistories.</para>
		/// </summary>
		/// <param name="repository">The repository.</param>
		/// <param name="parent">The parent data object.</param>
		/// <returns>instance of GlobalDataSourceHistories.</returns>
		internal Objects.GlobalDataSourceHistories CreateGlobalDataSourceHistories(Repository repository, DataObjectBase parent)
		{
			// The parent reaches the history collection through Init.
			GlobalDataSourceHistories r_newObject = _factoryDatabaseSource.CreateGlobalDataSourceHistories();
			if (r_newObject != null)
			{
				r_newObject.Init(repository, parent);
				_factoryInUseDatabaseSource = true;
			}
			return r_newObject;
		}
		#endregion GlobalDataSource

		#region GlobalSetting

		/// <summary>
		/// <para>Create GlobalSetting.</para>
		/// </summary>
		/// <param name="id">The object id.</param>
		/// <returns>instance of GlobalSetting.</returns>
		internal Objects.GlobalSetting CreateGlobalSetting(ZalneZa.Common.ObjectId id)
		{
			// Global settings come from the global factory and are cached by id.
			return _repository.Cache.GetOrAddObject<GlobalSetting>(id, delegate
			{
				GlobalSetting r_newObject = _factoryGlobal.CreateGlobalSetting();
				if (r_newObject != null)
				{
					// The global flag is set before Init runs.
					_factoryInUseGlobal = true;
					r_newObject.Init(_repository, id);
				}
				return r_newObject;
			}, true);
		}

		/// <summary>
		/// <para>Create GlobalSettings.</para>
		/// </summary>
		/// <param name="parent">The parent data object.</param>
		/// <param name="isTemporary">The flag for temporary object.</param>
		/// <returns>instance of GlobalSettings.</returns>
		internal Objects.GlobalSettings CreateGlobalSettings(DataObjectBase parent, bool isTemporary)
		{
			// The parent goes to the factory, and Init takes the manager's repository.
			GlobalSettings r_newObject = _factoryGlobal.CreateGlobalSettings(parent);
			if (r_newObject != null)
			{
				_factoryInUseGlobal = true;
				r_newObject.Init(_repository, isTemporary);
			}
			return r_newObject;
		}

		/// <summary>
		/// <para>Create GlobalSettingHistory.</para>
		/// </summary>
		/// <param name="repository">The repository.</param>
		/// <param name="parent">The parent data object.</param>
		/// <returns>instance of GlobalSettingHistory.</returns>
		internal Objects.GlobalSettingHistory CreateGlobalSettingHistory(Repository repository, DataObjectBase parent)
		{
			// The parent goes to the factory; Init uses the caller's repository.
			GlobalSettingHistory r_newObject = _factoryGlobal.CreateGlobalSettingHistory(parent);
			if (r_newObject != null)
			{
				// The flag follows Init, so it changes only after Init returns normally.
				r_newObject.Init(repository);
				_factoryInUseGlobal = true;
			}
			return r_newObject;
		}

		/// <summary>
		/// <para>Create GlobalSettingHistories.</para>
		/// </summary>
		/// <param name="repository">The repository.</param>
		/// <param name="parent">The parent data object.</param>
		/// <returns>instance of GlobalSettingHistories.</returns>
		internal Objects.GlobalSettingHistories CreateGlobalSettingHistories(Repository repository, DataObjectBase parent)
		{
			// The parent is handed over through Init.
			GlobalSettingHistories r_newObject = _factoryGlobal.CreateGlobalSettingHistories();
			if (r_newObject != null)
			{
				r_newObject.Init(repository, parent);
				_factoryInUseGlobal = true;
			}
			return r_newObject;
		}
		#endregion GlobalSetting

		#region MetaDataType

		/// <summary>
		/// <para>Create MetaDataType.</para>
		/// </summary>
		/// <param name="id">The object id.</param>
		/// <returns>instance of MetaDataType.</returns>
		internal Objects.MetaDataType CreateMetaDataType(ZalneZa.Common.ObjectId id)
		{
			// Metadata types use the general factory and its flag, not one of the specialised
			// factories.
			return _repository.Cache.GetOrAddObject<MetaDataType>(id, delegate
			{
				MetaDataType r_newObject = _factory.CreateMetaDataType();
				if (r_newObject != null)
				{
					// The general flag is set before Init, so it stays set even if Init throws.
					_factoryInUse = true;
					r_newObject.Init(_repository, id);
				}
				return r_newObject;
			}, true);
		}

		/// <summary>
		/// <para>Create MetaDataTypes.</para>
		/// </summary>
		/// <param name="parent">The parent data object.</param>
		/// <param name="isTemporary">The flag for temporary object.</param>
		/// <returns>instance of MetaDataTypes.</returns>
		internal Objects.MetaDataTypes CreateMetaDataTypes(DataObjectBase parent, bool isTemporary)
		{
			// Metadata types have collection and single-object methods only; no history variants
			// are built for them here.
			MetaDataTypes r_newObject = _factory.CreateMetaDataTypes(parent);
			if (r_newObject != null)
			{
				_factoryInUse = true;
				r_newObject.Init(_repository, isTemporary);
			}
			return r_newObject;
		}
		#endregion MetaDataType

		#region MetaTableType

		/// <summary>
		/// <para>Create MetaTableType.</para>
		/// </summary>
		/// <param name="id">The object id.</param>
		/// <returns>instance of MetaTableType.</returns>
		internal Objects.MetaTableType CreateMetaTableType(ZalneZa.Common.ObjectId id)
		{
			// Table types also use the general factory and are cached by id.
			return _repository.Cache.GetOrAddObject<MetaTableType>(id, delegate
			{
				MetaTableType r_newObject = _factory.CreateMetaTableType();
				if (r_newObject != null)
				{
					_factoryInUse = true;
					r_newObject.Init(_repository, id);
				}
				return r_newObject;
			}, true);
		}

		/// <summary>
		/// <para>Create MetaTableTypes.</para>
		/// </summary>
		/// <param name="parent">The parent data object.</param>
		/// <param name="isTemporary">The flag for temporary object.</param>
		/// <returns>instance of MetaTableTypes.</returns>
		internal Objects.MetaTableTypes CreateMetaTableTypes(DataObjectBase parent, bool isTemporary)
		{
			// The parent goes to the general factory, and Init takes the temporary flag.
			MetaTableTypes r_newObject = _factory.CreateMetaTableTypes(parent);
			if (r_newObject != null)
			{
				_factoryInUse = true;
				r_newObject.Init(_repository, isTemporary);
			}
			return r_newObject;
		}
		#endregion MetaTableType

		#region ModelingModel

		/// <summary>
		/// <para>Create ModelingModel.</para>
		/// </summary>
		/// <param name="id">The object id.</param>
		/// <returns>instance of ModelingModel.</returns>
		internal Objects.ModelingModel CreateModelingModel(ZalneZa.Common.ObjectId id)
		{
			// Modeling models come from the modeling service factory, which sets its own flag.
			return _repository.Cache.GetOrAddObject<ModelingModel>(id, delegate
			{
				ModelingModel r_newObject = _factoryModelingService.CreateModelingModel();
				if (r_newObject != null)
				{
					// The flag is set before Init, so it stays set even if Init fails.
					_factoryInUseModelingService = true;
					r_newObject.Init(_repository, id);
				}
				return r_newObject;
			}, true);
		}

		/// <summary>
		/// <para>Create ModelingModels.</para>
		/// </summary>
		/// <param name="parent">The parent data object.</param>
		/// <param name="isTemporary">The flag for temporary object.</param>
		/// <returns>instance of ModelingModels.</returns>
		internal Objects.ModelingModels CreateModelingModels(DataObjectBase parent, bool isTemporary)
		{
			// The parent goes to the factory; Init takes the manager's repository and the
			// temporary flag.
			ModelingModels r_newObject = _factoryModelingService.CreateModelingModels(parent);
			if (r_newObject != null)
			{
				_factoryInUseModelingService = true;
				r_newObject.Init(_repository, isTemporary);
			}
			return r_newObject;
		}

		/// <summary>
		/// <para>Create ModelingModelHistory.</para>
		/// </summary>
		/// <param name="repository">The repository.</param>
		/// <param name="parent">The parent data object.</param>
		/// <returns>instance of ModelingModelHistory.</returns>
		internal Objects.ModelingModelHistory CreateModelingModelHistory(Repository repository, DataObjectBase parent)
		{
			// The parent goes to the factory; Init receives the caller's repository.
			ModelingModelHistory r_newObject = _factoryModelingService.CreateModelingModelHistory(parent);
			if (r_newObject != null)
			{
				// Init precedes the flag, so the modeling service flag is set only after a
				// successful Init.
				r_newObject.Init(repository);
				_factoryInUseModelingService = true;
			}
			return r_newObject;
		}

		/// <summary>
		/// <para>Create ModelingModelHistories.</para>
		/// </summary>
		/// <param name="repository">The repository.</param>
		/// <param name="parent">The parent data object.</param>
		/// <returns>instance of ModelingModelHistories.</returns>
		internal Objects.ModelingModelHistories CreateModelingModelHistories(Repository repository, DataObjectBase parent)
		{
			// The parent and repository reach the history collection through Init.
			ModelingModelHistories r_newObject = _factoryModelingService.CreateModelingModelHistories();
			if (r_newObject != null)
			{
				r_newObject.Init(repository, parent);
				_factoryInUseModelingService = true;
			}
			return r_newObject;
		}
		#endregion ModelingModel

		#region ModelingModelPreferredRole

		/// <summary>
		/// <para>Create ModelingModelPreferredRole.</para>
		/// </summary>
		/// <param name="id">The object id.</param>
		/// <returns>instance of ModelingModelPreferredRole.</returns>
		internal Objects.ModelingModelPreferredRole CreateModelingModelPreferredRole(ZalneZa.Common.ObjectId id)
		{
			// Preferred roles of modeling models use the project factory, as the data link model
			// counterparts do.
			return _repository.Cache.GetOrAddObject<ModelingModelPreferredRole>(id, delegate
			{
				ModelingModelPreferredRole r_newObject = _factoryProject.CreateModelingModelPreferredRole();
				if (r_newObject != null)
				{
					// The flag is set before Init runs.
					_factoryInUseProject = true;
					r_newObject.Init(_repository, id);
				}
				return r_newObject;
			}, true);
		}

		/// <summary>
		/// <para>Create ModelingModelPreferredRoles.</para>
		/// </summary>
		/// <param name="parent">The parent data object.</param>
		/// <param name="isTemporary">The flag for temporary object.</param>
		/// <returns>instance of ModelingModelPreferredRoles.</returns>
		internal Objects.ModelingModelPreferredRoles CreateModelingModelPreferredRoles(DataObjectBase parent, bool isTemporary)
		{
			// The parent goes to the factory, and Init takes the manager's repository.
			ModelingModelPreferredRoles r_newObject = _factoryProject.CreateModelingModelPreferredRoles(parent);
			if (r_newObject != null)
			{
				_factoryInUseProject = true;
				r_newObject.Init(_repository, isTemporary);
			}
			return r_newObject;
		}

		/// <summary>
		/// <para>Create ModelingModelPreferredRoleHistory.</para>
		/// </summary>
		/// <param name="repository">The repository.</param>
		/// <param name="parent">The parent data object.</param>
		/// <returns>instance of ModelingModelPreferredRoleHistory.</returns>
		internal Objects.ModelingModelPreferredRoleHistory CreateModelingModelPreferredRoleHistory(Repository repository, DataObjectBase parent)
		{
			// The parent goes to the factory; Init uses the caller's repository.
			ModelingModelPreferredRoleHistory r_newObject = _factoryProject.CreateModelingModelPreferredRoleHistory(parent);
			if (r_newObject != null)
			{
				r_newObject.Init(repository);
				_factoryInUseProject = true;
			}
			return r_newObject;
		}

		/// <summary>
		/// <para>Create ModelingModelPreferredRoleHistories.</para>
		/// </summary>
		/// <param name="repository">The repository.</param>
		/// <param name="parent">The parent data object.</param>
		/// <returns>instance of ModelingModelPreferredRoleHistories.</returns>
		internal Objects.ModelingModelPreferredRoleHistories CreateModelingModelPreferredRoleHistories(Repository repository, DataObjectBase parent)
		{
			// The parent is handed over through Init.
			ModelingModelPreferredRoleHistories r_newObject = _factoryProject.CreateModelingModelPreferredRoleHistories();
			if (r_newObject != null)
			{
				r_newObject.Init(repository, parent);
				_factoryInUseProject = true;
			}
			return r_newObject;
		}
		#endregion ModelingModelPreferredRole

		#region ModelingModelRegisterredRolePermission

		/// <summary>
		/// <para>Create ModelingModelRegisterredRolePermission.</para>
		/// </summary>
		/// <param name="id">The object id.</param>
		/// <returns>instance of ModelingModelRegisterredRolePermission.</returns>
		internal Objects.ModelingModelRegisterredRolePermission CreateModelingModelRegisterredRolePermission(ZalneZa.Common.ObjectId id)
		{
			// Registered role permissions of modeling models use the security factory, as their
			// data link counterparts do.
			return _repository.Cache.GetOrAddObject<ModelingModelRegisterredRolePermission>(id, delegate
			{
				ModelingModelRegisterredRolePermission r_newObject = _factorySecurity.CreateModelingModelRegisterredRolePermission();
				if (r_newObject != null)
				{
					// The security flag is set before Init.
					_factoryInUseSecurity = true;
					r_newObject.Init(_repository, id);
				}
				return r_newObject;
			}, true);
		}

		/// <summary>
		/// <para>Create ModelingModelRegisterredRolePermissions.</para>
		/// </summary>
		/// <param name="parent">The parent data object.</param>
		/// <param name="isTemporary">The flag for temporary object.</param>
		/// <returns>instance of ModelingModelRegisterredRolePermissions.</returns>
		internal Objects.ModelingModelRegisterredRolePermissions CreateModelingModelRegisterredRolePermissions(DataObjectBase parent, bool isTemporary)
		{
			// The parent goes to the security factory; Init takes the temporary flag.
			ModelingModelRegisterredRolePermissions r_newObject = _factorySecurity.CreateModelingModelRegisterredRolePermissions(parent);
			if (r_newObject != null)
			{
				_factoryInUseSecurity = true;
				r_newObject.Init(_repository, isTemporary);
			}
			return r_newObject;
		}

		/// <summary>
		/// <para>Create ModelingModelRegisterredRolePermissionHistory.</para>
		/// </summary>
		/// <param name="repository">The repository.</param>
		/// <param name="parent">The parent data object.</param>
		/// <returns>instance of ModelingModelRegisterredRolePermissionHistory.</returns>
		internal Objects.ModelingModelRegisterredRolePermissionHistory CreateModelingModelRegisterredRolePermissionHistory(Repository repository, DataObjectBase parent)
		{
			// The parent goes to the factory; Init uses the caller's repository.
			ModelingModelRegisterredRolePermissionHistory r_newObject = _factorySecurity.CreateModelingModelRegisterredRolePermissionHistory(parent);
			if (r_newObject != null)
			{
				r_newObject.Init(repository);
				_factoryInUseSecurity = true;
			}
			return r_newObject;
		}

		/// <summary>
		/// <para>Create ModelingModelRegisterredRolePermissionHistories.</para>
		/// </summary>
		/// <param name="repository">The repository.</param>
		/// <param name="parent">The parent data object.</param>
		/// <returns>instance of ModelingModelRegisterredRolePermissionHistories.</returns>
		internal Objects.ModelingModelRegisterredRolePermissionHistories CreateModelingModelRegisterredRolePermissionHistories(Repository repository, DataObjectBase parent)
		{
			// The parent reaches the history collection through Init.
			ModelingModelRegisterredRolePermissionHistories r_newObject = _factorySecurity.CreateModelingModelRegisterredRolePermissionHistories();
			if (r_newObject != null)
			{
				r_newObject.Init(repository, parent);
				_factoryInUseSecurity = true;
			}
			return r_newObject;
		}
		#endregion ModelingModelRegisterredRolePermission

		#region ModelingModelRole

		/// <summary>
		/// <para>Create ModelingModelRole.</para>
		/// </summary>
		/// <param name="id">The object id.</param>
		/// <returns>instance of ModelingModelRole.</returns>
		internal Objects.ModelingModelRole CreateModelingModelRole(ZalneZa.Common.ObjectId id)
		{
			// Modeling model roles are built by the project factory and cached by id.
			return _repository.Cache.GetOrAddObject<ModelingModelRole>(id, delegate
			{
				ModelingModelRole r_newObject = _factoryProject.CreateModelingModelRole();
				if (r_newObject != null)
				{
					// The flag is set before Init, so it stays set even if Init throws.
					_factoryInUseProject = true;
					r_newObject.Init(_repository, id);
				}
				return r_newObject;
			}, true);
		}

		/// <summary>
		/// <para>Create ModelingModelRoles.</para>
		/// </summary>
		/// <param name="parent">The parent data object.</param>
		/// <param name="isTemporary">The flag for temporary object.</param>
		/// <returns>instance of ModelingModelRoles.</returns>
		internal Objects.ModelingModelRoles CreateModelingModelRoles(DataObjectBase parent, bool isTemporary)
		{
			// The parent goes to the factory; Init takes the manager's repository.
			ModelingModelRoles r_newObject = _factoryProject.CreateModelingModelRoles(parent);
			if (r_newObject != null)
			{
				_factoryInUseProject = true;
				r_newObject.Init(_repository, isTemporary);
			}
			return r_newObject;
		}

		/// <summary>
		/// <para>Create ModelingModelRoleHistory.</para>
		/// </summary>
		/// <param name="repository">The repository.</param>
		/// <param name="parent">The parent data object.</param>
		/// <returns>instance of ModelingModelRoleHistory.</returns>
		internal Objects.ModelingModelRoleHistory CreateModelingModelRoleHistory(Repository repository, DataObjectBase parent)
		{
			// The parent goes to the factory; Init receives the caller's repository.
			ModelingModelRoleHistory r_newObject = _factoryProject.CreateModelingModelRoleHistory(parent);
			if (r_newObject != null)
			{
				r_newObject.Init(repository);
				_factoryInUseProject = true;
			}
			return r_newObject;
		}

		/// <summary>
		/// <para>Create ModelingModelRoleHistories.</para>
		/// </summary>
		/// <param name="repository">The repository.</param>
		/// <param name="parent">The parent data object.</param>
		/// <returns>instance of ModelingModelRoleHistories.</returns>
		internal Objects.ModelingModelRoleHistories CreateModelingModelRoleHistories(Repository repository, DataObjectBase parent)
		{
			// The parent is passed through Init.
			ModelingModelRoleHistories r_newObject = _factoryProject.CreateModelingModelRoleHistories();
			if (r_newObject != null)
			{
				r_newObject.Init(repository, parent);
				_factoryInUseProject = true;
			}
			return r_newObject;
		}
		#endregion ModelingModelRole

		#region ModelingModelRoleAuthorizationObject

		/// <summary>
		/// <para>Create ModelingModelRoleAuthorizationObject.</para>
		/// </summary>
		/// <param name="id">The object id.</param>
		/// <returns>instance of ModelingModelRoleAuthorizationObject.</returns>
		internal Objects.ModelingModelRoleAuthorizationObject CreateModelingModelRoleAuthorizationObject(ZalneZa.Common.ObjectId id)
		{
			// Authorization objects use the project factory and the project flag.
			return _repository.Cache.GetOrAddObject<ModelingModelRoleAuthorizationObject>(id, delegate
			{
				ModelingModelRoleAuthorizationObject r_newObject = _factoryProject.CreateModelingModelRoleAuthorizationObject();
				if (r_newObject != null)
				{
					_factoryInUseProject = true;
					r_newObject.Init(_repository, id);
				}
				return r_newObject;
			}, true);
		}

		/// <summary>
		/// <para>Create ModelingModelRoleAuthorizationObjects.</para>
		/// </summary>
		/// <param name="parent">The parent data object.</param>
		/// <param name="isTemporary">The flag for temporary object.</param>
		/// <returns>instance of ModelingModelRoleAuthorizationObjects.</returns>
		internal Objects.ModelingModelRoleAuthorizationObjects CreateModelingModelRoleAuthorizationObjects(DataObjectBase parent, bool isTemporary)
		{
			// The parent goes to the factory, and Init takes the temporary flag.
			ModelingModelRoleAuthorizationObjects r_newObject = _factoryProject.CreateModelingModelRoleAuthorizationObjects(parent);
			if (r_newObject != null)
			{
				_factoryInUseProject = true;
				r_newObject.Init(_repository, isTemporary);
			}
			return r_newObject;
		}

		/// <summary>
		/// <para>Create ModelingModelRoleAuthorizationObjectHistory.</para>
		/// </summary>
		/// <param name="repository">The repository.</param>
		/// <param name="parent">The parent data object.</param>
		/// <returns>instance of ModelingModelRoleAuthorizationObjectHistory.</returns>
		internal Objects.ModelingModelRoleAuthorizationObjectHistory CreateModelingModelRoleAuthorizationObjectHistory(Repository repository, DataObjectBase parent)
		{
			// The parent goes to the factory; Init uses the caller's repository.
			ModelingModelRoleAuthorizationObjectHistory r_newObject = _factoryProject.CreateModelingModelRoleAuthorizationObjectHistory(parent);
			if (r_newObject != null)
			{
				r_newObject.Init(repository);
				_factoryInUseProject = true;
			}
			return r_newObject;
		}

		/// <summary>
		/// <para>Create ModelingModelRoleAuthorizationObjectHistories.</para>
		/// </summary>
		/// <param name="repository">The repository.</param>
		/// <param name="parent">The parent data object.</param>
		/// <returns>instance of ModelingModelRoleAuthorizationObjectHistories.</returns>
		internal Objects.ModelingModelRoleAuthorizationObjectHistories CreateModelingModelRoleAuthorizationObjectHistories(Repository repository, DataObjectBase parent)
		{
			// The parent reaches the history collection through Init.
			ModelingModelRoleAuthorizationObjectHistories r_newObject = _factoryProject.CreateModelingModelRoleAuthorizationObjectHistories();
			if (r_newObject != null)
			{
				r_newObject.Init(repository, parent);
				_factoryInUseProject = true;
			}
			return r_newObject;
		}
		#endregion ModelingModelRoleAuthorizationObject

		#region ModelingModelRolePermission

		/// <summary>
		/// <para>Create ModelingModelRolePermission.</para>
		/// </summary>
		/// <param name="id">The object id.</param>
		/// <returns>instance of ModelingModelRolePermission.</returns>
		internal Objects.ModelingModelRolePermission CreateModelingModelRolePermission(ZalneZa.Common.ObjectId id)
		{
			// Role permissions of modeling models are built by the project factory and cached by
			// id.
			return _repository.Cache.GetOrAddObject<ModelingModelRolePermission>(id, delegate
			{
				ModelingModelRolePermission r_newObject = _factoryProject.CreateModelingModelRolePermission();
				if (r_newObject != null)
				{
					_factoryInUseProject = true;
					r_newObject.Init(_repository, id);
				}
				return r_newObject;
			}, true);
		}

		/// <summary>
		/// <para>Create ModelingModelRolePermissions.</para>
		/// </summary>
		/// <param name="parent">The parent data object.</param>
		/// <param name="isTemporary">The flag for temporary object.</param>
		/// <returns>instance of ModelingModelRolePermissions.</returns>
		internal Objects.ModelingModelRolePermissions CreateModelingModelRolePermissions(DataObjectBase parent, bool isTemporary)
		{
			// The parent goes to the factory; Init takes the manager's repository.
			ModelingModelRolePermissions r_newObject = _factoryProject.CreateModelingModelRolePermissions(parent);
			if (r_newObject != null)
			{
				_factoryInUseProject = true;
				r_newObject.Init(_repository, isTemporary);
			}
			return r_newObject;
		}

		/// <summary>
		/// <para>Create ModelingModelRolePermissionHistory.</para>
		/// </summary>
		/// <param name="repository">The repository.</param>
		/// <param name="parent">The parent data object.</param>
		/// <returns>instance of ModelingModelRolePermissionHistory.</returns>
		internal Objects.ModelingModelRolePermissionHistory CreateModelingModelRolePermissionHistory(Repository repository, DataObjectBase parent)
		{
			// The parent goes to the factory; Init uses the caller's repository.
			ModelingModelRolePermissionHistory r_newObject = _factoryProject.CreateModelingModelRolePermissionHistory(parent);
			if (r_newObject != null)
			{
				r_newObject.Init(repository);
				_factoryInUseProject = true;
			}
			return r_newObject;
		}

		/// <summary>
		/// <para>Create ModelingModelRolePermissionHistories.</para>
		/// </summary>
		/// <param name="repository">The repository.</param>
		/// <param name="parent">The parent data object.</param>
		/// <returns>instance of ModelingModelRolePermissionHistories.</returns>
		internal Objects.ModelingModelRolePermissionHistories CreateModelingModelRolePermissionHistories(Repository repository, DataObjectBase parent)
		{
			// The parent is handed over through Init.
			ModelingModelRolePermissionHistories r_newObject = _factoryProject.CreateModelingModelRolePermissionHistories();
			if (r_newObject != null)
			{
				r_newObject.Init(repository, parent);
				_factoryInUseProject = true;
			}
			return r_newObject;
		}
		#endregion ModelingModelRolePermission

		#region ModelingModelRoleSetting

		/// <summary>
		/// <para>Create ModelingModelRoleSetting.</para>
		/// </summary>
		/// <param name="id">The object id.</param>
		/// <returns>instance of ModelingModelRoleSetting.</returns>
		internal Objects.ModelingModelRoleSetting CreateModelingModelRoleSetting(ZalneZa.Common.ObjectId id)
		{
			// Role settings of modeling models come from the project factory and are cached by id.
			return _repository.Cache.GetOrAddObject<ModelingModelRoleSetting>(id, delegate
			{
				ModelingModelRoleSetting r_newObject = _factoryProject.CreateModelingModelRoleSetting();
				if (r_newObject != null)
				{
					// The flag is set before Init runs.
					_factoryInUseProject = true;
					r_newObject.Init(_repository, id);
				}
				return r_newObject;
			}, true);
		}

		/// <summary>
		/// <para>Create ModelingModelRoleSettings.</para>
		/// </summary>
		/// <param name="parent">The parent data object.</param>
		/// <param name="isTemporary">The flag for temporary object.</param>
		/// <returns>instance of ModelingModelRoleSettings.</returns>
		internal Objects.ModelingModelRoleSettings CreateModelingModelRoleSettings(DataObjectBase parent, bool isTemporary)
		{
			// The parent goes to the factory, and Init takes the temporary flag.
			ModelingModelRoleSettings r_newObject = _factoryProject.CreateModelingModelRoleSettings(parent);
			if (r_newObject != null)
			{
				_factoryInUseProject = true;
				r_newObject.Init(_repository, isTemporary);
			}
			return r_newObject;
		}

		/// <summary>
		/// <para>Create ModelingModelRoleSettingHistory.</para>
		/// </summary>
		/// <param name="repository">The repository.</param>
		/// <param name="parent">The parent data object.</param>
		/// <returns>instance of ModelingModelRoleSettingHistory.</returns>
		internal Objects.ModelingModelRoleSettingHistory CreateModelingModelRoleSettingHistory(Repository repository, DataObjectBase parent)
		{
			// The parent goes to the factory; Init uses the caller's repository. This group has no
			// history collection method here.
			ModelingModelRoleSettingHistory r_newObject = _factoryProject.CreateModelingModelRoleSettingHistory(parent);
			if (r_newObject != null)
			{
				r_newObject.Init(repository);
				_factoryInUseProject = true;
			}
			return r_newObject;
		}
		#endregion ModelingModelRoleSetting
	}
}
