/*
 * Adapts a federation attribute service to the shared SSO registration form. The form gets one
 * AttributeServiceEx from its FsSsoProviderUI and uses it to list security roles and users. It
 * wraps those results as FsGroupNode and FsUserNode and, on request, looks up a role's users or a
 * user's roles. Every query calls AssureService first, so the service is created on first use and
 * reused until Dispose releases it. The node classes build their name, description, identity and
 * SsoMember from IfsHelper each time a property is read.
 */
namespace SolviTix.Repository.FsSsoProvider
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using ZalneZa.Repository.SsoApi;
    using ZalneZa.Repository.SsoProvider;
    using ZalneZa.Common.Security.Ifs;

    internal class RegisterForm : SsoRegisterForm
    {
        #region Constructor and Disposal

        /// <summary>
        /// Set by AssureService on first use and owned by this form. Dispose releases it, and every
        /// query shares it until then.
        /// </summary>
        private AttributeServiceEx _service;

        public RegisterForm(FsSsoProviderUI ui, ISsoProviderHelp providerHelp)
            : base(ui, providerHelp)
        {
            this.InitializeContext(null, null, null);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // The service is disposed and cleared only when disposing is true. A call with false
            // leaves it to the garbage collector.
            if (disposing)
            {
                if (_service != null)
                {
                    _service.Dispose();
                    _service = null;
                }
            }
        }

        #endregion

        #region Public Provider Properties

        internal AttributeServiceEx Service
        {
            get
            {
                // Creates the service on first access, so callers never get the unset field.
                this.AssureService();
                return _service;
            }
        }

        #endregion

        #region Overridable Methods

        protected override Boolean CanPerformSearch()
        {
            this.AssureService();
            // When the service reports no search support, the user sees a warning and the method
            // returns false, so the base form does not search.
            if (!_service.SupportsSearch())
            {
                this.ProviderUi.ShowWarning(Strings.Warning_SearchNotSupported);
                return false;
            }
            return true;
        }

        protected override IEnumerable<MemberNode> GetGroups(Object context)
        {
            this.AssureService();
            // Select is deferred: roles become FsGroupNode objects only when the caller enumerates
            // the sequence, and each enumeration wraps them again.
            return _service.AllSecurityRoles.Select(g => new FsGroupNode(g));
        }

        protected override IEnumerable<MemberNode> GetUsers(Object context)
        {
            this.AssureService();
            return _service.GetUsers().Select(u => new FsUserNode(u));
        }

        protected override void GetSsoMemberInfo(MemberNode node, out IEnumerable<String> members)
        {
            // The out parameter is set first so that it is assigned even if AssureService or a
            // service call throws.
            members = null;
            this.AssureService();
            if (node.IsGroup)
            {
                // The two branches return different kinds of strings: for a group node, the
                // UserIdentifier of each user in the role; for a user node, the Name of each role
                // the user holds. Both use node.Identity as the key.
                members = _service.GetSecurityRoleUsers(node.Identity).Select(u => u.UserIdentifier);
            }
            else
            {
                members = _service.GetUserSecurityRoles(node.Identity).Select(g => g.Name);
            }
        }

        protected override SsoSearchControl GetSearchControl(Object context)
        {
            // Builds a new SearchControl on each call and passes it this form.
            return new SearchControl(this);
        }

        #endregion

        #region Provider Functions

        private void AssureService()
        {
            if (_service != null)
            {
                return;
            }
            // Relies on ProviderUi being an FsSsoProviderUI. The created service is stored, so
            // later calls return early.
            _service = (this.ProviderUi as FsSsoProviderUI).CreateService();
        }

        #endregion
    }

    internal class FsGroupNode : MemberNode
    {
        public FsGroupNode(Node group)
        {
            this.Group = group;
        }

        public Node Group { get; private set; }
        public override Boolean IsGroup
        {
            get
            {
                return true;
            }
        }
        public override String Name
        {
            get
            {
                // Name and Identity both come from IfsHelper.GetIdentification, so they always
                // hold the same text.
                return IfsHelper.GetIdentification(this.Group);
            }
        }
        public override String Description
        {
            get
            {
                return IfsHelper.GetDescription(this.Group);
            }
        }
        public override String Identity
        {
            get
            {
                return IfsHelper.GetIdentification(this.Group);
            }
        }
        public override SsoMember SsoMember
        {
            get
            {
                // Converted anew on every read, so MemberNode equality compares freshly built
                // SsoMember objects, not one cached instance.
                return IfsHelper.ToSsoGroup(this.Group);
            }
        }
        public override String ToString()
        {
            // For example, a Name of "admins" and a Description of "Administrators" give "admins
            // (Administrators)".
            return String.Format("{0} ({1})", this.Name, this.Description);
        }
    }

    internal class FsUserNode : MemberNode
    {
        public FsUserNode(User user)
        {
            this.User = user;
        }

        public User User { get; private set; }
        public override Boolean IsGroup
        {
            get
            {
                return false;
            }
        }        
        public override String Name
        {
            get
            {
                return IfsHelper.GetIdentification(this.User);
            }
        }
        public override String Description
        {
            get
            {
                return IfsHelper.GetDescription(this.User);
            }
        }
        public override String Identity
        {
            get
            {
                return IfsHelper.GetIdentification(this.User);
            }
        }
        public override SsoMember SsoMember
        {
            get
            {
                // Like the group node, this builds a new SsoMember on every read through
                // IfsHelper.ToSsoUser.
                return IfsHelper.ToSsoUser(this.User);
            }
        }
        public override String ToString()
        {
            return String.Format("{0} ({1})", this.Name, this.Description);
        }
    }
}
