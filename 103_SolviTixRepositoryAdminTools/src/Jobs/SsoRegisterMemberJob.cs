/*
 * Registers SSO users and groups from one provider as repository custom users and groups.
 * ExecuteJob runs a user helper and then a group helper. Each helper reads its own list argument
 * and turns it into provider members, either by searching name by name or, for groups given the
 * single wildcard, by taking the provider's full group list. It then adds each member whose
 * identifier is not yet registered. Both helpers share the administration object the job connects
 * lazily and the provider chosen by the mandatory provider-name argument, and the result reports
 * how many users and groups were newly checked in.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;
using ZalneZa.Common.Console.ConsoleTools;
using ZalneZa.Common.Console.ConsoleTools.Help;
using ZalneZa.Common.Console.Help;
using ZalneZa.Common.Console.Help.TextUnits;
using ZalneZa.Common.Console.Log;
using ZalneZa.Common.Security;
using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.Metadata.Administration;
using ZalneZa.Repository.Metadata.Objects;
using SolviTix.Repository.AdminTools.Arguments.SSO;
using SolviTix.Repository.AdminTools.Help;

namespace SolviTix.Repository.AdminTools.Jobs {
    internal class SsoRegisterMemberJob : RepositoryJob {
        private static readonly ILogger Log = ZalneZa.Common.Console.Log.Logger.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        
        public static readonly JobId ID = JobId.Create("register-sso-member");
        /// <summary>
        /// Compared with ordinary string equality against the requested names, so only this exact
        /// text, with this case, selects every group.
        /// </summary>
        public const string AllMembersWildcard = "@ALL";
        
        /// <summary>
        /// Filled on the first read of Administration and reused afterwards, so the repository
        /// connection is made at most once per job instance.
        /// </summary>
        private IRepositoryAdministration _administration;


        protected override IEnumerable<ArgId> MandatoryArgs {
            get {
                return new[] { SsoProviderNameArg.ID           };
            }
        }

        /// <summary>
        /// Either list may be omitted; a missing list yields no members of that kind rather than an
        /// error, as Members shows.
        /// </summary>
        protected override IEnumerable<ArgId> OptionalArgs {
            get {
                return new[] { SsoUserMembersArg.ID,
                               SsoGroupMembersArg.ID,
                };
            }
        }

        public override string HelpDescription {
            get {
                return "Registers user(s) and/or group(s) of one of supported SSO providers";
            }
        }

        public override GroupId Group {
            get {
                return KnownGroups.Sso;
            }
        }

        private IRepositoryAdministration Administration {
            get {
                if (_administration == null) {
                    var repoMeta = Connect(this);
                    _administration = repoMeta.Administration;
                }
                
                return _administration;
            }
        }

        /// <summary>
        /// Users are handled before groups. Both helpers get the same cached administration, and
        /// each looks up the provider again from the argument. If both lists are omitted the job
        /// still succeeds and reports 0 users and 0 groups.
        /// </summary>
        protected override void ExecuteJob() {
            var userHelper = new UserHelper(Administration, this) as MemberHelper;
            userHelper.Register();
            
            var groupHelper = new GroupHelper(Administration, this) as MemberHelper;
            groupHelper.Register();

            Result = new SuccessResult("{0} users and {1} groups has been registered", userHelper.RegisteredCount, groupHelper.RegisteredCount);
        }

        /// <summary>
        /// Adds three notes after the generated help. The first matches IsWildcardSupported, which
        /// is false for users and true for groups.
        /// </summary>
        protected override void DoBuildHelp(IJobDocument jobdoc) {
            base.DoBuildHelp(jobdoc);
            
            jobdoc.Notes.Add(new TextUnit("using wildcard '"), new HighlightUnit(AllMembersWildcard), new TextUnit("' is only supported when registering groups"));
            jobdoc.Notes.Add(new TextUnit("using wildcard '"), new HighlightUnit(AllMembersWildcard), new TextUnit("' is NOT supported by {0} provider", AuthenticationSystems.Windows));
            jobdoc.Notes.Add(new TextUnit("registering users is NOT supported by {0} provider", AuthenticationSystems.DorverenFs));
        }

        /// <summary>
        /// Holds the register loop shared by both member kinds. Subclasses supply the list argument
        /// to read, how to list every member, whether the wildcard applies, how to build a search
        /// template from a name and how to store a member in the repository.
        /// </summary>
        private abstract class MemberHelper {
            private readonly IRepositoryAdministration _administration;
            private readonly IArgumentProvider _arguments;
            /// <summary>
            /// Resolved once in the constructor from the provider-name argument; ProviderType,
            /// GetMember and the subclasses' AllMembers all go through it.
            /// </summary>
            private readonly ISsoProviderEx _providerInfo;

            /// <summary>
            /// Incremented only for members that RegisterMember reports as newly stored; members
            /// that throw or return false are not counted.
            /// </summary>
            private int _registeredCount = 0;
            
            
            protected abstract ArgId ArgumentId { get; }
            protected abstract IEnumerable<SsoMember> AllMembers { get; }
            protected abstract bool IsWildcardSupported { get; }

            
            
            protected MemberHelper(IRepositoryAdministration administration, IArgumentProvider arguments) {
                _administration = administration;
                _arguments = arguments;

                var providerType = arguments.GetArgument<SsoProviderNameArg>().Type;
                _providerInfo = _administration.SsoProviders[providerType];
            }
            
            protected ISsoProviderEx ProviderInfo {
                get {
                    return _providerInfo;
                }
            }

            protected IRepositoryAdministration Administration {
                get {
                    return _administration;
                }
            }

            private IEnumerable<SsoMember> Members {
                get {
                    // A missing argument, or one that is not a string list, makes the cast yield
                    // null and the requested list empty, so nothing is registered for this kind.
                    var requestedArg = _arguments.GetArgument(ArgumentId) as ListArgument<string>;
                    var requestedNames = requestedArg != null ? requestedArg.Items : new string[0];
                    
                    var all = IsWildcardSupported && requestedNames.Length == 1 && requestedNames[0] == AllMembersWildcard;

                    // The wrapper holds one lazy enumerator, so each name is searched only when
                    // the loop in Register reaches it.
                    IEnumerable<SsoMember> members = all ? AllMembers : new CustomEnumerable(new RequestedMembersEnumerator(requestedNames, this));
                    return members;
                }
            }

            public int RegisteredCount {
                get {
                    return _registeredCount;
                }
            }
            
            public ObjectId ProviderType { 
                get {
                    return ProviderInfo.Type.Id;
                }
            }

            
            /// <summary>
            /// Each member is handled in its own try block, so a failing registration is logged and
            /// the loop moves on. Exceptions raised while searching for the next member come from
            /// MoveNext, outside that try, and leave Register. RegisterMember returns false both
            /// when the identifier exists and when Checkin(true) reports false, and both take the
            /// debug branch.
            /// </summary>
            public void Register() {
                foreach (var member in Members) {
                    try {
                        if (RegisterMember(member)) {
                            _registeredCount++;
                        } else {
                            Log.Debug("\t- already registered");
                        }

                    } catch (Exception ex) {
                        Log.Error(ex, "Failed to register user '{0}'", member.Name);
                    }
                }
            }
            
            /// <summary>
            /// Builds the search template that RequestedMembersEnumerator passes to GetMember. The
            /// subclasses forward these values to the SsoUser or SsoGroup constructor in the order
            /// type, identifier, name, description.
            /// </summary>
            public abstract SsoMember CreateMember(ObjectId providerType, string name, string description, string identifier);
            
            protected abstract bool RegisterMember(SsoMember member);

            /// <summary>
            /// Searches the provider with the given member as template and returns the first hit,
            /// or null when there is none; a null here makes the enumerator skip that name.
            /// </summary>
            public SsoMember GetMember(SsoMember member) {
                return _providerInfo.SearchMembers(null, member, false, 1).FirstOrDefault();
            }
        }

        
        /// <summary>
        /// Registers users. Since IsWildcardSupported is false, Members never reads this class's
        /// AllMembers.
        /// </summary>
        private class UserHelper : MemberHelper {
            internal UserHelper(IRepositoryAdministration administration, SsoRegisterMemberJob arguments) : base(administration, arguments) {
            }
            
            protected override bool IsWildcardSupported {
                get {
                    return false;
                }
            }

            protected override ArgId ArgumentId {
                get {
                    return SsoUserMembersArg.ID;
                }
            }

            protected override IEnumerable<SsoMember> AllMembers {
                get {
                    return ProviderInfo.GetAllUsers(null);
                }
            }

            public override SsoMember CreateMember(ObjectId providerType, string name, string description, string identifier) {
                var member = new SsoUser(providerType, identifier, name, description);
                return member;
            }


            /// <summary>
            /// Adds a custom user only when none with the same identifier and provider type exists.
            /// Name, identifier and provider type are copied from the searched member, and the
            /// result of Checkin(true) is returned as the outcome.
            /// </summary>
            protected override bool RegisterMember(SsoMember member) {
                bool registered;
                if (!Administration.CustomUsers.ContainsIdentifier(member.Identifier, member.ProviderType)) {
                    var customUser          = Administration.CustomUsers.Add();
                    customUser.Name         = member.Name;
                    customUser.Identifier   = member.Identifier;
                    customUser.SSOType      = member.ProviderType;

                    registered = customUser.Checkin(true);
                } else {
                    registered = false;
                }

                return registered;
            }
        }
        
        /// <summary>
        /// Registers groups with the same steps as UserHelper, but against the custom group
        /// collection and with the wildcard accepted.
        /// </summary>
        private class GroupHelper : MemberHelper {
            internal GroupHelper(IRepositoryAdministration administration, IArgumentProvider arguments) : base(administration, arguments) {
            }
            
            protected override bool IsWildcardSupported {
                get {
                    return true;
                }
            }

            protected override ArgId ArgumentId {
                get {
                    return SsoGroupMembersArg.ID;
                }
            }

            protected override IEnumerable<SsoMember> AllMembers {
                get {
                    return ProviderInfo.GetAllGroups(null);
                }
            }

            public override SsoMember CreateMember(ObjectId providerType, string name, string description, string identifier) {
                var member = new SsoGroup(providerType, identifier, name, description);
                return member;
            }

            /// <summary>
            /// A group whose identifier is already stored for this provider type is skipped; the
            /// same identifier under another provider type does not count as a duplicate.
            /// </summary>
            protected override bool RegisterMember(SsoMember member) {
                bool registered;
                if (!Administration.CustomGroups.ContainsIdentifier(member.Identifier, member.ProviderType)) {
                    var customGroup         = Administration.CustomGroups.Add();
                    customGroup.Name        = member.Name;
                    customGroup.Identifier  = member.Identifier;
                    customGroup.SSOType     = member.ProviderType;

                    registered = customGroup.Checkin(true);
                } else {
                    registered = false;
                }

                return registered;
            }
        }

        /// <summary>
        /// Wraps one already-created enumerator as an enumerable, replacing a null one with an
        /// enumerator over an empty array. GetEnumerator hands out that same instance on every
        /// call, so a second pass over one wrapper continues where the first stopped. Members
        /// builds a new wrapper on each access.
        /// </summary>
        private class CustomEnumerable : IEnumerable<SsoMember> {
            private readonly IEnumerator<SsoMember> _enu;
            private static readonly IEnumerable<SsoMember> EmptyEnumerable = new SsoMember[0];

            internal CustomEnumerable(IEnumerator<SsoMember> enu) {
                _enu = enu ?? EmptyEnumerable.GetEnumerator();
            }
            
            public IEnumerator<SsoMember> GetEnumerator() {
                return _enu;
            }

            IEnumerator IEnumerable.GetEnumerator() {
                return GetEnumerator();
            }
        }
        
        /// <summary>
        /// Lazily turns requested names into provider members and skips names the provider does not
        /// find. Trace for names a, b, c where b is not found: Reset sets the index to -1, the
        /// first MoveNext checks index 0 and yields a, and the second checks 1, gets null, then
        /// checks 2 and yields c. The third starts at 3, finds nothing and returns false.
        /// </summary>
        private class RequestedMembersEnumerator : IEnumerator<SsoMember> {
            private readonly string[] _requestedNames;
            private readonly MemberHelper _helper;

            private int _lastIdx;
            private SsoMember _current;

            internal RequestedMembersEnumerator(string[] requestedNames, MemberHelper helper) {
                _requestedNames = requestedNames;
                _helper = helper;

                Reset();
            }
            
            public SsoMember Current {
                get {
                    return _current;
                }
            }

            object IEnumerator.Current {
                get {
                    return Current;
                }
            }

            public bool MoveNext() {
                // Cleared first so that Current is null and the return value false when no further
                // match is found.
                _current = null;

                // The pre-increment moves past the last yielded index; on success the index is set
                // to the matching position, so skipped names are not searched again.
                for (int i = ++_lastIdx; i < _requestedNames.Length; i++) {
                    var name = _requestedNames[i];

                    // Only the name is known here, so identifier and description are null; the
                    // member returned by GetMember, not this template, is what gets yielded.
                    var requestedMember = _helper.CreateMember(_helper.ProviderType, name, null, null);

                    requestedMember = _helper.GetMember(requestedMember);
                    if (requestedMember != null) {
                        _current = requestedMember;
                        _lastIdx = i;
                        break;
                    }
                }

                return _current != null;
            }

            /// <summary>
            /// Also called from the constructor, so a new enumerator starts before the first name.
            /// </summary>
            public void Reset() {
                _lastIdx = -1;
                _current = null;
            }

            public void Dispose() {
            }
        }
    }
}
