/*
 * Picks a connection string builder for a database provider: SQL Server goes to SqlServerLoader,
 * both Oracle types go to OracleLoader, and every other provider gets null. The other overloads
 * take a provider alone, a repository name resolved through the current configuration, or a
 * registration object, and all pass its connection string and provider type to the first overload.
 */
using System;
using System.ServiceModel;
using System.Security.Principal;
using System.Runtime.ConstrainedExecution;
using System.Security.Permissions;
using Microsoft.Win32.SafeHandles;

using AlnoLix.BusinessLogic;
using AlnoLix.Interface.User.ProductServer;
using AlnoLix.Interface.User.ProductServer.Contract;
using AlnoLix.ServerAPI.Cognos;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.Export;
using AlnoLix.ServerAPI.Historisation;
using AlnoLix.ServerAPI.Integration;
using AlnoLix.ServerAPI.Maintenance;
using AlnoLix.ServerAPI.SourceCode;
using AlnoLix.ServerAPI.Search;
using AlnoLix.Tools.Configuration;

using AlnoLix.ServerLibrary;
using ZalneZa.Common.Logging;
using AlnoLix.Core.Models.Journals;

namespace AlnoLix.ServerLibrary
{
    public class DatabaseConnectionStringBuilder
    {
        #region Constructors

        /// <summary>
        /// A private constructor means no instances are created; every member is static.
        /// </summary>
        private DatabaseConnectionStringBuilder()
        { 
        }

        #endregion

        public static IConnectionStringBuilder GetDataBaseConnectionStringBuilder(string connectionString, DatabaseProviderType providerType)
        { 
            if (providerType.ToString() != string.Empty)
            {
                if (providerType == DatabaseProviderType.SqlServer)
                {
                    return SqlServerLoader.GetConnectionStringBuilder(connectionString);
                }
                // Both Oracle provider types share one loader.
                if (providerType == DatabaseProviderType.Oracle8i || providerType == DatabaseProviderType.Oracle9i)
                {
                    return OracleLoader.GetConnectionStringBuilder(connectionString);
                }
            }

            // Providers that are not handled above get null, so callers must check the result.
            return null;
        }

        public static IConnectionStringBuilder GetDataBaseConnectionStringBuilder(DatabaseProviderType providerType)
        {
            // Uses an empty connection string, giving a builder with nothing filled in for the
            // caller to complete.
            return GetDataBaseConnectionStringBuilder(String.Empty, providerType);
        }

        public static IConnectionStringBuilder GetDataBaseConnectionStringBuilder(string repositoryName)
        {
            // Resolves the name against the registrations of the current configuration; when that
            // yields null, null is returned.
            IRepositoryRegistration config = DWCoreConfiguration.Singleton.GetCurrentConfiguration().Registrations[repositoryName];

            if (config != null)
            {
                return GetDataBaseConnectionStringBuilder(
                    config.Database.ConnectionString,
                    config.Database.Type);
            }

            return null;
        }

        public static IConnectionStringBuilder GetDataBaseConnectionStringBuilder(IRepositoryRegistration cos)
        {
            // A null registration yields null instead of throwing.
            if (cos != null)
            {
                return GetDataBaseConnectionStringBuilder(
                    cos.Database.ConnectionString,
                    cos.Database.Type);
            }

            return null;
        }
    }

}
