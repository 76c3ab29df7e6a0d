/*
 * Holds read-only identity data shared by SSO users and groups: member kind, provider Guid, name,
 * description and identifier. Both constructors are protected, so only derived types create
 * instances, and since no property has a setter the values stay as given at construction.
 */
namespace AlnoLix.SsoProvider
{
    using System;

    [global::System.Runtime.InteropServices.ComVisible(false)]
    public class SsoMember
    {
        private string m_Name;
        private string m_Description;
        private string m_Identifier;
        private SsoMemberType m_MemberType;
        private Guid m_ProviderType;

        /// <summary>
        /// Leaves name, description and identifier null and ProviderType as Guid.Empty.
        /// </summary>
        protected SsoMember(SsoMemberType type)
        {
            this.m_MemberType = type;
        }
        protected SsoMember(SsoMemberType type, Guid providerType, string name, string description, string identifier)
        {
            this.m_MemberType = type;
            this.m_Name = name;
            this.m_Description = description;
            this.m_Identifier = identifier;
            this.m_ProviderType = providerType;
        }

        public Guid ProviderType
        {
            get { return this.m_ProviderType; }
        }

        public string Name
        {
            get { return this.m_Name; }
        }
        public string Description
        {
            get { return this.m_Description; }
        }
        public string Identifier
        {
            get { return this.m_Identifier; }
        }
        public SsoMemberType MemberType
        {
            get { return this.m_MemberType; }
        }
    }
}
