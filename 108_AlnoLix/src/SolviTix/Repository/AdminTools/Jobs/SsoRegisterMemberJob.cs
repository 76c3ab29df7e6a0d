/*
 * Command-line job that registers SSO users and groups in a repository. After Connect logs in, a
 * UserHelper and then a GroupHelper each find the named SSO provider and turn the requested names
 * into members through that provider. Each member not already present is added to the repository's
 * custom users or groups, and successes are counted for the result message. Names come from list
 * arguments; for groups, a single "@ALL" entry pulls every group from the provider instead. Names
 * the provider cannot resolve are skipped silently.
 */
namespace SolviTix.Repository.AdminTools.Jobs
{
	#region Using Directives

	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Reflection;
	using ZalneZa.Common.CommandLine;
	using ZalneZa.Common.CommandLine.Arguments;
	using ZalneZa.Common.CommandLine.Help;
	using ZalneZa.Common.CommandLine.Logging;
	using ZalneZa.Common.ConsoleTools;
	using ZalneZa.Common.ConsoleTools.Help;
	using ZalneZa.Repository.Sso;
	using ZalneZa.Repository.SsoApi;
	using SolviTix.Repository.AdminTools.Arguments.SSO;
	using SolviTix.Repository.AdminTools.Help;
	using AlnoLix.Tree;

	#endregion Using Directives

	internal class SsoRegisterMemberJob : RepositoryJob
	{
		#region Nested Types

		/// <summary>
		/// Holds the shared logic for registering one kind of member; subclasses choose the
		/// argument, the wildcard rule, how a member object is made and where it is stored.
		/// </summary>
		private abstract class MemberHelper
		{
			#region Fields

			private readonly SsoManagement _sso;
			private readonly IArgumentProvider _arguments;
			private readonly ISsoProviderInformation _providerInfo;
			/// <summary>
			/// Counts only members whose RegisterMember call returned true; duplicates and
			/// exceptions are not counted.
			/// </summary>
			private int _registeredCount;

			#endregion Fields

			#region c'tor

			protected MemberHelper(SsoManagement sso, IArgumentProvider arguments)
			{
				_sso = sso;
				_arguments = arguments;
				var providerNameArg = arguments.GetArgument<SsoProviderNameArg>();

				SsoDefinition.Provider ssoProviderType = providerNameArg.Type;
				string ssoProviderName;

				// Built-in providers are matched by type; a custom provider is matched by
				// comparing its folder name with the provider name, ignoring case.
				if (ssoProviderType != SsoDefinition.Provider.Custom)
				{
					ssoProviderName = ssoProviderType.ToString();
					_providerInfo = sso.Providers.FirstOrDefault(provider => (provider.Type == ssoProviderType));
				}
				else
				{
					ssoProviderName = providerNameArg.FolderName;
					_providerInfo = sso.Providers.FirstOrDefault(provider =>
						String.Equals(provider.Name, providerNameArg.FolderName, StringComparison.InvariantCultureIgnoreCase));
				}

				// Construction throws AdminToolsException when no registered provider matches, so
				// no member of this kind is registered.
				if (_providerInfo == null)
				{
					throw new AdminToolsException(GetType(), "Unknown or unregistered Sso provider: {0}", ssoProviderName);
				}
			}

			#endregion c'tor

			#region Abstract Members

			/// <summary>
			/// When overriden returns argument ID which provides value representing either users or groups to be registered.
			/// </summary>
			protected abstract ArgId ArgumentId { get; }

			/// <summary>
			/// When overriden returns <see cref="IEnumerable{T}"/> which enumerates all members of this type.
			/// </summary>
			protected abstract IEnumerable<SsoMember> AllMembers { get; }

			/// <summary>
			/// When overriden returns <g>true</g> if this type supports <see cref="SsoRegisterMemberJob.AllMembersWildcard"/>, <b>false</b> otherwise.
			/// </summary>
			protected abstract bool IsWildcardSupported { get; }

			#endregion Abstract Members

			#region Public Properties

			protected ISsoProviderInformation ProviderInfo
			{
				get
				{
					return _providerInfo;
				}
			}

			protected SsoManagement Sso
			{
				get
				{
					return _sso;
				}
			}

			private IEnumerable<SsoMember> Members
			{
				get
				{
					var argument = _arguments.GetArgument(ArgumentId) as ListArgument<string>;
					// A missing argument, or one that is not a string list, yields no names and so
					// nothing to register.
					string[] names = (argument != null) ? argument.Items : new string[0];

					// The wildcard applies only when it is supported and is the sole entry,
					// compared exactly. For example, "@ALL" given together with another name, or
					// "@all", is treated as ordinary names.
					bool useAllMembers = IsWildcardSupported &&
						(names.Length == 1) && (names[0] == SsoRegisterMemberJob.AllMembersWildcard);
					if (useAllMembers)
					{
						return AllMembers;
					}

					// Requested names are resolved lazily, one per MoveNext call, while Register
					// iterates.
					return new CustomEnumerable(new RequestedMembersEnumerator(names, this));
				}
			}

