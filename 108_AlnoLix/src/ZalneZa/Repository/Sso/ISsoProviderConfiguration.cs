/*
 * Internal contract with a single parameterless Configure method that returns nothing.
 */
namespace ZalneZa.Repository.Sso {
    internal interface ISsoProviderConfiguration {
        void Configure();
    }
}
