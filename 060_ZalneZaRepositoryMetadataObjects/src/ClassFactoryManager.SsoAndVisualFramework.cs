using ZalneZa.Common;
using ZalneZa.Repository.Metadata.Objects;


namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Class Factory for the Metadata folder - it creates all concreate object instances.
    /// </summary>
    public sealed partial class ClassFactoryManager
    {
        #region Methods

        #region CreateObject

        #region SSO Methods
        /// <summary>
        /// Creates the SsoPropertyDefinitionSets.
        /// </summary>
        /// <param name="parent">The owning parent.</param>
        /// <param name="isTemporary">Indicates if is temporary.</param>
        /// <returns>A SsoPropertyDefinitionSets object</returns>
        internal SsoPropertyDefinitionSets CreateSsoPropertyDefinitionSets(DataObjectBase parent, bool isTemporary)
        {
            // The sub-factory receives the parent here, while Init receives only the repository
            // and the temporary flag.
            SsoPropertyDefinitionSets ssoPropertyDefinitionSets = _factorySSO.CreateSsoPropertyDefinitionSets(parent);

            // A null from the sub-factory is passed straight back to the caller, with no flag set
            // and no Init call.
            if( ssoPropertyDefinitionSets != null )
            {
                // The flag is set before Init, so it stays set even if Init throws.
                _factoryInUseSSO = true;

                // The repository attached here is always this manager's own _repository. The
                // caller cannot choose it, unlike in the history creators.
                ssoPropertyDefinitionSets.Init( _repository, isTemporary );
            }

            return ssoPropertyDefinitionSets;
        }

        /// <summary>
        /// Creates the SsoPropertyDefinitionSetHistory.
        /// </summary>
        /// <param name="repository">The Repository that owns the object.</param>
        /// <param name="parent">The owning parent.</param>
        /// <returns>A SsoPropertyDefinitionSetHistory object</returns>
        internal SsoPropertyDefinitionSetHistory CreateSsoPropertyDefinitionSetHistory(Repository repository,
            DataObjectBase parent)
        {
            // History objects use the repository passed by the caller, not _repository. The parent
            // goes to the sub-factory.
            SsoPropertyDefinitionSetHistory ssoPropertyDefinitionSetHistory = _factorySSO.
                CreateSsoPropertyDefinitionSetHistory( parent );

            if( ssoPropertyDefinitionSetHistory != null )
            {
                // Init runs before the flag is set, so if Init throws, _factoryInUseSSO is not
                // changed by this call.
                ssoPropertyDefinitionSetHistory.Init( repository );

                _factoryInUseSSO = true;
            }

            return ssoPropertyDefinitionSetHistory;
        }

        /// <summary>
        /// Creates the SsoPropertyDefinitionSetHistories.
        /// </summary>
        /// <param name="repository">The Repository that owns the object.</param>
        /// <param name="parent">The owning parent.</param>
        /// <returns>A SsoPropertyDefinitionSetHistories object</returns>
        internal SsoPropertyDefinitionSetHistories CreateSsoPropertyDefinitionSetHistories(Repository repository,
            DataObjectBase parent)
        {
            // The sub-factory takes no parent for history collections. The parent is attached
            // afterwards through Init.
            SsoPropertyDefinitionSetHistories ssoPropertyDefinitionSetHistories = _factorySSO.
                CreateSsoPropertyDefinitionSetHistories();

            if( ssoPropertyDefinitionSetHistories != null )
            {
                // Init receives both the caller's repository and the parent. It runs before the
                // flag, so a throwing Init leaves the flag unchanged.
                ssoPropertyDefinitionSetHistories.Init( repository, parent );

                _factoryInUseSSO = true;
            }

            return ssoPropertyDefinitionSetHistories;
        }

        /// <summary>
        /// Creates the SsoProvider.
        /// </summary>
        /// <param name="id">The Id of the SsoProvider.</param>
        /// <returns>A SsoProvider object</returns>
        internal SsoProvider CreateSsoProvider(ObjectId id)
        {
            // The cache runs this delegate to build the instance, and the flag is set inside it. A
            // call the cache answers without running the delegate leaves _factoryInUseSSO
            // unchanged.
            return _repository.Cache.GetOrAddObject( id,
                delegate()
                {
                    // When the sub-factory returns null, the flag and Init are both skipped, and
                    // null is what the delegate hands back to the cache.
                    SsoProvider ssoProvider = _factorySSO.CreateSsoProvider();

                    if( ssoProvider != null )
                    {
                        _factoryInUseSSO = true;

                        // Init receives the same id the cache is keyed on, so the object's
                        // identity and its cache entry agree.
                        ssoProvider.Init( _repository, id );
                    }

                    return ssoProvider;
                }, true );
        }

        /// <summary>
        /// Creates the SsoProviders.
        /// </summary>
        /// <param name="parent">The owning parent.</param>
        /// <param name="isTemporary">Indicates if is temporary.</param>
        /// <returns>A SsoProviders object</returns>
        internal SsoProviders CreateSsoProviders(DataObjectBase parent, bool isTemporary)
        {
            // Same pattern as the other SSO collections: parent to the sub-factory, repository and
            // temporary flag to Init.
            SsoProviders ssoProviders = _factorySSO.CreateSsoProviders(parent);

            if( ssoProviders != null )
            {
                // Set before Init, so the flag records use even when Init then fails.
                _factoryInUseSSO = true;

                ssoProviders.Init( _repository, isTemporary );
            }

            return ssoProviders;
        }

        /// <summary>
        /// Creates the SsoProviderHistory.
        /// </summary>
        /// <param name="repository">The Repository that owns the object.</param>
        /// <param name="parent">The owning parent.</param>
        /// <returns>A SsoProviderHistory object</returns>
        internal SsoProviderHistory CreateSsoProviderHistory(Repository repository,
            DataObjectBase parent)
        {
            // Uses the caller's repository. Init runs before the flag is set.
            SsoProviderHistory ssoProviderHistory = _factorySSO.CreateSsoProviderHistory( parent );

            if( ssoProviderHistory != null )
            {
                ssoProviderHistory.Init( repository );

                _factoryInUseSSO = true;
            }

            return ssoProviderHistory;
        }

        /// <summary>
        /// Creates the SsoProviderHistories.
        /// </summary>
        /// <param name="repository">The Repository that owns the object.</param>
        /// <param name="parent">The owning parent.</param>
        /// <returns>A SsoProviderHistories object</returns>
        internal SsoProviderHistories CreateSsoProviderHistories(Repository repository,
            DataObjectBase parent)
        {
            // The parent is not given to the sub-factory. It reaches the collection only through
            // Init below.
            SsoProviderHistories ssoProviderHistories = _factorySSO.CreateSsoProviderHistories();

            if( ssoProviderHistories != null )
            {
                ssoProviderHistories.Init( repository, parent );

                _factoryInUseSSO = true;
            }

            return ssoProviderHistories;
        }

        /// <summary>
        /// Creates the SsoProviderEntry.
        /// </summary>
        /// <param name="id">The Id of the SsoProviderEntry.</param>
        /// <returns>A SsoProviderEntry object</returns>
        internal SsoProviderEntry CreateSsoProviderEntry(ObjectId id)
        {
            // The flag is set only when the cache runs this delegate, not when it answers the call
            // some other way.
            return _repository.Cache.GetOrAddObject( id,
                delegate()
                {
                    // A null result skips the flag and Init and goes back to the cache as is.
                    SsoProviderEntry ssoProviderEntry = _factorySSO.CreateSsoProviderEntry();

                    if( ssoProviderEntry != null )
                    {
                        _factoryInUseSSO = true;

                        ssoProviderEntry.Init( _repository, id );
                    }

                    return ssoProviderEntry;
                }, true );
        }

        /// <summary>
        /// Creates the SsoProviderEntrys.
        /// </summary>
        /// <param name="parent">The owning parent.</param>
        /// <param name="isTemporary">Indicates if is temporary.</param>
        /// <returns>A SsoProviderEntrys object</returns>
        internal SsoProviderEntrys CreateSsoProviderEntrys(DataObjectBase parent, bool isTemporary)
        {
            // The parent is handed to the sub-factory. The temporary flag goes to Init.
            SsoProviderEntrys ssoProviderEntrys = _factorySSO.CreateSsoProviderEntrys(parent);

            if( ssoProviderEntrys != null )
            {
                // Set before Init, so a throwing Init still leaves the flag set.
                _factoryInUseSSO = true;

                ssoProviderEntrys.Init( _repository, isTemporary );
            }

            return ssoProviderEntrys;
        }

        /// <summary>
        /// Creates the SsoProviderEntryHistory.
        /// </summary>
        /// <param name="repository">The Repository that owns the object.</param>
        /// <param name="parent">The owning parent.</param>
        /// <returns>A SsoProviderEntryHistory object</returns>
        internal SsoProviderEntryHistory CreateSsoProviderEntryHistory(Repository repository,
            DataObjectBase parent)
        {
            // The caller's repository is used, and the flag is set only after Init returns.
            SsoProviderEntryHistory ssoProviderEntryHistory = _factorySSO.CreateSsoProviderEntryHistory( parent );

            if( ssoProviderEntryHistory != null )
            {
                ssoProviderEntryHistory.Init( repository );

                _factoryInUseSSO = true;
            }

            return ssoProviderEntryHistory;
        }

        /// <summary>
        /// Creates the SsoProviderEntryHistories.
        /// </summary>
        /// <param name="repository">The Repository that owns the object.</param>
        /// <param name="parent">The owning parent.</param>
        /// <returns>A SsoProviderEntryHistories object</returns>
        internal SsoProviderEntryHistories CreateSsoProviderEntryHistories(Repository repository,
            DataObjectBase parent)
        {
            // The parent is attached through Init, not through the sub-factory.
            SsoProviderEntryHistories ssoProviderEntryHistories = _factorySSO.CreateSsoProviderEntryHistories();

            if( ssoProviderEntryHistories != null )
            {
                ssoProviderEntryHistories.Init( repository, parent );

                _factoryInUseSSO = true;
            }

            return ssoProviderEntryHistories;
        }

        /// <summary>
        /// Creates the SsoRole.
        /// </summary>
        /// <param name="id">The Id of the SsoRole.</param>
        /// <returns>A SsoRole object</returns>
        internal SsoRole CreateSsoRole(ObjectId id)
        {
            // The delegate sets the flag and calls Init only when the cache runs it and the
            // sub-factory returns non-null.
            return _repository.Cache.GetOrAddObject( id,
                delegate()
                {
                    SsoRole ssoRole = _factorySSO.CreateSsoRole();

                    if( ssoRole != null )
                    {
                        _factoryInUseSSO = true;

                        ssoRole.Init( _repository, id );
                    }

                    return ssoRole;
                }, true );
        }

        /// <summary>
        /// Creates the SsoRoles.
        /// </summary>
        /// <param name="parent">The owning parent.</param>
        /// <param name="isTemporary">Indicates if is temporary.</param>
        /// <returns>A SsoRoles object</returns>
        internal SsoRoles CreateSsoRoles(DataObjectBase parent, bool isTemporary)
        {
            // The parent goes to the sub-factory, and the repository and temporary flag go to
            // Init.
            SsoRoles ssoRoles = _factorySSO.CreateSsoRoles(parent);

            if( ssoRoles != null )
            {
                // The flag is set ahead of Init.
                _factoryInUseSSO = true;

                ssoRoles.Init( _repository, isTemporary );
            }

            return ssoRoles;
        }

        /// <summary>
        /// Creates the SsoRoleHistory.
        /// </summary>
        /// <param name="repository">The Repository that owns the object.</param>
        /// <param name="parent">The owning parent.</param>
        /// <returns>A SsoRoleHistory object</returns>
        internal SsoRoleHistory CreateSsoRoleHistory(Repository repository,
            DataObjectBase parent)
        {
            // Init runs with the caller's repository before the flag is set.
            SsoRoleHistory ssoRoleHistory = _factorySSO.CreateSsoRoleHistory( parent );

            if( ssoRoleHistory != null )
            {
                ssoRoleHistory.Init( repository );

                _factoryInUseSSO = true;
            }

            return ssoRoleHistory;
        }

        /// <summary>
        /// Creates the SsoRoleHistories.
        /// </summary>
        /// <param name="repository">The Repository that owns the object.</param>
        /// <param name="parent">The owning parent.</param>
        /// <returns>A SsoRoleHistories object</returns>
        internal SsoRoleHistories CreateSsoRoleHistories(Repository repository,
            DataObjectBase parent)
        {
            // A parentless creation, with the parent supplied through Init.
            SsoRoleHistories ssoRoleHistories = _factorySSO.CreateSsoRoleHistories();

            if( ssoRoleHistories != null )
            {
                ssoRoleHistories.Init( repository, parent );

                _factoryInUseSSO = true;
            }

            return ssoRoleHistories;
        }

        /// <summary>
        /// Creates the SsoRolePermission.
        /// </summary>
        /// <param name="id">The Id of the SsoRolePermission.</param>
        /// <returns>A SsoRolePermission object</returns>
        internal SsoRolePermission CreateSsoRolePermission(ObjectId id)
        {
            // The flag is set only inside the delegate the cache runs. A null instance is returned
            // uninitialised.
            return _repository.Cache.GetOrAddObject( id,
                delegate()
                {
                    SsoRolePermission ssoRolePermission = _factorySSO.CreateSsoRolePermission();

                    if( ssoRolePermission != null )
                    {
                        _factoryInUseSSO = true;

                        ssoRolePermission.Init( _repository, id );
                    }

                    return ssoRolePermission;
                }, true );
        }

        /// <summary>
        /// Creates the SsoRolePermissions.
        /// </summary>
        /// <param name="parent">The owning parent.</param>
        /// <param name="isTemporary">Indicates if is temporary.</param>
        /// <returns>A SsoRolePermissions object</returns>
        internal SsoRolePermissions CreateSsoRolePermissions(DataObjectBase parent, bool isTemporary)
        {
            // The parent goes to the sub-factory, and the flag is set before Init.
            SsoRolePermissions ssoRolePermissions = _factorySSO.CreateSsoRolePermissions(parent);

            if( ssoRolePermissions != null )
            {
                _factoryInUseSSO = true;

                ssoRolePermissions.Init( _repository, isTemporary );
            }

            return ssoRolePermissions;
        }

        /// <summary>
        /// Creates the SsoRolePermissionHistory.
        /// </summary>
        /// <param name="repository">The Repository that owns the object.</param>
        /// <param name="parent">The owning parent.</param>
        /// <returns>A SsoRolePermissionHistory object</returns>
        internal SsoRolePermissionHistory CreateSsoRolePermissionHistory(Repository repository,
            DataObjectBase parent)
        {
            // The caller's repository is used, and the flag is set after Init.
            SsoRolePermissionHistory ssoRolePermissionHistory = _factorySSO.CreateSsoRolePermissionHistory( parent );

            if( ssoRolePermissionHistory != null )
            {
                ssoRolePermissionHistory.Init( repository );

                _factoryInUseSSO = true;
            }

            return ssoRolePermissionHistory;
        }

        /// <summary>
        /// Creates the SsoRolePermissionHistories.
        /// </summary>
        /// <param name="repository">The Repository that owns the object.</param>
        /// <param name="parent">The owning parent.</param>
        /// <returns>A SsoRolePermissionHistories object</returns>
        internal SsoRolePermissionHistories CreateSsoRolePermissionHistories(Repository repository,
            DataObjectBase parent)
        {
            // The parent is supplied through Init, which runs before the flag is set.
            SsoRolePermissionHistories ssoRolePermissionHistories = _factorySSO.CreateSsoRolePermissionHistories();

            if( ssoRolePermissionHistories != null )
            {
                ssoRolePermissionHistories.Init( repository, parent );

                _factoryInUseSSO = true;
            }

            return ssoRolePermissionHistories;
        }

        /// <summary>
        /// Creates the SsoSetting.
        /// </summary>
        /// <param name="id">The Id of the SsoSetting.</param>
        /// <returns>A SsoSetting object</returns>
        internal SsoSetting CreateSsoSetting(ObjectId id)
        {
            // The id keys both the cache entry and Init. The flag is set only when the delegate
            // runs with a non-null result.
            return _repository.Cache.GetOrAddObject( id,
                delegate()
                {
                    SsoSetting ssoSetting = _factorySSO.CreateSsoSetting();

                    if( ssoSetting != null )
                    {
                        _factoryInUseSSO = true;

                        ssoSetting.Init( _repository, id );
                    }

                    return ssoSetting;
                }, true );
        }

        /// <summary>
        /// Creates the SsoSettings.
        /// </summary>
        /// <param name="parent">The owning parent.</param>
        /// <param name="isTemporary">Indicates if is temporary.</param>
        /// <returns>A SsoSettings object</returns>
        internal SsoSettings CreateSsoSettings(DataObjectBase parent, bool isTemporary)
        {
            // The parent goes to the sub-factory. A null result returns null without setting the
            // flag.
            SsoSettings ssoSettings = _factorySSO.CreateSsoSettings(parent);

            if( ssoSettings != null )
            {
                _factoryInUseSSO = true;

                ssoSettings.Init( _repository, isTemporary );
            }

            return ssoSettings;
        }

        /// <summary>
        /// Creates the SsoSettingHistory.
        /// </summary>
        /// <param name="repository">The Repository that owns the object.</param>
        /// <param name="parent">The owning parent.</param>
        /// <returns>A SsoSettingHistory object</returns>
        internal SsoSettingHistory CreateSsoSettingHistory(Repository repository,
            DataObjectBase parent)
        {
            // The caller's repository is used. The flag is set only after a successful Init.
            SsoSettingHistory ssoSettingHistory = _factorySSO.CreateSsoSettingHistory( parent );

            if( ssoSettingHistory != null )
            {
                ssoSettingHistory.Init( repository );

                _factoryInUseSSO = true;
            }

            return ssoSettingHistory;
        }

        /// <summary>
        /// Creates the SsoSettingHistories.
        /// </summary>
        /// <param name="repository">The Repository that owns the object.</param>
        /// <param name="parent">The owning parent.</param>
        /// <returns>A SsoSettingHistories object</returns>
        internal SsoSettingHistories CreateSsoSettingHistories(Repository repository,
            DataObjectBase parent)
        {
            // The parent is attached via Init, not the sub-factory.
            SsoSettingHistories ssoSettingHistories = _factorySSO.CreateSsoSettingHistories();

            if( ssoSettingHistories != null )
            {
                ssoSettingHistories.Init( repository, parent );

                _factoryInUseSSO = true;
            }

            return ssoSettingHistories;
        }
        #endregion

        /// <summary>
        /// Creates the Test.
        /// </summary>
        /// <param name="id">The Id of the Test.</param>
        /// <returns>A Test object</returns>
        internal Test CreateTest(ObjectId id)
        {
            // This creator uses _factory and _factoryInUse rather than any of the named
            // sub-factories. Otherwise it follows the cached pattern.
            return _repository.Cache.GetOrAddObject( id,
                delegate()
                {
                    // A null result skips both _factoryInUse and Init.
                    Test test = _factory.CreateTest();

                    if( test != null )
                    {
                        _factoryInUse = true;

                        test.Init( _repository, id );
                    }

                    return test;
                }, true );
        }

        /// <summary>
        /// Creates the Tests.
        /// </summary>
        /// <param name="parent">The owning parent.</param>
        /// <param name="isTemporary">Indicates if is temporary.</param>
        /// <returns>A Tests object</returns>
        internal Tests CreateTests(DataObjectBase parent, bool isTemporary)
        {
            // The parent goes to _factory. _factoryInUse is set before Init.
            Tests tests = _factory.CreateTests(parent);

            if( tests != null )
            {
                _factoryInUse = true;

                tests.Init( _repository, isTemporary );
            }

            return tests;
        }

        /// <summary>
        /// Creates the TestHistory.
        /// </summary>
        /// <param name="repository">The Repository that owns the object.</param>
        /// <param name="parent">The owning parent.</param>
        /// <returns>A TestHistory object</returns>
        internal TestHistory CreateTestHistory(Repository repository,
            DataObjectBase parent)
        {
            // The caller's repository is used. _factoryInUse is set only after Init returns.
            TestHistory testHistory = _factory.CreateTestHistory( parent );

            if( testHistory != null )
            {
                testHistory.Init( repository );

                _factoryInUse = true;
            }

            return testHistory;
        }

        /// <summary>
        /// Creates the TestHistories.
        /// </summary>
        /// <param name="repository">The Repository that owns the object.</param>
        /// <param name="parent">The owning parent.</param>
        /// <returns>A TestHistories object</returns>
        internal TestHistories CreateTestHistories(Repository repository,
            DataObjectBase parent)
        {
            // The parent reaches the collection only through Init.
            TestHistories testHistories = _factory.CreateTestHistories();

            if( testHistories != null )
            {
                testHistories.Init( repository, parent );

                _factoryInUse = true;
            }

            return testHistories;
        }
        
		#region VisualFramework Methods
        
		/// <summary>
		/// Creates the VisualFramework.
		/// </summary>
		/// <param name="id">The Id of the VisualFramework.</param>
		/// <returns>A VisualFramework object</returns>
		internal VisualFramework CreateVisualFramework(ObjectId id)
		{
			// The flag is set inside the cache delegate, so it tracks builds the cache actually
			// performs.
			return _repository.Cache.GetOrAddObject( id,
				delegate()
				{
					// A null from the sub-factory skips the flag and Init.
					VisualFramework visualFramework = _factoryVisualFramework.CreateVisualFramework();

					if( visualFramework != null )
					{
						_factoryInUseVisualFramework = true;

						visualFramework.Init( _repository, id );
					}

					return visualFramework;
				}, true );
		}

		/// <summary>
		/// Creates the VisualFrameworks.
		/// </summary>
		/// <param name="parent">The owning parent.</param>
		/// <param name="isTemporary">Indicates if is temporary.</param>
		/// <returns>A VisualFrameworks object</returns>
		internal VisualFrameworks CreateVisualFrameworks(DataObjectBase parent, bool isTemporary)
		{
			// The parent goes to the sub-factory, and the flag is set before Init.
			VisualFrameworks visualFrameworks = _factoryVisualFramework.CreateVisualFrameworks(parent);

			if( visualFrameworks != null )
			{
				_factoryInUseVisualFramework = true;

				visualFrameworks.Init( _repository, isTemporary );
			}

			return visualFrameworks;
		}

		/// <summary>
		/// Creates the VisualFrameworkHistory.
		/// </summary>
		/// <param name="repository">The Repository that owns the object.</param>
		/// <param name="parent">The owning parent.</param>
		/// <returns>A VisualFrameworkHistory object</returns>
		internal VisualFrameworkHistory CreateVisualFrameworkHistory(Repository repository,
			DataObjectBase parent)
		{
			// The caller's repository is used, and Init runs before the flag.
			VisualFrameworkHistory visualFrameworkHistory = _factoryVisualFramework.CreateVisualFrameworkHistory( parent );

			if( visualFrameworkHistory != null )
			{
				visualFrameworkHistory.Init( repository );

				_factoryInUseVisualFramework = true;
			}

			return visualFrameworkHistory;
		}

		/// <summary>
		/// Creates the VisualFrameworkHistories.
		/// </summary>
		/// <param name="repository">The Repository that owns the object.</param>
		/// <param name="parent">The owning parent.</param>
		/// <returns>A VisualFrameworkHistories object</returns>
		internal VisualFrameworkHistories CreateVisualFrameworkHistories(Repository repository,
			DataObjectBase parent)
		{
			// The parent is attached through Init, after a parentless creation.
			VisualFrameworkHistories visualFrameworkHistories = _factoryVisualFramework.CreateVisualFrameworkHistories();

			if( visualFrameworkHistories != null )
			{
				visualFrameworkHistories.Init( repository, parent );

				_factoryInUseVisualFramework = true;
			}

			return visualFrameworkHistories;
		}

		/// <summary>
		/// Creates the VisualFrameworkAction.
		/// </summary>
		/// <param name="id">The Id of the VisualFrameworkAction.</param>
		/// <returns>A VisualFrameworkAction object</returns>
		internal VisualFrameworkAction CreateVisualFrameworkAction(ObjectId id)
		{
			// Cached by id. The flag and Init apply only to a non-null instance built by the
			// delegate.
			return _repository.Cache.GetOrAddObject( id,
				delegate()
				{
					VisualFrameworkAction visualFrameworkAction = _factoryVisualFramework.CreateVisualFrameworkAction();

					if( visualFrameworkAction != null )
					{
						_factoryInUseVisualFramework = true;

						visualFrameworkAction.Init( _repository, id );
					}

					return visualFrameworkAction;
				}, true );
		}

		/// <summary>
		/// Creates the VisualFrameworkActions.
		/// </summary>
		/// <param name="parent">The owning parent.</param>
		/// <param name="isTemporary">Indicates if is temporary.</param>
		/// <returns>A VisualFrameworkActions object</returns>
		internal VisualFrameworkActions CreateVisualFrameworkActions(DataObjectBase parent, bool isTemporary)
		{
			// The flag is set before Init, so it survives a failing Init.
			VisualFrameworkActions visualFrameworkActions = _factoryVisualFramework.CreateVisualFrameworkActions(parent);

			if( visualFrameworkActions != null )
			{
				_factoryInUseVisualFramework = true;

				visualFrameworkActions.Init( _repository, isTemporary );
			}

			return visualFrameworkActions;
		}

		/// <summary>
		/// Creates the VisualFrameworkActionHistory.
		/// </summary>
		/// <param name="repository">The Repository that owns the object.</param>
		/// <param name="parent">The owning parent.</param>
		/// <returns>A VisualFrameworkActionHistory object</returns>
		internal VisualFrameworkActionHistory CreateVisualFrameworkActionHistory(Repository repository,
			DataObjectBase parent)
		{
			// The flag is set only after Init returns.
			VisualFrameworkActionHistory visualFrameworkActionHistory = _factoryVisualFramework.CreateVisualFrameworkActionHistory( parent );

			if( visualFrameworkActionHistory != null )
			{
				visualFrameworkActionHistory.Init( repository );

				_factoryInUseVisualFramework = true;
			}

			return visualFrameworkActionHistory;
		}

		/// <summary>
		/// Creates the VisualFrameworkActionHistories.
		/// </summary>
		/// <param name="repository">The Repository that owns the object.</param>
		/// <param name="parent">The owning parent.</param>
		/// <returns>A VisualFrameworkActionHistories object</returns>
		internal VisualFrameworkActionHistories CreateVisualFrameworkActionHistories(Repository repository,
			DataObjectBase parent)
		{
			// The parent is supplied to Init, not to the sub-factory.
			VisualFrameworkActionHistories visualFrameworkActionHistories = _factoryVisualFramework.CreateVisualFrameworkActionHistories();

			if( visualFrameworkActionHistories != null )
			{
				visualFrameworkActionHistories.Init( repository, parent );

				_factoryInUseVisualFramework = true;
			}

			return visualFrameworkActionHistories;
		}

		/// <summary>
		/// Creates the VisualFrameworkIconSubsystemLink.
		/// </summary>
		/// <param name="id">The Id of the VisualFrameworkIconSubsystemLink.</param>
		/// <returns>A VisualFrameworkIconSubsystemLink object</returns>
		internal VisualFrameworkIconSubsystemLink CreateVisualFrameworkIconSubsystemLink(ObjectId id)
		{
			// The flag is set only when the cache runs this delegate and the sub-factory returns
			// non-null.
			return _repository.Cache.GetOrAddObject( id,
				delegate()
				{
					VisualFrameworkIconSubsystemLink visualFrameworkIconSubsystemLink = _factoryVisualFramework.CreateVisualFrameworkIconSubsystemLink();

					if( visualFrameworkIconSubsystemLink != null )
					{
						_factoryInUseVisualFramework = true;

						visualFrameworkIconSubsystemLink.Init( _repository, id );
					}

					return visualFrameworkIconSubsystemLink;
				}, true );
		}

		/// <summary>
		/// Creates the VisualFrameworkIconSubsystemLinks.
		/// </summary>
		/// <param name="parent">The owning parent.</param>
		/// <param name="isTemporary">Indicates if is temporary.</param>
		/// <returns>A VisualFrameworkIconSubsystemLinks object</returns>
		internal VisualFrameworkIconSubsystemLinks CreateVisualFrameworkIconSubsystemLinks(DataObjectBase parent, bool isTemporary)
		{
			// The parent goes to the sub-factory, and the temporary flag goes to Init.
			VisualFrameworkIconSubsystemLinks visualFrameworkIconSubsystemLinks = _factoryVisualFramework.CreateVisualFrameworkIconSubsystemLinks(parent);

			if( visualFrameworkIconSubsystemLinks != null )
			{
				_factoryInUseVisualFramework = true;

				visualFrameworkIconSubsystemLinks.Init( _repository, isTemporary );
			}

			return visualFrameworkIconSubsystemLinks;
		}

		/// <summary>
		/// Creates the VisualFrameworkIconSubsystemLinkHistory.
		/// </summary>
		/// <param name="repository">The Repository that owns the object.</param>
		/// <param name="parent">The owning parent.</param>
		/// <returns>A VisualFrameworkIconSubsystemLinkHistory object</returns>
		internal VisualFrameworkIconSubsystemLinkHistory CreateVisualFrameworkIconSubsystemLinkHistory(Repository repository,
			DataObjectBase parent)
		{
			// The caller's repository is used. The flag follows Init.
			VisualFrameworkIconSubsystemLinkHistory visualFrameworkIconSubsystemLinkHistory = _factoryVisualFramework.CreateVisualFrameworkIconSubsystemLinkHistory( parent );

			if( visualFrameworkIconSubsystemLinkHistory != null )
			{
				visualFrameworkIconSubsystemLinkHistory.Init( repository );

				_factoryInUseVisualFramework = true;
			}

			return visualFrameworkIconSubsystemLinkHistory;
		}

		/// <summary>
		/// Creates the VisualFrameworkIconSubsystemLinkHistories.
		/// </summary>
		/// <param name="repository">The Repository that owns the object.</param>
		/// <param name="parent">The owning parent.</param>
		/// <returns>A VisualFrameworkIconSubsystemLinkHistories object</returns>
		internal VisualFrameworkIconSubsystemLinkHistories CreateVisualFrameworkIconSubsystemLinkHistories(Repository repository,
			DataObjectBase parent)
		{
			// A parentless creation, with the parent given to Init.
			VisualFrameworkIconSubsystemLinkHistories visualFrameworkIconSubsystemLinkHistories = _factoryVisualFramework.CreateVisualFrameworkIconSubsystemLinkHistories();

			if( visualFrameworkIconSubsystemLinkHistories != null )
			{
				visualFrameworkIconSubsystemLinkHistories.Init( repository, parent );

				_factoryInUseVisualFramework = true;
			}

			return visualFrameworkIconSubsystemLinkHistories;
		}

		/// <summary>
		/// Creates the VisualFrameworkMainMenu.
		/// </summary>
		/// <param name="id">The Id of the VisualFrameworkMainMenu.</param>
		/// <returns>A VisualFrameworkMainMenu object</returns>
		internal VisualFrameworkMainMenu CreateVisualFrameworkMainMenu(ObjectId id)
		{
			// Cached by id, and the flag is set only inside the delegate.
			return _repository.Cache.GetOrAddObject( id,
				delegate()
				{
					VisualFrameworkMainMenu visualFrameworkMainMenu = _factoryVisualFramework.CreateVisualFrameworkMainMenu();

					if( visualFrameworkMainMenu != null )
					{
						_factoryInUseVisualFramework = true;

						visualFrameworkMainMenu.Init( _repository, id );
					}

					return visualFrameworkMainMenu;
				}, true );
		}

		/// <summary>
		/// Creates the VisualFrameworkMainMenus.
		/// </summary>
		/// <param name="parent">The owning parent.</param>
		/// <param name="isTemporary">Indicates if is temporary.</param>
		/// <returns>A VisualFrameworkMainMenus object</returns>
		internal VisualFrameworkMainMenus CreateVisualFrameworkMainMenus(DataObjectBase parent, bool isTemporary)
		{
			// The flag is set before Init.
			VisualFrameworkMainMenus visualFrameworkMainMenus = _factoryVisualFramework.CreateVisualFrameworkMainMenus(parent);

			if( visualFrameworkMainMenus != null )
			{
				_factoryInUseVisualFramework = true;

				visualFrameworkMainMenus.Init( _repository, isTemporary );
			}

			return visualFrameworkMainMenus;
		}

		/// <summary>
		/// Creates the VisualFrameworkMainMenuHistory.
		/// </summary>
		/// <param name="repository">The Repository that owns the object.</param>
		/// <param name="parent">The owning parent.</param>
		/// <returns>A VisualFrameworkMainMenuHistory object</returns>
		internal VisualFrameworkMainMenuHistory CreateVisualFrameworkMainMenuHistory(Repository repository,
			DataObjectBase parent)
		{
			// Init runs first with the caller's repository, and then the flag is set.
			VisualFrameworkMainMenuHistory visualFrameworkMainMenuHistory = _factoryVisualFramework.CreateVisualFrameworkMainMenuHistory( parent );

			if( visualFrameworkMainMenuHistory != null )
			{
				visualFrameworkMainMenuHistory.Init( repository );

				_factoryInUseVisualFramework = true;
			}

			return visualFrameworkMainMenuHistory;
		}

		/// <summary>
		/// Creates the VisualFrameworkMainMenuHistories.
		/// </summary>
		/// <param name="repository">The Repository that owns the object.</param>
		/// <param name="parent">The owning parent.</param>
		/// <returns>A VisualFrameworkMainMenuHistories object</returns>
		internal VisualFrameworkMainMenuHistories CreateVisualFrameworkMainMenuHistories(Repository repository,
			DataObjectBase parent)
		{
			// The parent reaches the collection through Init.
			VisualFrameworkMainMenuHistories visualFrameworkMainMenuHistories = _factoryVisualFramework.CreateVisualFrameworkMainMenuHistories();

			if( visualFrameworkMainMenuHistories != null )
			{
				visualFrameworkMainMenuHistories.Init( repository, parent );

				_factoryInUseVisualFramework = true;
			}

			return visualFrameworkMainMenuHistories;
		}

		/// <summary>
		/// Creates the VisualFrameworkMenu.
		/// </summary>
		/// <param name="id">The Id of the VisualFrameworkMenu.</param>
		/// <returns>A VisualFrameworkMenu object</returns>
		internal VisualFrameworkMenu CreateVisualFrameworkMenu(ObjectId id)
		{
			// The delegate skips the flag and Init when the sub-factory returns null.
			return _repository.Cache.GetOrAddObject( id,
				delegate()
				{
					VisualFrameworkMenu visualFrameworkMenu = _factoryVisualFramework.CreateVisualFrameworkMenu();

					if( visualFrameworkMenu != null )
					{
						_factoryInUseVisualFramework = true;

						visualFrameworkMenu.Init( _repository, id );
					}

					return visualFrameworkMenu;
				}, true );
		}

		/// <summary>
		/// Creates the VisualFrameworkMenus.
		/// </summary>
		/// <param name="parent">The owning parent.</param>
		/// <param name="isTemporary">Indicates if is temporary.</param>
		/// <returns>A VisualFrameworkMenus object</returns>
		internal VisualFrameworkMenus CreateVisualFrameworkMenus(DataObjectBase parent, bool isTemporary)
		{
			// The parent goes to the sub-factory, and the flag is set ahead of Init.
			VisualFrameworkMenus visualFrameworkMenus = _factoryVisualFramework.CreateVisualFrameworkMenus(parent);

			if( visualFrameworkMenus != null )
			{
				_factoryInUseVisualFramework = true;

				visualFrameworkMenus.Init( _repository, isTemporary );
			}

			return visualFrameworkMenus;
		}

		/// <summary>
		/// Creates the VisualFrameworkMenuHistory.
		/// </summary>
		/// <param name="repository">The Repository that owns the object.</param>
		/// <param name="parent">The owning parent.</param>
		/// <returns>A VisualFrameworkMenuHistory object</returns>
		internal VisualFrameworkMenuHistory CreateVisualFrameworkMenuHistory(Repository repository,
			DataObjectBase parent)
		{
			// The flag is set only once Init has returned.
			VisualFrameworkMenuHistory visualFrameworkMenuHistory = _factoryVisualFramework.CreateVisualFrameworkMenuHistory( parent );

			if( visualFrameworkMenuHistory != null )
			{
				visualFrameworkMenuHistory.Init( repository );

				_factoryInUseVisualFramework = true;
			}

			return visualFrameworkMenuHistory;
		}

		/// <summary>
		/// Creates the VisualFrameworkMenuHistories.
		/// </summary>
		/// <param name="repository">The Repository that owns the object.</param>
		/// <param name="parent">The owning parent.</param>
		/// <returns>A VisualFrameworkMenuHistories object</returns>
		internal VisualFrameworkMenuHistories CreateVisualFrameworkMenuHistories(Repository repository,
			DataObjectBase parent)
		{
			// The parent is attached via Init.
			VisualFrameworkMenuHistories visualFrameworkMenuHistories = _factoryVisualFramework.CreateVisualFrameworkMenuHistories();

			if( visualFrameworkMenuHistories != null )
			{
				visualFrameworkMenuHistories.Init( repository, parent );

				_factoryInUseVisualFramework = true;
			}

			return visualFrameworkMenuHistories;
		}

		/// <summary>
		/// Creates the VisualFrameworkMenuAction.
		/// </summary>
		/// <param name="id">The Id of the VisualFrameworkMenuAction.</param>
		/// <returns>A VisualFrameworkMenuAction object</returns>
		internal VisualFrameworkMenuAction CreateVisualFrameworkMenuAction(ObjectId id)
		{
			// Cached by id. The flag changes only when the delegate runs.
			return _repository.Cache.GetOrAddObject( id,
				delegate()
				{
					VisualFrameworkMenuAction visualFrameworkMenuAction = _factoryVisualFramework.CreateVisualFrameworkMenuAction();

					if( visualFrameworkMenuAction != null )
					{
						_factoryInUseVisualFramework = true;

						visualFrameworkMenuAction.Init( _repository, id );
					}

					return visualFrameworkMenuAction;
				}, true );
		}

		/// <summary>
		/// Creates the VisualFrameworkMenuActions.
		/// </summary>
		/// <param name="parent">The owning parent.</param>
		/// <param name="isTemporary">Indicates if is temporary.</param>
		/// <returns>A VisualFrameworkMenuActions object</returns>
		internal VisualFrameworkMenuActions CreateVisualFrameworkMenuActions(DataObjectBase parent, bool isTemporary)
		{
			// The flag is set before Init.
			VisualFrameworkMenuActions visualFrameworkMenuActions = _factoryVisualFramework.CreateVisualFrameworkMenuActions(parent);

			if( visualFrameworkMenuActions != null )
			{
				_factoryInUseVisualFramework = true;

				visualFrameworkMenuActions.Init( _repository, isTemporary );
			}

			return visualFrameworkMenuActions;
		}

		/// <summary>
		/// Creates the VisualFrameworkMenuActionHistory.
		/// </summary>
		/// <param name="repository">The Repository that owns the object.</param>
		/// <param name="parent">The owning parent.</param>
		/// <returns>A VisualFrameworkMenuActionHistory object</returns>
		internal VisualFrameworkMenuActionHistory CreateVisualFrameworkMenuActionHistory(Repository repository,
			DataObjectBase parent)
		{
			// The caller's repository is used, and the flag is set after Init.
			VisualFrameworkMenuActionHistory visualFrameworkMenuActionHistory = _factoryVisualFramework.CreateVisualFrameworkMenuActionHistory( parent );

			if( visualFrameworkMenuActionHistory != null )
			{
				visualFrameworkMenuActionHistory.Init( repository );

				_factoryInUseVisualFramework = true;
			}

			return visualFrameworkMenuActionHistory;
		}

		/// <summary>
		/// Creates the VisualFrameworkMenuActionHistories.
		/// </summary>
		/// <param name="repository">The Repository that owns the object.</param>
		/// <param name="parent">The owning parent.</param>
		/// <returns>A VisualFrameworkMenuActionHistories object</returns>
		internal VisualFrameworkMenuActionHistories CreateVisualFrameworkMenuActionHistories(Repository repository,
			DataObjectBase parent)
		{
			// The parent is supplied only through Init.
			VisualFrameworkMenuActionHistories visualFrameworkMenuActionHistories = _factoryVisualFramework.CreateVisualFrameworkMenuActionHistories();

			if( visualFrameworkMenuActionHistories != null )
			{
				visualFrameworkMenuActionHistories.Init( repository, parent );

				_factoryInUseVisualFramework = true;
			}

			return visualFrameworkMenuActionHistories;
		}

		/// <summary>
		/// Creates the VisualFrameworkMenuItem.
		/// </summary>
		/// <param name="id">The Id of the VisualFrameworkMenuItem.</param>
		/// <returns>A VisualFrameworkMenuItem object</returns>
		internal VisualFrameworkMenuItem CreateVisualFrameworkMenuItem(ObjectId id)
		{
			// The flag and Init apply only to a non-null instance built inside the cache delegate.
			return _repository.Cache.GetOrAddObject( id,
				delegate()
				{
					VisualFrameworkMenuItem visualFrameworkMenuItem = _factoryVisualFramework.CreateVisualFrameworkMenuItem();

					if( visualFrameworkMenuItem != null )
					{
						_factoryInUseVisualFramework = true;

						visualFrameworkMenuItem.Init( _repository, id );
					}

					return visualFrameworkMenuItem;
				}, true );
		}

		/// <summary>
		/// Creates the VisualFrameworkMenuItems.
		/// </summary>
		/// <param name="parent">The owning parent.</param>
		/// <param name="isTemporary">Indicates if is temporary.</param>
		/// <returns>A VisualFrameworkMenuItems object</returns>
		internal VisualFrameworkMenuItems CreateVisualFrameworkMenuItems(DataObjectBase parent, bool isTemporary)
		{
			// The parent goes to the sub-factory, and the flag is set before Init.
			VisualFrameworkMenuItems visualFrameworkMenuItems = _factoryVisualFramework.CreateVisualFrameworkMenuItems(parent);

			if( visualFrameworkMenuItems != null )
			{
				_factoryInUseVisualFramework = true;

				visualFrameworkMenuItems.Init( _repository, isTemporary );
			}

			return visualFrameworkMenuItems;
		}

		/// <summary>
		/// Creates the VisualFrameworkMenuItemHistory.
		/// </summary>
		/// <param name="repository">The Repository that owns the object.</param>
		/// <param name="parent">The owning parent.</param>
		/// <returns>A VisualFrameworkMenuItemHistory object</returns>
		internal VisualFrameworkMenuItemHistory CreateVisualFrameworkMenuItemHistory(Repository repository,
			DataObjectBase parent)
		{
			// The flag follows a successful Init.
			VisualFrameworkMenuItemHistory visualFrameworkMenuItemHistory = _factoryVisualFramework.CreateVisualFrameworkMenuItemHistory( parent );

			if( visualFrameworkMenuItemHistory != null )
			{
				visualFrameworkMenuItemHistory.Init( repository );

				_factoryInUseVisualFramework = true;
			}

			return visualFrameworkMenuItemHistory;
		}

		/// <summary>
		/// Creates the VisualFrameworkMenuItemHistories.
		/// </summary>
		/// <param name="repository">The Repository that owns the object.</param>
		/// <param name="parent">The owning parent.</param>
		/// <returns>A VisualFrameworkMenuItemHistories object</returns>
		internal VisualFrameworkMenuItemHistories CreateVisualFrameworkMenuItemHistories(Repository repository,
			DataObjectBase parent)
		{
			// A parentless creation, with the parent given to Init.
			VisualFrameworkMenuItemHistories visualFrameworkMenuItemHistories = _factoryVisualFramework.CreateVisualFrameworkMenuItemHistories();

			if( visualFrameworkMenuItemHistories != null )
			{
				visualFrameworkMenuItemHistories.Init( repository, parent );

				_factoryInUseVisualFramework = true;
			}

			return visualFrameworkMenuItemHistories;
		}

		/// <summary>
		/// Creates the VisualFrameworkMenuItemAction.
		/// </summary>
		/// <param name="id">The Id of the VisualFrameworkMenuItemAction.</param>
		/// <returns>A VisualFrameworkMenuItemAction object</returns>
		internal VisualFrameworkMenuItemAction CreateVisualFrameworkMenuItemAction(ObjectId id)
		{
			// Cached by id, and the flag is set only inside the delegate.
			return _repository.Cache.GetOrAddObject( id,
				delegate()
				{
					VisualFrameworkMenuItemAction visualFrameworkMenuItemAction = _factoryVisualFramework.CreateVisualFrameworkMenuItemAction();

					if( visualFrameworkMenuItemAction != null )
					{
						_factoryInUseVisualFramework = true;

						visualFrameworkMenuItemAction.Init( _repository, id );
					}

					return visualFrameworkMenuItemAction;
				}, true );
		}

		/// <summary>
		/// Creates the VisualFrameworkMenuItemActions.
		/// </summary>
		/// <param name="parent">The owning parent.</param>
		/// <param name="isTemporary">Indicates if is temporary.</param>
		/// <returns>A VisualFrameworkMenuItemActions object</returns>
		internal VisualFrameworkMenuItemActions CreateVisualFrameworkMenuItemActions(DataObjectBase parent, bool isTemporary)
		{
			// The flag is set before Init.
			VisualFrameworkMenuItemActions visualFrameworkMenuItemActions = _factoryVisualFramework.CreateVisualFrameworkMenuItemActions(parent);

			if( visualFrameworkMenuItemActions != null )
			{
				_factoryInUseVisualFramework = true;

				visualFrameworkMenuItemActions.Init( _repository, isTemporary );
			}

			return visualFrameworkMenuItemActions;
		}

		/// <summary>
		/// Creates the VisualFrameworkMenuItemActionHistory.
		/// </summary>
		/// <param name="repository">The Repository that owns the object.</param>
		/// <param name="parent">The owning parent.</param>
		/// <returns>A VisualFrameworkMenuItemActionHistory object</returns>
		internal VisualFrameworkMenuItemActionHistory CreateVisualFrameworkMenuItemActionHistory(Repository repository,
			DataObjectBase parent)
		{
			// Init runs before the flag.
			VisualFrameworkMenuItemActionHistory visualFrameworkMenuItemActionHistory = _factoryVisualFramework.CreateVisualFrameworkMenuItemActionHistory( parent );

			if( visualFrameworkMenuItemActionHistory != null )
			{
				visualFrameworkMenuItemActionHistory.Init( repository );

				_factoryInUseVisualFramework = true;
			}

			return visualFrameworkMenuItemActionHistory;
		}

		/// <summary>
		/// Creates the VisualFrameworkMenuItemActionHistories.
		/// </summary>
		/// <param name="repository">The Repository that owns the object.</param>
		/// <param name="parent">The owning parent.</param>
		/// <returns>A VisualFrameworkMenuItemActionHistories object</returns>
		internal VisualFrameworkMenuItemActionHistories CreateVisualFrameworkMenuItemActionHistories(Repository repository,
			DataObjectBase parent)
		{
			// The parent is attached via Init.
			VisualFrameworkMenuItemActionHistories visualFrameworkMenuItemActionHistories = _factoryVisualFramework.CreateVisualFrameworkMenuItemActionHistories();

			if( visualFrameworkMenuItemActionHistories != null )
			{
				visualFrameworkMenuItemActionHistories.Init( repository, parent );

				_factoryInUseVisualFramework = true;
			}

			return visualFrameworkMenuItemActionHistories;
		}
        #endregion

        #region Project Methods

		/// <summary>
		/// Creates the VisualFrameworkPreferredRole.
		/// </summary>
		/// <param name="id">The Id of the VisualFrameworkPreferredRole.</param>
		/// <returns>A VisualFrameworkPreferredRole object</returns>
		internal VisualFrameworkPreferredRole CreateVisualFrameworkPreferredRole(ObjectId id)
		{
			// Although the type name starts with VisualFramework, this creator uses
			// _factoryProject and sets _factoryInUseProject.
			return _repository.Cache.GetOrAddObject( id,
				delegate()
				{
					VisualFrameworkPreferredRole visualFrameworkPreferredRole = _factoryProject.CreateVisualFrameworkPreferredRole();

					if( visualFrameworkPreferredRole != null )
					{
						_factoryInUseProject = true;

						visualFrameworkPreferredRole.Init( _repository, id );
					}

					return visualFrameworkPreferredRole;
				}, true );
		}

		/// <summary>
		/// Creates the VisualFrameworkPreferredRoles.
		/// </summary>
		/// <param name="parent">The owning parent.</param>
		/// <param name="isTemporary">Indicates if is temporary.</param>
		/// <returns>A VisualFrameworkPreferredRoles object</returns>
		internal VisualFrameworkPreferredRoles CreateVisualFrameworkPreferredRoles(DataObjectBase parent, bool isTemporary)
		{
			// The parent goes to _factoryProject, and _factoryInUseProject is set before Init.
			VisualFrameworkPreferredRoles visualFrameworkPreferredRoles = _factoryProject.CreateVisualFrameworkPreferredRoles(parent);

			if( visualFrameworkPreferredRoles != null )
			{
				_factoryInUseProject = true;

				visualFrameworkPreferredRoles.Init( _repository, isTemporary );
			}

			return visualFrameworkPreferredRoles;
		}

		/// <summary>
		/// Creates the VisualFrameworkPreferredRoleHistory.
		/// </summary>
		/// <param name="repository">The Repository that owns the object.</param>
		/// <param name="parent">The owning parent.</param>
		/// <returns>A VisualFrameworkPreferredRoleHistory object</returns>
		internal VisualFrameworkPreferredRoleHistory CreateVisualFrameworkPreferredRoleHistory(Repository repository,
			DataObjectBase parent)
		{
			// The caller's repository is used, and _factoryInUseProject is set only after Init.
			VisualFrameworkPreferredRoleHistory visualFrameworkPreferredRoleHistory = _factoryProject.CreateVisualFrameworkPreferredRoleHistory( parent );

			if( visualFrameworkPreferredRoleHistory != null )
			{
				visualFrameworkPreferredRoleHistory.Init( repository );

				_factoryInUseProject = true;
			}

			return visualFrameworkPreferredRoleHistory;
		}

		/// <summary>
		/// Creates the VisualFrameworkPreferredRoleHistories.
		/// </summary>
		/// <param name="repository">The Repository that owns the object.</param>
		/// <param name="parent">The owning parent.</param>
		/// <returns>A VisualFrameworkPreferredRoleHistories object</returns>
		internal VisualFrameworkPreferredRoleHistories CreateVisualFrameworkPreferredRoleHistories(Repository repository,
			DataObjectBase parent)
		{
			// The parent is supplied through Init, after a parentless creation.
			VisualFrameworkPreferredRoleHistories visualFrameworkPreferredRoleHistories = _factoryProject.CreateVisualFrameworkPreferredRoleHistories();

			if( visualFrameworkPreferredRoleHistories != null )
			{
				visualFrameworkPreferredRoleHistories.Init( repository, parent );

				_factoryInUseProject = true;
			}

			return visualFrameworkPreferredRoleHistories;
		}
        
		#endregion

		#region Security Methods

		/// <summary>
		/// Creates the VisualFrameworkRegisterredRolePermission.
		/// </summary>
		/// <param name="id">The Id of the VisualFrameworkRegisterredRolePermission.</param>
		/// <returns>A VisualFrameworkRegisterredRolePermission object</returns>
		internal VisualFrameworkRegisterredRolePermission CreateVisualFrameworkRegisterredRolePermission(ObjectId id)
		{
			// This creator uses _factorySecurity and sets _factoryInUseSecurity, only when the
			// cache runs the delegate and gets a non-null result.
			return _repository.Cache.GetOrAddObject( id,
				delegate()
				{
					VisualFrameworkRegisterredRolePermission visualFrameworkRegisterredRolePermission = _factorySecurity.CreateVisualFrameworkRegisterredRolePermission();

					if( visualFrameworkRegisterredRolePermission != null )
					{
						_factoryInUseSecurity = true;

						visualFrameworkRegisterredRolePermission.Init( _repository, id );
					}

					return visualFrameworkRegisterredRolePermission;
				}, true );
		}

		/// <summary>
		/// Creates the VisualFrameworkRegisterredRolePermissions.
		/// </summary>
		/// <param name="parent">The owning parent.</param>
		/// <param name="isTemporary">Indicates if is temporary.</param>
		/// <returns>A VisualFrameworkRegisterredRolePermissions object</returns>
		internal VisualFrameworkRegisterredRolePermissions CreateVisualFrameworkRegisterredRolePermissions(DataObjectBase parent, bool isTemporary)
		{
			// The parent goes to _factorySecurity, and the flag is set before Init.
			VisualFrameworkRegisterredRolePermissions visualFrameworkRegisterredRolePermissions = _factorySecurity.CreateVisualFrameworkRegisterredRolePermissions(parent);

			if( visualFrameworkRegisterredRolePermissions != null )
			{
				_factoryInUseSecurity = true;

				visualFrameworkRegisterredRolePermissions.Init( _repository, isTemporary );
			}

			return visualFrameworkRegisterredRolePermissions;
		}

		/// <summary>
		/// Creates the VisualFrameworkRegisterredRolePermissionHistory.
		/// </summary>
		/// <param name="repository">The Repository that owns the object.</param>
		/// <param name="parent">The owning parent.</param>
		/// <returns>A VisualFrameworkRegisterredRolePermissionHistory object</returns>
		internal VisualFrameworkRegisterredRolePermissionHistory CreateVisualFrameworkRegisterredRolePermissionHistory(Repository repository,
			DataObjectBase parent)
		{
			// The caller's repository is used, and _factoryInUseSecurity is set only after Init.
			VisualFrameworkRegisterredRolePermissionHistory visualFrameworkRegisterredRolePermissionHistory = _factorySecurity.CreateVisualFrameworkRegisterredRolePermissionHistory( parent );

			if( visualFrameworkRegisterredRolePermissionHistory != null )
			{
				visualFrameworkRegisterredRolePermissionHistory.Init( repository );

				_factoryInUseSecurity = true;
			}

			return visualFrameworkRegisterredRolePermissionHistory;
		}

		/// <summary>
		/// Creates the VisualFrameworkRegisterredRolePermissionHistories.
		/// </summary>
		/// <param name="repository">The Repository that owns the object.</param>
		/// <param name="parent">The owning parent.</param>
		/// <returns>A VisualFrameworkRegisterredRolePermissionHistories object</returns>
		internal VisualFrameworkRegisterredRolePermissionHistories CreateVisualFrameworkRegisterredRolePermissionHistories(Repository repository,
			DataObjectBase parent)
		{
			// The parent reaches the collection only through Init.
			VisualFrameworkRegisterredRolePermissionHistories visualFrameworkRegisterredRolePermissionHistories = _factorySecurity.CreateVisualFrameworkRegisterredRolePermissionHistories();

			if( visualFrameworkRegisterredRolePermissionHistories != null )
			{
				visualFrameworkRegisterredRolePermissionHistories.Init( repository, parent );

				_factoryInUseSecurity = true;
			}

			return visualFrameworkRegisterredRolePermissionHistories;
		}
        
		#endregion

		#region Project Methods

		/// <summary>
		/// Creates the VisualFrameworkRole.
		/// </summary>
		/// <param name="id">The Id of the VisualFrameworkRole.</param>
		/// <returns>A VisualFrameworkRole object</returns>
		internal VisualFrameworkRole CreateVisualFrameworkRole(ObjectId id)
		{
			// Uses _factoryProject. The flag is set only inside the cache delegate for a non-null
			// instance.
			return _repository.Cache.GetOrAddObject( id,
				delegate()
				{
					VisualFrameworkRole visualFrameworkRole = _factoryProject.CreateVisualFrameworkRole();

					if( visualFrameworkRole != null )
					{
						_factoryInUseProject = true;

						visualFrameworkRole.Init( _repository, id );
					}

					return visualFrameworkRole;
				}, true );
		}

		/// <summary>
		/// Creates the VisualFrameworkRoles.
		/// </summary>
		/// <param name="parent">The owning parent.</param>
		/// <param name="isTemporary">Indicates if is temporary.</param>
		/// <returns>A VisualFrameworkRoles object</returns>
		internal VisualFrameworkRoles CreateVisualFrameworkRoles(DataObjectBase parent, bool isTemporary)
		{
			// The flag is set before Init, so it stays set if Init throws.
			VisualFrameworkRoles visualFrameworkRoles = _factoryProject.CreateVisualFrameworkRoles(parent);

			if( visualFrameworkRoles != null )
			{
				_factoryInUseProject = true;

				visualFrameworkRoles.Init( _repository, isTemporary );
			}

			return visualFrameworkRoles;
		}

		/// <summary>
		/// Creates the VisualFrameworkRoleHistory.
		/// </summary>
		/// <param name="repository">The Repository that owns the object.</param>
		/// <param name="parent">The owning parent.</param>
		/// <returns>A VisualFrameworkRoleHistory object</returns>
		internal VisualFrameworkRoleHistory CreateVisualFrameworkRoleHistory(Repository repository,
			DataObjectBase parent)
		{
			// Init runs first, then _factoryInUseProject is set.
			VisualFrameworkRoleHistory visualFrameworkRoleHistory = _factoryProject.CreateVisualFrameworkRoleHistory( parent );

			if( visualFrameworkRoleHistory != null )
			{
				visualFrameworkRoleHistory.Init( repository );

				_factoryInUseProject = true;
			}

			return visualFrameworkRoleHistory;
		}

		/// <summary>
		/// Creates the VisualFrameworkRoleHistories.
		/// </summary>
		/// <param name="repository">The Repository that owns the object.</param>
		/// <param name="parent">The owning parent.</param>
		/// <returns>A VisualFrameworkRoleHistories object</returns>
		internal VisualFrameworkRoleHistories CreateVisualFrameworkRoleHistories(Repository repository,
			DataObjectBase parent)
		{
			// The parent is attached via Init.
			VisualFrameworkRoleHistories visualFrameworkRoleHistories = _factoryProject.CreateVisualFrameworkRoleHistories();

			if( visualFrameworkRoleHistories != null )
			{
				visualFrameworkRoleHistories.Init( repository, parent );

				_factoryInUseProject = true;
			}

			return visualFrameworkRoleHistories;
		}

		/// <summary>
		/// Creates the VisualFrameworkRoleAuthorizationObject.
		/// </summary>
		/// <param name="id">The Id of the VisualFrameworkRoleAuthorizationObject.</param>
		/// <returns>A VisualFrameworkRoleAuthorizationObject object</returns>
		internal VisualFrameworkRoleAuthorizationObject CreateVisualFrameworkRoleAuthorizationObject(ObjectId id)
		{
			// Cached by id on _factoryProject. A null instance skips the flag and Init.
			return _repository.Cache.GetOrAddObject( id,
				delegate()
				{
					VisualFrameworkRoleAuthorizationObject visualFrameworkRoleAuthorizationObject = _factoryProject.CreateVisualFrameworkRoleAuthorizationObject();

					if( visualFrameworkRoleAuthorizationObject != null )
					{
						_factoryInUseProject = true;

						visualFrameworkRoleAuthorizationObject.Init( _repository, id );
					}

					return visualFrameworkRoleAuthorizationObject;
				}, true );
		}

		/// <summary>
		/// Creates the VisualFrameworkRoleAuthorizationObjects.
		/// </summary>
		/// <param name="parent">The owning parent.</param>
		/// <param name="isTemporary">Indicates if is temporary.</param>
		/// <returns>A VisualFrameworkRoleAuthorizationObjects object</returns>
		internal VisualFrameworkRoleAuthorizationObjects CreateVisualFrameworkRoleAuthorizationObjects(DataObjectBase parent, bool isTemporary)
		{
			// The parent goes to the sub-factory, and the flag is set before Init.
			VisualFrameworkRoleAuthorizationObjects visualFrameworkRoleAuthorizationObjects = _factoryProject.CreateVisualFrameworkRoleAuthorizationObjects(parent);

			if( visualFrameworkRoleAuthorizationObjects != null )
			{
				_factoryInUseProject = true;

				visualFrameworkRoleAuthorizationObjects.Init( _repository, isTemporary );
			}

			return visualFrameworkRoleAuthorizationObjects;
		}

		/// <summary>
		/// Creates the VisualFrameworkRoleAuthorizationObjectHistory.
		/// </summary>
		/// <param name="repository">The Repository that owns the object.</param>
		/// <param name="parent">The owning parent.</param>
		/// <returns>A VisualFrameworkRoleAuthorizationObjectHistory object</returns>
		internal VisualFrameworkRoleAuthorizationObjectHistory CreateVisualFrameworkRoleAuthorizationObjectHistory(Repository repository,
			DataObjectBase parent)
		{
			// The flag is set only after Init returns.
			VisualFrameworkRoleAuthorizationObjectHistory visualFrameworkRoleAuthorizationObjectHistory = _factoryProject.CreateVisualFrameworkRoleAuthorizationObjectHistory( parent );

			if( visualFrameworkRoleAuthorizationObjectHistory != null )
			{
				visualFrameworkRoleAuthorizationObjectHistory.Init( repository );

				_factoryInUseProject = true;
			}

			return visualFrameworkRoleAuthorizationObjectHistory;
		}

		/// <summary>
		/// Creates the VisualFrameworkRoleAuthorizationObjectHistories.
		/// </summary>
		/// <param name="repository">The Repository that owns the object.</param>
		/// <param name="parent">The owning parent.</param>
		/// <returns>A VisualFrameworkRoleAuthorizationObjectHistories object</returns>
		internal VisualFrameworkRoleAuthorizationObjectHistories CreateVisualFrameworkRoleAuthorizationObjectHistories(Repository repository,
			DataObjectBase parent)
		{
			// A parentless creation, with the parent given to Init.
			VisualFrameworkRoleAuthorizationObjectHistories visualFrameworkRoleAuthorizationObjectHistories = _factoryProject.CreateVisualFrameworkRoleAuthorizationObjectHistories();

			if( visualFrameworkRoleAuthorizationObjectHistories != null )
			{
				visualFrameworkRoleAuthorizationObjectHistories.Init( repository, parent );

				_factoryInUseProject = true;
			}

			return visualFrameworkRoleAuthorizationObjectHistories;
		}

		/// <summary>
		/// Creates the VisualFrameworkRolePermission.
		/// </summary>
		/// <param name="id">The Id of the VisualFrameworkRolePermission.</param>
		/// <returns>A VisualFrameworkRolePermission object</returns>
		internal VisualFrameworkRolePermission CreateVisualFrameworkRolePermission(ObjectId id)
		{
			// Cached by id, and the flag is set only when the delegate runs.
			return _repository.Cache.GetOrAddObject( id,
				delegate()
				{
					VisualFrameworkRolePermission visualFrameworkRolePermission = _factoryProject.CreateVisualFrameworkRolePermission();

					if( visualFrameworkRolePermission != null )
					{
						_factoryInUseProject = true;

						visualFrameworkRolePermission.Init( _repository, id );
					}

					return visualFrameworkRolePermission;
				}, true );
		}

		/// <summary>
		/// Creates the VisualFrameworkRolePermissions.
		/// </summary>
		/// <param name="parent">The owning parent.</param>
		/// <param name="isTemporary">Indicates if is temporary.</param>
		/// <returns>A VisualFrameworkRolePermissions object</returns>
		internal VisualFrameworkRolePermissions CreateVisualFrameworkRolePermissions(DataObjectBase parent, bool isTemporary)
		{
			// The flag is set before Init.
			VisualFrameworkRolePermissions visualFrameworkRolePermissions = _factoryProject.CreateVisualFrameworkRolePermissions(parent);

			if( visualFrameworkRolePermissions != null )
			{
				_factoryInUseProject = true;

				visualFrameworkRolePermissions.Init( _repository, isTemporary );
			}

			return visualFrameworkRolePermissions;
		}

		/// <summary>
		/// Creates the VisualFrameworkRolePermissionHistory.
		/// </summary>
		/// <param name="repository">The Repository that owns the object.</param>
		/// <param name="parent">The owning parent.</param>
		/// <returns>A VisualFrameworkRolePermissionHistory object</returns>
		internal VisualFrameworkRolePermissionHistory CreateVisualFrameworkRolePermissionHistory(Repository repository,
			DataObjectBase parent)
		{
			// The caller's repository is used, and the flag is set after Init.
			VisualFrameworkRolePermissionHistory visualFrameworkRolePermissionHistory = _factoryProject.CreateVisualFrameworkRolePermissionHistory( parent );

			if( visualFrameworkRolePermissionHistory != null )
			{
				visualFrameworkRolePermissionHistory.Init( repository );

				_factoryInUseProject = true;
			}

			return visualFrameworkRolePermissionHistory;
		}

		/// <summary>
		/// Creates the VisualFrameworkRolePermissionHistories.
		/// </summary>
		/// <param name="repository">The Repository that owns the object.</param>
		/// <param name="parent">The owning parent.</param>
		/// <returns>A VisualFrameworkRolePermissionHistories object</returns>
		internal VisualFrameworkRolePermissionHistories CreateVisualFrameworkRolePermissionHistories(Repository repository,
			DataObjectBase parent)
		{
			// The parent is supplied through Init, which runs before the flag is set.
			VisualFrameworkRolePermissionHistories visualFrameworkRolePermissionHistories = _factoryProject.CreateVisualFrameworkRolePermissionHistories();

			if( visualFrameworkRolePermissionHistories != null )
			{
				visualFrameworkRolePermissionHistories.Init( repository, parent );

				_factoryInUseProject = true;
			}

			return visualFrameworkRolePermissionHistories;
		}
        #endregion

		#endregion

		#endregion
    }
}
