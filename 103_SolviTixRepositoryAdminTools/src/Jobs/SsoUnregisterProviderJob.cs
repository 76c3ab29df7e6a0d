/*
 * Unregisters the SSO provider named by the mandatory argument, then synchronizes the
 * authentication systems for the repository. The administration object is connected lazily on
 * first use and the provider is looked up by type. Every outcome, exceptions included, becomes the
 * job's result rather than being thrown.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.ConsoleTools;
using ZalneZa.Common.Console.ConsoleTools.Help;
using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.Metadata.Administration;
using SolviTix.Repository.AdminTools.Arguments.Repository;
using SolviTix.Repository.AdminTools.Arguments.SSO;
using SolviTix.Repository.AdminTools.Help;
using SolviTix.Repository.AdminTools.Jobs.Internal;

namespace SolviTix.Repository.AdminTools.Jobs {
    internal class SsoUnregisterProviderJob : RepositoryJob {
        public static readonly JobId ID = JobId.Create("unregister-sso-provider");

        /// <summary>
        /// Set on the first read of Administration and reused afterwards.
        /// </summary>
        private IRepositoryAdministration _administration;

        
        protected override IEnumerable<ArgId> MandatoryArgs {
            get {
                return new[] { SsoProviderNameArg.ID        };
            }
        }

        public override string HelpDescription {
            get {
                return "Unregisters specified SSO provider";
            }
        }

        public override GroupId Group {
            get {
                return KnownGroups.Sso;
            }
        }

        private IRepositoryAdministration Administration {
            get {
                if (_administration == null) {
                    var repoMeta = Connect(this);
                    _administration = repoMeta.Administration;
                }
                
                return _administration;
            }
        }
        
        
        /// <summary>
        /// When the provider indexer returns null, a failure result is set and nothing is changed.
        /// </summary>
        protected override void ExecuteJob() {
            var argument = GetArgument<SsoProviderNameArg>();
            var providerType = argument.Type;

            try {
                var provider = Administration.SsoProviders[providerType];
                if (provider != null) {
                    provider.Unregister();
                    
                    // Synchronization runs after the unregister, so an exception from it still
                    // gives a failure result although the provider is already unregistered. The
                    // repository name defaults to null when that argument is not given.
                    var repositoryName = GetValue(RepositoryNameArg.ID, null);
                    SsoProviderRegistrationHelper.SynchronizeAuthenticationSystems(repositoryName);

                    Result = new SuccessResult("Sso provider '{0}' has been unregistered", providerType);
                } else {
                    Result = new FailureResult("Sso provider '{0}' hasn't been found", argument.Type);
                }
            } catch (Exception ex) {
                Result = new FailureResult(ex, "Failed to unregister Sso provider '{0}'", argument.Type);
            }
        }
    }
}
