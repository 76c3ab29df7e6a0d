namespace ZalneZa.Repository.Sso
{
    using System;
    using System.Linq;
    using ZalneZa.Repository.SsoApi;

    /// <summary>
    /// Joins the provider type ids (Guid) of the server library and its plug-ins with the provider
    /// definitions that the members of ZalneZa.Repository.SsoApi carry.
    /// </summary>
    public static class SsoProviderTypes
    {
        public static SsoProviderDefinition Definition(Guid providerType)
        {
            return SsoProviderDefinitions.All.FirstOrDefault(d => new Guid(d.Type.Id.ToString()) == providerType);
        }

        public static Guid ProviderType(this SsoMember member)
        {
            return member.Provider == null ? Guid.Empty : new Guid(member.Provider.Type.Id.ToString());
        }
    }
}
