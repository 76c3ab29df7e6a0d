/*
 * Adapts LDAP lookups to the shared SSO registration form. The helper built by the UI object
 * supplies group lists, user lists and membership lookups. Every result is wrapped in an
 * LdapMemberNode so the base form can handle it as a generic MemberNode. The constructor sets the
 * helper before it calls InitializeContext, so the helper already exists when the overrides run
 * later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using ZalneZa.Repository.SsoProvider;
using ZalneZa.Repository.SsoApi;

namespace AlnoLix.LdapSsoProvider
{
    internal class RegisterForm : SsoRegisterForm
    {
        #region LDAP members
        /// <summary>
        /// Created once per form from the UI object and used by every lookup override below.
        /// </summary>
        private readonly LdapHelper _helper;
        #endregion

        public RegisterForm(LdapSsoProviderUi ui, ISsoProviderHelp providerHelp) : base(ui, providerHelp)
        {
            _helper = ui.CreateHelper();
            InitializeContext(null, null, null);            
        }

        protected override IEnumerable<MemberNode> GetGroups(object context)
        {
            // The context is cast with 'as', so a context that is not a string reaches the helper
            // as null.
            return _helper.GetAllGroups(context as string).Select(m => new LdapMemberNode(m));            
        }

        protected override IEnumerable<MemberNode> GetUsers(object context)
        {
            return _helper.GetAllUsers(context as string).Select(m => new LdapMemberNode(m));    
        }

        /// <summary>
        /// For a group, the members are user names. For a user, they are the strings that
        /// GetUserGroups returns.
        /// </summary>
        protected override void GetSsoMemberInfo(MemberNode node, out IEnumerable<string> members)
        {
            var member = node as LdapMemberNode;
            // A node that is not an LdapMemberNode has nothing to resolve, so the caller receives
            // null instead of an empty sequence.
            if (member == null)
            {
                members = null;
                return;
            }

            members = node.IsGroup ?                
                _helper.GetGroupUsers(member.Member as SsoGroup).Select(user => user.Name) :
                _helper.GetUserGroups(member.Member as SsoUser);        
        }

        protected override SsoSearchControl GetSearchControl(object context)
        {
            // The search control gets the same string context that the group and user listings
            // use.
            return new SearchControl(ProviderUi as LdapSsoProviderUi, context as string);
        }
    }

    #region Member Node Classes

    /// <summary>
    /// Wraps one SsoMember and forwards each abstract property to it. Because SsoMember returns the
    /// wrapped object, MemberNode equality compares these wrapped members.
    /// </summary>
    internal class LdapMemberNode : MemberNode
    {
        public SsoMember Member { get; private set; }
        #region Overriden methods

        public override Boolean IsGroup
        {
            get
            {
                // Only the Group member type counts as a group, so every other member type is
                // treated as a user.
                return Member.MemberType == SsoMemberType.Group;
            }
        } 

        public override String Name
        {
            get
            {
                return Member.Name;
            }
        }        

        public override String Description
        {
            get 
            {
                return Member.Description;
            }
        }
        
        public override String Identity
        {
            get
            {
                return Member.Identifier;
            }
        }

        public override SsoMember SsoMember
        {
            get { return Member; }
        }

        public override string ToString()
	    {
 		    return Member.Name;
	    }
		#endregion

        public LdapMemberNode(SsoMember member)
        {
            Member = member;
        }
    }
    #endregion
}
