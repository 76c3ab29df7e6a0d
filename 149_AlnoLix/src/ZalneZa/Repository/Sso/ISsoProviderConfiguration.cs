/*
 * Contract with one parameterless, void Configure method for implementing types.
 */
namespace ZalneZa.Repository.Sso
{
    internal interface ISsoProviderConfiguration {
        void Configure();
    }
}
