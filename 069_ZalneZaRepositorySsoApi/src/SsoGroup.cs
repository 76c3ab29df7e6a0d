using ZalneZa.Common;
using ZalneZa.Common.Validation;

namespace ZalneZa.Repository.SsoApi
{
    /// <summary>
    /// Represents a group provided by an external authentication system.
    /// </summary>
    public sealed class SsoGroup : SsoMember
    {
        /// <summary>
        /// Sets the information about the group.
        /// </summary>
        /// <param name="provider">The provider that created this group.</param>
        /// <param name="name">The name of the group.</param>
        /// <param name="description">A short description of the group.</param>
        /// <param name="identifier">The unique identifier of the group.</param>
        public SsoGroup(SsoProviderDefinition provider, string name, string description, string identifier)
            : base(SsoMemberType.Group, provider, name, description, identifier) { }
    }
}
