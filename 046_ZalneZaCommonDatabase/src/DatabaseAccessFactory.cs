/*
 * Maps a database provider type to an access factory object created from a provider-specific
 * assembly. The class is a singleton built through the inherited base. GetByProviderType goes
 * through that instance's GetOrAddObject. CreateNewObject is the override that builds the factory
 * for one provider.
 */
using ZalneZa.Common.Validation;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Utils;

namespace ZalneZa.Common.Database
{
    public class DatabaseAccessFactory : DatabaseSingletonFactory<DatabaseAccessFactory, ProviderType, IDatabaseAccessFactory>
    {
        #region Construction

        private DatabaseAccessFactory() //without explicitly declared public constructor, there is no such available
        {
            
        }

        #endregion

        #region Public Methods

        public static IDatabaseAccessFactory GetByProviderType(ProviderType providerType)
        {
            return Instance.GetOrAddObject(providerType);
        }

        #endregion

        #region Private Methods

        protected override IDatabaseAccessFactory CreateNewObject(ProviderType key)
        {
            // Oracle and PostgreSQL first go through CommonDatabase.VerifyIsAvailable, and SQL
            // Server does not. Any other provider value makes this method return null instead of
            // throwing.
            switch (key)
            {
                case ProviderType.SqlServer:
                    var loader = new AssemblyLoader("ZalneZa.Database.SqlServer");
                    return loader.CreateObjectByType<IDatabaseAccessFactory>();
                case ProviderType.Oracle:
                    CommonDatabase.VerifyIsAvailable(key);
                    var oracleLoader = new AssemblyLoader("ZalneZa.Database.Oracle");
                    return oracleLoader.CreateObjectByType<IDatabaseAccessFactory>();
                case ProviderType.PostgreSql:
                    CommonDatabase.VerifyIsAvailable(key);
                    var postgreLoader = new AssemblyLoader("ZalneZa.Database.PostgreSql");
                    return postgreLoader.CreateObjectByType<IDatabaseAccessFactory>();
                default:
                    return null;
            }
        }

        #endregion

        #region Singleton Handling

        /// <summary>
        /// Gives the base class a creation delegate, because the constructor is private and can
        /// only be reached from inside this class.
        /// </summary>
        private static DatabaseAccessFactory Instance
        {
            get { return GetInstance(() => new DatabaseAccessFactory()); }
        }

        #endregion
    }
}
