/*
 * Adapts one SSO provider assembly to the repository's ISsoProviderInformation interface.
 * GetProviderImplementation finds a core provider and a UI counterpart by reflection.
 * SetUserContext creates them, initializes them with the stored configuration and credentials, and
 * closes and recreates them when the credentials change. Metadata properties read from the loaded
 * UI instance and otherwise fall back to the assembly name or version, the default Sso image, or
 * null. Members, groups and users are converted between core and external types in both
 * directions, and provider exceptions are wrapped in DWCoreSsoProviderException. Provider log
 * events are forwarded to LOG while the instances are loaded.
 */
namespace ZalneZa.Repository.Sso
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Runtime.InteropServices;
	using Typ = System.Tuple<string, System.Type>;
	using Value = System.Tuple<string, string>;
	using AlnoLix.ServerAPI.Database;
	using AlnoLix.Tools;
	using AlnoLix.Tools.Configuration;
	using AlnoLix.Tools.Log;
	using CoreSso = AlnoLix.SsoProvider;
	using SsoMember = AlnoLix.SsoProvider.SsoMember;
	using SsoGroup = AlnoLix.SsoProvider.SsoGroup;
	using SsoUser = AlnoLix.SsoProvider.SsoUser;
	using ExternalMember = Repository.SsoApi.SsoMember;
	using ExternalGroup = Repository.SsoApi.SsoGroup;
	using ExternalUser = Repository.SsoApi.SsoUser;
	using IExternalMessage = Repository.SsoApi.ISsoProviderMessage;
	using IExternalHelp = Repository.SsoApi.ISsoProviderHelp;
	using AlnoLix.Tools.SSO;
	using AlnoLix.LogAPI;
	using AlnoLix.ServerLibrary;

	/// <summary>
	/// Outside its own methods, _provider and _providerUi are either both set or both null, because
	/// a failed load or a failed Init clears every instance field through CloseProvider.
	/// </summary>
	internal sealed class SsoProviderInformationOld: ISsoProviderInformation, IDisposable, ISsoProviderConfiguration
	{
		#region Props...

		/// <summary>
		/// Receives configuration updates from the dialogs; cleared by Dispose.
		/// </summary>
		private SsoProviderManager _manager;
		/// <summary>
		/// The stored provider record: assembly, configuration string and provider type.
		/// Service&lt;SsoProvider&gt; hands it out.
		/// </summary>
		private SsoProvider _data;

		private CoreSso.ISsoProvider _provider;
		/// <summary>
		/// Can be the same object as _provider when the attribute's log property also implements
		/// the core interface; _providerUiLog relates to _providerUi in the same way.
		/// </summary>
		private CoreSso.ISsoProviderLog _providerLog;
		private CoreSso.ISsoProviderUI _providerUi;
		private CoreSso.ISsoProviderLog _providerUiLog;

		/// <summary>
		/// The credentials of the last successful load. SetUserContext compares new arguments
		/// against them, and Configure replays them.
		/// </summary>
		private string _userName;
		private string _password;
		private string[] _additionalParameters;
		#endregion

		#region ctor..

		/// <summary>
		/// Throws ArgumentException rather than ArgumentNullException for null arguments. Nothing
		/// is loaded here; SetUserContext or Configure must run before provider calls return real
		/// data.
		/// </summary>
		public SsoProviderInformationOld(SsoProviderManager ssoManager, SsoProvider providerData)
		{
			if (ssoManager == null)
			{
				throw new ArgumentException("Manager is null");
			}
			if (providerData == null)
			{
				throw new ArgumentException("Provider _data are null");
			}
			_manager = ssoManager;
			_data = providerData;
		}
		#endregion

		#region ISsoProviderInformation..
		public SsoDefinition.Provider Type
		{
			// Maps the stored provider Guid through SsoDefinition.GetProvider.
			get { return SsoDefinition.GetProvider(this.ProviderType); }
		}

		public Guid ProviderType
		{
			get { return _data.ProviderType; }
		}
		public Guid ProviderUserType
		{
			// Guid.Empty until a core provider is loaded.
			get 
			{ 
				if (_provider == null)
				{
					return Guid.Empty;
				}
				else
				{
					return _provider.ProviderUserType;
				}
			}
		}
		public Guid ProviderGroupType
		{
			get
			{
				if (_provider == null)
				{
					return Guid.Empty;
				}
				else
				{
					return _provider.ProviderGroupType;
				}
			}
		}

		public bool NeedsUserName
		{
			// Without a loaded UI instance, both credential flags report true and
			// SupportsCurrentUser reports false.
			get
			{
				if (_providerUi == null)
				{
					return true;
				}
				else
				{
					return _providerUi.NeedUserName;
				}
			}
		}
		public bool NeedsUserPassword
		{
			get
			{
				if (_providerUi == null)
				{
					return true;
				}
				else
				{
					return _providerUi.NeedPassword;
				}
			}
		}
		public bool SupportsCurrentUser
		{
			get
			{
				if (_providerUi == null)
				{
					return false;
				}
				else
				{
					return _providerUi.SupportCurrentUser;
				}
			}
		}

		public string Name
		{
			// Localized with the current UI culture name, for example "de-DE". Without a UI
			// instance it falls back to the assembly's simple name.
			get
			{
				if (_providerUi == null)
				{
					return _data.AssemblyFullName.Name;
				}
				else
				{
					return _providerUi.GetProviderName(System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
				}
			}
		}

		public string Description
		{
			get
			{
				if (_providerUi == null)
				{
					return null;
				}
				else
				{
					return _providerUi.GetProviderDescription(System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
				}
			}
		}

		public string Version
		{
			// Falls back to the assembly version formatted by Version.ToString.
			get
			{
				if (_providerUi == null)
				{
					return _data.AssemblyFullName.Version.ToString();
				}
				else
				{
					return _providerUi.GetProviderVersion();
				}
			}
		}

		public string Company
		{
			get
			{
				if (_providerUi == null)
				{
					return null;
				}
				else
				{
					return _providerUi.GetProviderCompany();
				}
			}
		}

		public string ExtendedInformation
		{
			get
			{
				if (_providerUi == null)
				{
					return null;
				}
				else
				{
					return _providerUi.GetProviderInformation();
				}
			}
		}

		public string AssemblyName
		{
			get { return _data.AssemblyFullName.FullName; }
		}

		public System.Drawing.Image ProviderIconLarge
		{
			// The same fallback applies to all six icon properties: the default Sso image when no
			// UI instance exists, and also through IconToImage when the provider returns a null
			// icon.
			get
			{
				if (_providerUi == null)
				{
					return AlnoLix.Resource.ImageManager.Singleton.GetImage(AlnoLix.Resource.Images.Sso);
				}
				else
				{
					return this.IconToImage(_providerUi.ProviderIconLarge);
				}
			}
		}

		public System.Drawing.Image ProviderIconSmall
		{
			get
			{
				if (_providerUi == null)
				{
					return AlnoLix.Resource.ImageManager.Singleton.GetImage(AlnoLix.Resource.Images.Sso);
				}
				else
				{
					return this.IconToImage(_providerUi.ProviderIconSmall);
				}
			}
		}

		public System.Drawing.Image UserIconLarge
		{
			get
			{
				if (_providerUi == null)
				{
					return AlnoLix.Resource.ImageManager.Singleton.GetImage(AlnoLix.Resource.Images.Sso);
				}
				else
				{
					return this.IconToImage(_providerUi.UserIconLarge);
				}
			}
		}

		public System.Drawing.Image UserIconSmall
		{
			get
			{
				if (_providerUi == null)
				{
					return AlnoLix.Resource.ImageManager.Singleton.GetImage(AlnoLix.Resource.Images.Sso);
				}
				else
				{
					return this.IconToImage(_providerUi.UserIconSmall);
				}
			}
		}

		public System.Drawing.Image GroupIconLarge
		{
			get
			{
				if (_providerUi == null)
				{
					return AlnoLix.Resource.ImageManager.Singleton.GetImage(AlnoLix.Resource.Images.Sso);
				}
				else
				{
					return this.IconToImage(_providerUi.GroupIconLarge);
				}
			}
		}

		public System.Drawing.Image GroupIconSmall
		{
			get
			{
				if (_providerUi == null)
				{
					return AlnoLix.Resource.ImageManager.Singleton.GetImage(AlnoLix.Resource.Images.Sso);
				}
				else
				{
					return this.IconToImage(_providerUi.GroupIconSmall);
				}
			}
		}

		public bool IsWorking
		{
			// Checks only the core provider, not the UI instance.
			get { return _provider != null; }
		}

		/// <summary>
		/// This provider kind has no external configuration, so both configuration members always
		/// throw InvalidOperationException.
		/// </summary>
		public List<Typ> GetConfigurationDefinition()
		{
			throw new InvalidOperationException("This provider version does not support external configuration.");
		}

		public void SaveConfiguration(List<Value> values)
		{
			throw new InvalidOperationException("This provider version does not support external configuration.");
		}

		public bool SetUserContext(string ssoUserName, string ssoPassword, string[] ssoAdditionalParameters)
		{
			// Strings compare by value. Example: after a load with ("a","p",null), a call with
			// ("a","p",null) gives init false and returns true without touching the instances,
			// while a call with ("b","p",null) closes them and loads again.
			bool init = ssoUserName != _userName ||
			ssoPassword != _password ||
			this.AdditionalParamsChanged(ssoAdditionalParameters);

			// The load also runs when nothing is loaded, even if the credentials match the stored
			// ones, for example the initial nulls.
			if ((_provider == null && _providerUi == null) || init)
			{
				// Closing first calls Close on the old instances and detaches their log handlers
				// before the out arguments below overwrite the fields.
				this.CloseProvider();

				if (!GetProviderImplementation(_data.Assembly, out _provider, out _providerUi, out _providerLog, out _providerUiLog))
				{
					// On failure any partly loaded instances are closed and every field is
					// cleared. The stored credentials keep their old values, so the next call
					// with the same arguments tries to load again.
					this.CloseProvider();
					return false;
				}

				if (_providerLog != null)
				{
					_providerLog.WriteLog += this.OnProviderLog;
				}

				if (_providerUiLog != null)
				{
					_providerUiLog.WriteLog += this.OnProviderLog;
				}

				// The credentials are stored only after a successful load.
				_userName = ssoUserName;
				_password = ssoPassword;
				_additionalParameters = ssoAdditionalParameters;

				// Init runs after the credentials are stored. If Init throws, the instances are
				// closed, so a later call with the same credentials loads and initializes again.
				try
				{
					// The core provider is initialized before the UI instance, and both get the
					// same configuration string and credentials.
					_provider.Init(_data.Configuration, _userName, _password, _additionalParameters);
					_providerUi.Init(_data.Configuration, _userName, _password, _additionalParameters);
				}
				catch
				{
					this.CloseProvider();
					throw;
				}
			}

			return true;
		}

		public bool SetUserContext(string ticket)
		{
			// If the ticket does not deserialize or belongs to another provider type, the
			// credentials stay null and the overload below runs with all nulls.
			string userName = null;
			string userPassword = null;
			string[] ssoAdditionalParameter = null;

			AuthenticationTicket ticket2 = TicketFormatter.Deserialize(ticket);

			if (ticket2 != null && ticket2.SsoProviderType == this.ProviderType)
			{
				userName = ticket2.Name;
				userPassword = ticket2.Password;
				ssoAdditionalParameter = ticket2.AdditionParameters;
			}

			return this.SetUserContext(userName, userPassword, ssoAdditionalParameter);
		}

		public bool IsValid(ExternalMember Member)
		{
			// Returns false when nothing is loaded. Failures in conversion or in the provider are
			// wrapped in DWCoreSsoProviderException.
			if (_provider != null)
			{
				try
				{
					return this._provider.IsValid(this.Convert(Member));
				}
				catch (Exception ex)
				{
					throw new DWCoreSsoProviderException(ex);
				}
			}

			return false;
		}

		public ExternalUser GetCurrentUser(out string providerTicket)
		{
			// The ticket stays null when no provider is loaded.
			providerTicket = null;
			if (_provider != null)
			{
				try
				{
					return this.Convert(_provider.GetCurrentUser(out providerTicket));
				}
				catch (Exception ex)
				{
					throw new DWCoreSsoProviderException(ex);
				}
			}

			return null;
		}

		public IEnumerable<ExternalGroup> GetUserGroups(ExternalUser user, IEnumerable<ExternalGroup> registeredGroups)
		{
			if (_provider != null)
			{
				try
				{
					// Registered groups are passed as an array, or as null when the caller passes
					// null.
					var groups = _provider.GetUserGroups(Convert(user), registeredGroups != null ? registeredGroups.Select(item => Convert(item)).ToArray() : null);

					if (groups != null)
						return groups.Select(item => Convert(item));
				}
				catch (Exception ex)
				{
					throw new DWCoreSsoProviderException(ex);
				}
			}

			return null;
		}

		public IEnumerable<ExternalUser> GetGroupUsers(ExternalGroup group)
		{
			if (_provider != null)
			{
				try
				{
					// An empty user array is passed as the second argument.
					var users = _provider.GetGroupUsers(Convert(group), new SsoUser[0]);

					if (users != null)
						return users.Select(item => Convert(item));
				}
				catch (Exception ex)
				{
					throw new DWCoreSsoProviderException(ex);
				}
			}

			return null;
		}

		/// <summary>
		/// Returns the member unchanged.
		/// </summary>
		public ExternalMember UpdateMember(ExternalMember member)
		{
			return member;
		}

		public bool ShowSettingsDialog(IExternalMessage messages, IExternalHelp providerHelp, IRepositoryRegistration repository)
		{
			if (_providerUi != null)
			{
				try
				{
					string config;
					// Only an OK result saves the configuration. Every other dialog result falls
					// through to false.
					if (_providerUi.ShowSettingsDialog(System.Threading.Thread.CurrentThread.CurrentUICulture.Name, new ProviderHelp(providerHelp), out config) == System.Windows.Forms.DialogResult.OK)
					{
						var serverConfigs = new Dictionary<IDatabaseInterfaceInfo, string>();

						// The same configuration string is assigned to every database interface of
						// the manager's connection before the manager stores it.
						foreach (var dbi in (_data.Manager.Connection as IDWCoreAdministration).DatabaseInterfaces)
						{
							serverConfigs.Add(dbi, config);
						}

						_manager.UpdateSsoProviderConfiguration(this, serverConfigs);

						return true;
					}
				}
				catch (Exception ex)
				{
					throw new DWCoreSsoProviderException(ex);
				}
			}

			return false;
		}

		public bool ShowAddDialog(IExternalMessage messages, IExternalHelp providerHelp, out IEnumerable<ExternalMember> members)
		{
			members = null;

			if (_providerUi != null)
			{
				try
				{
					string NewConfig;
					SsoMember[] external;
					// The dialog starts with no preselected members.
					if (_providerUi.ShowAddDialog(new SsoMember[0], System.Threading.Thread.CurrentThread.CurrentUICulture.Name, new ProviderHelp(providerHelp), out external, out NewConfig) == System.Windows.Forms.DialogResult.OK)
					{
						// The configuration is pushed to the manager only when the dialog returned
						// a string different from the stored one.
						if (this._data.Configuration != NewConfig)
						{
							var serverConfigs = new Dictionary<IDatabaseInterfaceInfo, string>();

							foreach (var dbi in (_data.Manager.Connection as IDWCoreAdministration).DatabaseInterfaces)
							{
								serverConfigs.Add(dbi, NewConfig);
							}

							_manager.UpdateSsoProviderConfiguration(this, serverConfigs);
						}
						// The members are converted lazily when the caller enumerates them.
						members = external.Select(item => this.Convert(item));
						return true;
					}
				}
				catch (Exception ex)
				{
					throw new DWCoreSsoProviderException(ex);
				}
			}

			return false;
		}
		#endregion

		#region ISSOProviderSub

		public T Service<T>() where T : class
		{
			// Matches exact types only. Service<ISsoProviderConfiguration>() returns this
			// instance, Service<SsoProvider>() returns the stored record, and any other type
			// returns null.
			if (typeof(T) == typeof(Repository.Sso.ISsoProviderConfiguration))
			{
				return this as T;
			}

			if (typeof(T) == typeof(SsoProvider))
			{
				return _data as T;
			}

			return default(T);
		}
		#endregion

		#region IDisposable...

		public void Dispose()
		{
			// The references are cleared before the instances are closed.
			_manager = null;
			_data = null;
			this.CloseProvider();
		}
		#endregion

		public void Configure()
		{
			// Does nothing when both instances are loaded. Otherwise it replays the stored
			// credentials and discards the result, so a failed load leaves IsWorking false.
			if (_provider != null && _providerUi != null)
			{
				return;
			}
			this.SetUserContext(_userName, _password, _additionalParameters);
		}

		/// <summary>
		/// Attribute names are compared with attrib.ToString(), and the property names are looked
		/// up by reflection on the attribute type.
		/// </summary>
		private const string SsoAttributeName = "SsoAttribute";
		private const string SsoAttributeUiName = "SsoAttributeUI";
		private const string SsoProviderPropertyName = "ISsoProvider";
		private const string SsoProviderUiPropertyName = "ISsoProviderUI";
		private const string SsoProviderLogPropertyName = "ISsoProviderLog";

		public static bool CheckAssembly(System.Reflection.Assembly providerAssembly, out Guid type)
		{
			type = Guid.Empty;

			CoreSso.ISsoProvider _provider;
			CoreSso.ISsoProviderUI _providerUi;
			CoreSso.ISsoProviderLog log, logUi;

			// The instances are loaded only to read ProviderType and are then dropped.
			if (!GetProviderImplementation(providerAssembly, out _provider, out _providerUi, out log, out logUi))
			{
				return false;
			}

			type = _provider.ProviderType;

			return true;
		}

		private static bool GetProviderImplementation(System.Reflection.Assembly providerAssembly, out CoreSso.ISsoProvider _provider, out CoreSso.ISsoProviderUI _providerUi, out CoreSso.ISsoProviderLog log, out CoreSso.ISsoProviderLog logUi)
		{
			_provider = null;
			_providerUi = null;
			log = null;
			logUi = null;

			System.Reflection.PropertyInfo prop;

			// For each matching attribute, the log property is tried first. If its value also
			// implements the core or UI interface, it serves as that instance. Otherwise the named
			// interface property is read. An InvalidCastException becomes
			// DWCoreOutdatedSsoProviderException with the assembly's simple name. Any other
			// failure wraps the attribute in AssemblySsoProviderWrapper or
			// AssemblySsoProviderUIWrapper.
			foreach (System.Attribute attrib in providerAssembly.GetCustomAttributes(false))
			{
				if (attrib.ToString() == SsoAttributeName)
				{
					prop = attrib.GetType().GetProperty(SsoProviderLogPropertyName);
					if (prop != null)
					{
						try
						{
							log = prop.GetValue(attrib, null) as CoreSso.ISsoProviderLog;

							if (log is CoreSso.ISsoProvider)
							{
								_provider = log as CoreSso.ISsoProvider;
							}
						}
						catch (InvalidCastException ex)
						{
							throw new DWCoreOutdatedSsoProviderException(ex, providerAssembly.GetName().Name);
						}
					}

					if (_provider == null)
					{
						prop = attrib.GetType().GetProperty(SsoProviderPropertyName);
						if (prop != null)
						{
							try
							{
								_provider = prop.GetValue(attrib, null) as CoreSso.ISsoProvider;
							}
							catch (InvalidCastException ex)
							{
								throw new DWCoreOutdatedSsoProviderException(ex, providerAssembly.GetName().Name);
							}
							catch
							{
								_provider = new AssemblySsoProviderWrapper(attrib);
							}
						}
					}
				}
				else if (attrib.ToString() == SsoAttributeUiName)
				{
					prop = attrib.GetType().GetProperty(SsoProviderLogPropertyName);
					if (prop != null)
					{
						try
						{
							logUi = prop.GetValue(attrib, null) as CoreSso.ISsoProviderLog;

							if (logUi is CoreSso.ISsoProviderUI)
							{
								_providerUi = logUi as CoreSso.ISsoProviderUI;
							}
						}
						catch (InvalidCastException ex)
						{
							throw new DWCoreOutdatedSsoProviderException(ex, providerAssembly.GetName().Name);
						}
					}

					if (_providerUi == null)
					{
						prop = attrib.GetType().GetProperty(SsoProviderUiPropertyName);
						if (prop != null)
						{
							try
							{
								_providerUi = prop.GetValue(attrib, null) as CoreSso.ISsoProviderUI;
							}
							catch (InvalidCastException ex)
							{
								throw new DWCoreOutdatedSsoProviderException(ex, providerAssembly.GetName().Name);
							}
							catch
							{
								_providerUi = new AssemblySsoProviderUIWrapper(attrib);
							}
						}
					}
				}
			}

			// The fallback runs only when no core provider came from the attributes. It creates an
			// instance of each exported class implementing either interface through its
			// parameterless constructor, so a later type replaces an earlier one and can also
			// replace a UI instance found through the attributes.
			if (_provider == null)
			{
				foreach (var type in providerAssembly.GetExportedTypes())
				{
					if (type.IsClass)
					{
						foreach (var iface in type.GetInterfaces())
						{
							if (iface == typeof(CoreSso.ISsoProvider))
							{
								_provider = Activator.CreateInstance(type) as CoreSso.ISsoProvider;
							}
							else if (iface == typeof(CoreSso.ISsoProviderUI))
							{
								_providerUi = Activator.CreateInstance(type) as CoreSso.ISsoProviderUI;
							}
						}
					}
				}
			}

			// On false, the out values may still be set, so SetUserContext clears them through
			// CloseProvider.
			return _provider != null && _providerUi != null;
		}

		private bool AdditionalParamsChanged(System.Collections.Generic.IEnumerable<string> ssoAdditionalParameter)
		{
			// Null differs from non-null, and two nulls count as equal.
			if ((ssoAdditionalParameter != null && _additionalParameters == null) || (ssoAdditionalParameter == null && _additionalParameters != null))
			{
				return true;
			}

			if (ssoAdditionalParameter != null && _additionalParameters != null)
			{
				// The comparison is element by element and order-sensitive: ["x","y"] against
				// ["y","x"] counts as changed.
				return !ssoAdditionalParameter.SequenceEqual(_additionalParameters);
			}
			else
			{
				return false;
			}
		}

		private void CloseProvider()
		{
			// Closes the core instance, then the UI instance, and detaches each log handler.
			// Fields that are already null are skipped, so repeated calls do nothing more.
			if (_provider != null)
			{
				_provider.Close();
			}

			_provider = null;

			if (_providerLog != null)
			{
				_providerLog.WriteLog -= this.OnProviderLog;
			}

			_providerLog = null;

			if (_providerUi != null)
			{
				_providerUi.Close();
			}

			_providerUi = null;

			if (_providerUiLog != null)
			{
				_providerUiLog.WriteLog -= this.OnProviderLog;
			}

			_providerUiLog = null;
		}

		private System.Drawing.Image IconToImage(System.Drawing.Icon icon)
		{
			if (icon == null)
			{
				return AlnoLix.Resource.ImageManager.Singleton.GetImage(AlnoLix.Resource.Images.Sso);
			}
			else
			{
				// Converts the icon to a bitmap, takes a GDI bitmap handle from it, and builds the
				// returned Image from that handle. The handle is freed in the finally block even
				// when FromHbitmap throws.
				using (System.Drawing.Bitmap bitmap = icon.ToBitmap())
				{
					IntPtr hBitmap = bitmap.GetHbitmap();
					try
					{
						return System.Drawing.Image.FromHbitmap(hBitmap);
					}
					finally
					{
						// The handle is a native HBITMAP only on Windows.
						if (Environment.OSVersion.Platform == PlatformID.Win32NT)
							DeleteObject(hBitmap);
					}
				}
			}
		}

		/// <summary>
		/// Frees the handle created by GetHbitmap.
		/// </summary>
		[DllImport("gdi32.dll")]
		private static extern bool DeleteObject(IntPtr hObject);

		/// <summary>
		/// Converts a core object to external object.
		/// </summary>
		private ExternalMember Convert(SsoMember member)
		{
			// Any member type other than Group is converted as a user.
			if (member.MemberType == CoreSso.SsoMemberType.Group)
			{
				return this.Convert(member as SsoGroup);
			}
			else
			{
				return this.Convert(member as SsoUser);
			}
		}

		/// <summary>
		/// Converts a core object to external object.
		/// </summary>
		private ExternalGroup Convert(SsoGroup group)
		{
			// The core provider Guid is mapped through SsoProviderTypes.Definition. The reverse
			// conversions read it back with ProviderType().
			return new ExternalGroup(SsoProviderTypes.Definition(group.ProviderType), group.Name, group.Description, group.Identifier);
		}


		/// <summary>
		/// Converts a core object to external object.
		/// </summary>
		private ExternalUser Convert(SsoUser user)
		{
			return new ExternalUser(SsoProviderTypes.Definition(user.ProviderType), user.Name, user.Description, user.Identifier);
		}

		/// <summary>
		/// Converts a external object to core object.
		/// </summary>
		private SsoMember Convert(ExternalMember member)
		{
			if (member.MemberType == Repository.SsoApi.SsoMemberType.Group)
			{
				return this.Convert(member as ExternalGroup);
			}
			else
			{
				return this.Convert(member as ExternalUser);
			}
		}

		/// <summary>
		/// Converts a external object to core object.
		/// </summary>
		private SsoGroup Convert(ExternalGroup group)
		{
			return new SsoGroup(group.ProviderType(), group.Name, group.Description, group.Identifier);
		}


		/// <summary>
		/// Converts a external object to core object.
		/// </summary>
		private SsoUser Convert(ExternalUser user)
		{
			// Only the user conversion maps null to null. The group and member conversions
			// dereference their argument directly.
			if (user == null)
			{
				return null;
			}
			else
			{
				return new SsoUser(user.ProviderType(), user.Name, user.Description, user.Identifier);
			}
		}

		private void OnProviderLog(object sender, CoreSso.SsoProviderLogEventArgs e)
		{
			// An attached exception takes precedence over the level and is always logged as an
			// error.
			if (e.Exception != null)
			{
				LOG.WriteError(e.Exception, e.LogText);
				return;
			}

			// Only Info and Debug pass LogId, cast to LogDWCore. Levels not listed are dropped.
			switch (e.LogLevelType)
			{
				case LogLevelType.CriticalError:
					LOG.WriteCriticalError(e.LogText);
					break;

				case LogLevelType.Error:
					LOG.WriteError(e.LogText);
					break;

				case LogLevelType.Warning:
					LOG.WriteWarning(e.LogText);
					break;

				case LogLevelType.Info:
					LOG.WriteInfo((LogDWCore)e.LogId, e.LogText);
					break;

				case LogLevelType.Debug:
					LOG.WriteDebug((LogDWCore)e.LogId, e.LogText);
					break;
			}
		}

		/// <summary>
		/// Adapts the repository's help interface to the core help interface by forwarding each
		/// topic request.
		/// </summary>
		private class ProviderHelp : CoreSso.ISsoProviderHelp
		{
			IExternalHelp _help;

			public ProviderHelp(IExternalHelp help)
			{
				_help = help;
			}

			public void ShowHelpTopic(string helpTopic)
			{
				_help.ShowHelpTopic(helpTopic);
			}
		}
	}
}
