/*
 * Implements the add-link job. It loads an enterprise configuration from the directory named by
 * the mandatory link-source argument. If no existing enterprise configuration has that source, it
 * registers the loaded one as an enterprise configuration. It then adds a link to it in the
 * machine configuration unless a link already points there. Any exception becomes a FailureResult
 * carrying its message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;
using ZalneZa.Common.ConsoleTools;
using ZalneZa.Common.ConsoleTools.Help;
using SolviTix.Repository.AdminTools.Arguments.Repository;
using SolviTix.Repository.AdminTools.Help;

using AlnoLix.Tools.Configuration;
using AlnoLix.Tools.SSO;

namespace SolviTix.Repository.AdminTools.Jobs
{
    /// <summary>
    /// Source Dependency Job
    /// This job will add a source reference to the link-configuration
    /// </summary>
    internal class RepositoryLinkAddJob : Job
    {
        public static readonly JobId ID = JobId.Create("add-link");

        private static readonly string[] altNames = { "AddLink" };

        protected override IEnumerable<string> AlternateNames
        {
            get { return altNames; }
        }
        protected override IEnumerable<ArgId> MandatoryArgs
        {
            get { return new[] { LinkSourceArg.ID }; }
        }

        public override string HelpDescription
        {
            get { return "Adds dependency on enterprise configuration file, using linkname if name is not defined in existing file."; }
        }

        public override GroupId Group
        {
            get { return KnownGroups.Link; }
        }

        protected override void Configure()
        {
            // The link source must name an existing directory.
            SetArgValidator(LinkSourceArg.ID, ArgumentValueValidator.IsDirExist);
        }

        protected override void DoExecute()
        {
            string source = GetValue(LinkSourceArg.ID);
            try
            {
                // The source is the directory path, and a null result skips every further step.
                IRepositoryConfiguration config = DWCoreConfiguration.Singleton.LoadConfiguration(ConfigurationScope.Enterprise, source);
                if (config != null)
                {
                    // verify if config is already defined
                    bool configAlreadyDefined = DWCoreConfiguration.Singleton.EnterpriseConfigurations.Any(c => string.Compare(c.Source, source, true) == 0);

                    // verify if link is already defined
                    IRepositoryConfiguration machConfig = DWCoreConfiguration.Singleton.MachineConfiguration;
                    Links links = machConfig.Links;
                    bool linkAlreadyDefined = links.Any(link => string.Compare(link.Configuration.Source, source, true) == 0);

                    if (!configAlreadyDefined)
                    {
                        // When the configuration is new, config is replaced by the registered
                        // instance, and the link below is built on it. Otherwise the link uses the
                        // configuration just loaded.
                        config = DWCoreConfiguration.Singleton.AddConfiguration(ConfigurationScope.Enterprise, config.Name, config.Description, config.Source);
                    }

                    if (!linkAlreadyDefined)
                    {
                        // The link is built from the source path, an empty string and the
                        // configuration, and only the machine configuration is saved afterwards.
                        Link link = new Link(source, string.Empty, config);
                        links.Add(link);
                        machConfig.Save();
                        Result = new SuccessResult("Link with source '{0}' successfully created", source);
                    }
                    else
                    {
                        // A link already pointing at this source is reported through SuccessResult
                        // rather than FailureResult.
                        Result = new SuccessResult("Error: link with source '{0}' already used", source);
                    }
                }
            }
            catch (Exception e)
            {
                // Only the exception message is kept; the exception type and stack trace are
                // dropped.
                Result = new FailureResult("Error:" + e.Message);
            }
        }
    }
}
