/*
 * Creates a repository using a provider-specific RepositoryCreator. The job builds the creator
 * once and caches it. If a ProviderArg is present, the provider picks a Microsoft or Oracle
 * creator; otherwise a FallbackBuilder is used. That cached creator supplies the mandatory and
 * optional argument lists and also performs the execution, so what the job needs and what it does
 * always match the same provider. The help output builds temporary creators for both providers to
 * list the extra arguments each one requires.
 */
using System.Collections.Generic;
using System.Linq;
using SolviTix.Repository.AdminTools.Arguments.CAS;
using SolviTix.Repository.AdminTools.Arguments.Database;
using SolviTix.Repository.AdminTools.Arguments.Repository;
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.ConsoleTools;
using ZalneZa.Common.ConsoleTools.Help;
using SolviTix.Repository.AdminTools.Jobs.SqlExec;
using ZalneZa.Common.CommandLine.Arguments.Services;
using SolviTix.Repository.AdminTools.Arguments;
using AlnoLix.Tools.Configuration.Interfaces;
using SolviTix.Repository.AdminTools.Common;


namespace SolviTix.Repository.AdminTools.Jobs
{
    internal class RepositoryCreateJob : Job
    {
        public static readonly JobId ID = JobId.Create("create-repository");
        private static readonly string[] altNames = new[] { "build-repository", "CreateRepository", "BuildRepository" };

        protected override IEnumerable<string> AlternateNames { get { return altNames; } }

        /// <summary>
        /// Maps each provider branch to its creator; RunService calls one of these methods and
        /// returns the Result it set.
        /// </summary>
        private class RepositoryCreatorBuilder : ProviderArgService<RepositoryCreator>
        {
            private readonly RepositoryCreateJob job;

            public RepositoryCreatorBuilder(RepositoryCreateJob job)
            {
                this.job = job;
            }

            public override void RunMicrosoft()
            {
                Result = new MicrosoftRepositoryCreator(job);
            }

            public override void RunOracle()
            {
                Result = new OracleRepositoryCreator(job);
            }
        }

        private RepositoryCreator _creator;
        /// <summary>
        /// Whichever creator is chosen on first access is kept for the rest of this job instance;
        /// _creator is never reset.
        /// </summary>
        private RepositoryCreator Creator
        {
            get
            {
                if (_creator == null)
                {
                    Argument arg;
                    if (TryGetArgument(ProviderArg.ID, out arg))
                    {
                        _creator = ((ProviderArg)arg).RunService(new RepositoryCreatorBuilder(this));
                    }
                    else
                    {
                        // When no provider was given, FallbackBuilder supplies the argument lists
                        // and execution.
                        _creator = new FallbackBuilder(this);
                    }
                }
                return _creator;
            }
        }

        /// <summary>
        /// Both argument lists come from the current creator, so they change with the provider that
        /// was selected.
        /// </summary>
        protected override IEnumerable<ArgId> MandatoryArgs { get { return Creator.MandatoryArgs; } }
        protected override IEnumerable<ArgId> OptionalArgs { get { return Creator.OptionalArgs; } }

        public override string HelpDescription
        {
            get
            {
                return "Creates repository using specified script file(s)";
            }
        }

        public override GroupId Group
        {
            get
            {
                return SolviTix.Repository.AdminTools.Help.KnownGroups.Repository;
            }
        }

        protected override void DoExecute()
        {
            Result = Creator.Execute();
        }

        /// <summary>
        /// Writes one paragraph per provider, "ms" first and then "oracle". Each one lists that
        /// creator's mandatory arguments except ProviderArg, which is already covered.
        /// </summary>
        protected override void WriteMandatoryArgsHelp(ZalneZa.Common.CommandLine.Help.HelpContext ctx)
        {
            IEnumerable<ArgId> additionalArgs;

            using (ctx.Text.AppendPara("'ms' also requires:"))
            {
                // A new creator is built here only to read its MandatoryArgs; it never runs.
                var b = new MicrosoftRepositoryCreator(this);
                additionalArgs = b.MandatoryArgs.Except(new[] { ProviderArg.ID });
                foreach (ArgId id in additionalArgs)
                {
                    Argument arg;
                    ((IArgumentLister)ctx.RegistryArguments).TryGetArgument(id, out arg);
                    // Each remaining ID is looked up in the help context's argument registry, and
                    // that argument writes its own help.
                    arg.WriteHelp(ctx);
                }
            }

            using (ctx.Text.AppendPara("'oracle' also requires:"))
            {
                var b = new OracleRepositoryCreator(this);

                additionalArgs = b.MandatoryArgs.Except(new[] { ProviderArg.ID });
                foreach (ArgId id in additionalArgs)
                {
                    Argument arg;
                    ((IArgumentLister)ctx.RegistryArguments).TryGetArgument(id, out arg);
                    arg.WriteHelp(ctx);
                }
            }
        }
    }
}