			public int RegisteredCount
			{
				get
				{
					return _registeredCount;
				}
			}

			public Guid ProviderType
			{
				get
				{
					return ProviderInfo.ProviderType;
				}
			}

			#endregion Public Properties

			#region Public Methods

			public void Register()
			{
				foreach (var member in Members)
				{
					// Each member is handled in its own try block, so one failure is logged and
					// the loop moves on to the next member.
					try
					{
						Logger.Debug("Registering: {0} {1} (id:{2})",
							member.MemberType, member.Name, member.Identifier);

						if (RegisterMember(member))
						{
							_registeredCount++;
						}
						else
						{
							// RegisterMember returns false both when the identifier already exists
							// for the provider and when Checkin fails, so both cases are logged
							// the same way here.
							Logger.Error("\t- '{0}': failed to register", member.Name);
						}
					}
					catch (Exception ex)
					{
						Logger.Error(ex,
							"Failed to register user '{0}'. Exception:{1} Message:{2}",
							member.Name, ex.GetType().Name, ex.Message);
					}
				}
			}

			public SsoMember UpdateMember(SsoMember member)
			{
				// Asks the provider to fill in the member; the enumerator treats a null result as
				// a name the provider does not know.
				var result = _providerInfo.UpdateMember(member);
				return result;
			}

			public abstract SsoMember CreateMember(Guid providerType, string name, string description, string identifier);

			#endregion Public Methods

			#region Protected and Private Methods

			protected abstract bool RegisterMember(SsoMember member);

			#endregion Protected and Private Methods
		}

		private class UserHelper : MemberHelper
		{
			#region c'tor

			internal UserHelper(SsoManagement sso, SsoRegisterMemberJob arguments)
				: base(sso, arguments)
			{
			}

			#endregion c'tor

			#region Protected and Private Properties

			protected override bool IsWildcardSupported
			{
				get { return false; }
			}

			protected override ArgId ArgumentId
			{
				get { return SsoUserMembersArg.ID; }
			}

			protected override IEnumerable<SsoMember> AllMembers
			{
				get { return ProviderInfo.GetGroupUsers(null); }
			}

			#endregion Protected and Private Properties

			#region Public Methods

			public override SsoMember CreateMember(Guid providerType, string name, string description, string identifier)
			{
				var user = new SsoUser(providerType, name, description, identifier);
				return user;
			}

			#endregion Public Methods

			#region Protected and Private Methods

			protected override bool RegisterMember(SsoMember member)
			{
				bool result;
				// An existing custom user with the same identifier and provider type is left
				// alone, and the call reports false.
				if (!Sso.CustomUsers.ContainsIdentifier(member.Identifier, member.ProviderType))
				{
					var user = Sso.CustomUsers.Add();
					user.Name = member.Name;
					user.Identifier = member.Identifier;
					user.SSOType = member.ProviderType;
					// The new user's Checkin result decides whether it counts as registered.
					result = user.Checkin(true);
				}
				else
				{
					result = false;
				}
				return result;
			}

			#endregion Protected and Private Methods
		}

		/// <summary>
		/// Registers groups and is the only helper that supports the wildcard; the wildcard asks
		/// the provider for all groups with no filters.
		/// </summary>
		private class GroupHelper : MemberHelper
		{
			#region c'tor

			internal GroupHelper(SsoManagement sso, IArgumentProvider arguments)
				: base(sso, arguments)
			{
			}

			#endregion c'tor

			#region Protected and Private Properties

			protected override bool IsWildcardSupported
			{
				get { return true; }
			}

			protected override ArgId ArgumentId
			{
				get { return SsoGroupMembersArg.ID; }
			}

			protected override IEnumerable<SsoMember> AllMembers
			{
				get { return ProviderInfo.GetUserGroups(null, null); }
			}

			#endregion Protected and Private Properties

			#region Public Methods

			public override SsoMember CreateMember(Guid providerType, string name, string description, string identifier)
			{
				var user = new SsoGroup(providerType, name, description, identifier);
				return user;
			}

			#endregion Public Methods

			#region Protected and Private Methods

			protected override bool RegisterMember(SsoMember member)
			{
				bool result;
				// Groups use the same duplicate rule as users: identifier plus provider type.
				if (!Sso.CustomGroups.ContainsIdentifier(member.Identifier, member.ProviderType))
				{
					var group = Sso.CustomGroups.Add();
					group.Name = member.Name;
					group.Identifier = member.Identifier;
					group.SSOType = member.ProviderType;
					result = group.Checkin(true);
				}
				else
				{
					result = false;
				}
				return result;
			}

			#endregion Protected and Private Methods
		}

		/// <summary>
		/// Wraps a single enumerator and returns that same instance from every GetEnumerator call,
		/// so the sequence can be walked through only once. A null enumerator is replaced by an
		/// empty one.
		/// </summary>
		private class CustomEnumerable : IEnumerable<SsoMember>
		{
			#region Fields

			private readonly IEnumerator<SsoMember> _enu;
			private static readonly IEnumerable<SsoMember> EmptyEnumerable = new SsoMember[0];

