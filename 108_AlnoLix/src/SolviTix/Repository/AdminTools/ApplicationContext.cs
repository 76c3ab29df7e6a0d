/*
 * Sets up the console application context for the repository admin tools by handing the base
 * context the repository console application entry, a repository log in the given mode, and false.
 */
using ZalneZa.Common;
using ZalneZa.Common.Application;
using ZalneZa.Common.Services;
using System;

namespace SolviTix.Repository.AdminTools
{
    public class ApplicationContext : ZalneZa.Common.Application.ApplicationContext
    {
        /// <summary>
        /// Returns null instead of a registry path; what the base context does with that is decided
        /// there.
        /// </summary>
        protected override String RegistryRootPath
        {
            get { return null; }
        }

        public ApplicationContext(LogMode mode)
            : base(
                Applications.Get(ApplicationRealm.Repository, ApplicationType.Console), 
                new AlnoLix.Tools.Log.RepositoryLog(mode),
                false)
        {
        }
    }
}
