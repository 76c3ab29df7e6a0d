/*
 * Links to an SSO repository registration. It exposes a defined flag, the registration, its
 * connection string, validation, and two Save overloads.
 */
using ZalneZa.Repository.Common.Metadata.Administration;
using ZalneZa.Repository.Metadata.Sso;

namespace ZalneZa.Repository.Metadata.Administration
{
    public interface ISsoLink
    {
        bool IsDefined { get; set; }

        IRepositoryRegistrationEx Repository { get; set; }

        string ConnectionString { get; }

        void Validate();

        void Save();

        /// <summary>
        /// This overload also takes a provider, user name and password, where the parameterless
        /// overload takes none.
        /// </summary>
        void Save(ISsoProvider provider, string userName, string password);
    }
}