			#endregion Fields

			#region c'tor

			internal CustomEnumerable(IEnumerator<SsoMember> enu)
			{
				_enu = enu ?? EmptyEnumerable.GetEnumerator();
			}

			#endregion c'tor

			#region Public Methods

			public IEnumerator<SsoMember> GetEnumerator()
			{
				return _enu;
			}

			#endregion Public Methods

			#region Protected and Private Methods

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return GetEnumerator();
			}

			#endregion Protected and Private Methods
		}

		/// <summary>
		/// Turns requested names into resolved members one at a time.
		/// </summary>
		private class RequestedMembersEnumerator : IEnumerator<SsoMember>
		{
			#region Fields

			private readonly string[] _requestedNames;
			private readonly MemberHelper _helper;
			private int _lastIdx;
			private SsoMember _current;

			#endregion Fields

			#region c'tor

			internal RequestedMembersEnumerator(string[] requestedNames, MemberHelper helper)
			{
				_requestedNames = requestedNames;
				_helper = helper;
				Reset();
			}

			#endregion c'tor

			#region Public Properties

			public SsoMember Current
			{
				get
				{
					return _current;
				}
			}

			#endregion Public Properties

			#region Public Methods

			/// <summary>
			/// Starts one past the last yielded index and stops at the first name the provider
			/// resolves, recording its index. Example with names a, b, c where a is unknown: the
			/// first call tries index 0, fails, resolves index 1 and returns b. The next call
			/// starts at 2 and returns c. A third call finds no more names and returns false with
			/// Current null.
			/// </summary>
			public bool MoveNext()
			{
				_current = null;
				for (int idx = ++_lastIdx; idx < _requestedNames.Length; idx++)
				{
					var name = _requestedNames[idx];

					var member = _helper.CreateMember(_helper.ProviderType, name, null, null);
					member = _helper.UpdateMember(member);
					if (member != null)
					{
						_current = member;
						_lastIdx = idx;
						break;
					}
				}
				return (_current != null);
			}

			public void Reset()
			{
				// Starting at -1 makes the first MoveNext begin at index 0.
				_lastIdx = -1;
				_current = null;
			}

			public void Dispose()
			{
			}

			#endregion Public Methods

			#region Protected and Private Properties

			Object System.Collections.IEnumerator.Current
			{
				get
				{
					return Current;
				}
			}

			#endregion Protected and Private Properties
		}

		#endregion Nested Types

		#region Fields

		private static readonly ILogger Logger = ZalneZa.Common.CommandLine.Logging.Logger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		public static readonly JobId ID = JobId.Create("register-sso-member");
		public const string AllMembersWildcard = "@ALL";
		private static readonly string[] AltNames = { "RegisterSsoMember" };

		#endregion Fields

		#region Properties

		/// <summary>
		/// Gets alternate names for this job.
		/// </summary>
		protected override IEnumerable<string> AlternateNames
		{
			get
			{
				return AltNames;
			}
		}

		protected override IEnumerable<ArgId> MandatorySpecificArgs
		{
			get
			{
				// The provider name is required because both helpers fail to construct without a
				// matching provider.
				return new[]{ SsoProviderNameArg.ID };
			}
		}

		protected override IEnumerable<ArgId> OptionalSpecificArgs
		{
			get
			{
				// Both member lists are optional, so a run may register only users, only groups,
				// or neither.
				return new[]{ SsoUserMembersArg.ID, SsoGroupMembersArg.ID };
			}
		}

		#endregion Properties

		#region Methods

		protected override void DoExecute()
		{
			var root = Connect(this);
			var sso = root.SsoManagement;

			// Users are registered before groups; an exception from either helper's constructor is
			// not caught here.
			var userHelper = new UserHelper(sso, this);
			userHelper.Register();

			var groupHelper = new GroupHelper(sso, this);
			groupHelper.Register();

			// These counts cover only successful registrations; skipped and failed names are not
			// reported in this message.
			Result = new SuccessResult("{0} users and {1} groups has been registered",
				userHelper.RegisteredCount, groupHelper.RegisteredCount);
		}

		public override void WriteHelp(HelpContext ctx)
		{
			base.WriteHelp(ctx);
			using (ctx.Text.AppendPara("Notes:"))
			{
				ctx.Text.AppendLine("- using wildcard '{0}' is only supported when registering groups", SsoRegisterMemberJob.AllMembersWildcard);
				ctx.Text.AppendLine("- using wildcard '{0}' is NOT supported by {1} provider", SsoRegisterMemberJob.AllMembersWildcard, SsoProviderNameArg.WindowsProvider.DisplayName);
				ctx.Text.AppendLine("- registering users is NOT supported by {0} provider", SsoProviderNameArg.IfsProvider.DisplayName);
			}
		}

		#region From Job

		public override string HelpDescription
		{
			get
			{
				return "Registers user(s) and/or group(s) of one of supported SSO providers.";
			}
		}

		public override GroupId Group
		{
			get
			{
				return KnownGroups.SSO;
			}
		}

		#endregion From Job

		#endregion Methods
	}
}
