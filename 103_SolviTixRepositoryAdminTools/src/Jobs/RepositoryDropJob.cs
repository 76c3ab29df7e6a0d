namespace SolviTix.Repository.AdminTools.Jobs
{
    using ZalneZa.Common.Console;
    using ZalneZa.Common.Console.Arguments.Database;
    using ZalneZa.Common.Console.Common;
    using ZalneZa.Common.Console.Common.Database;
    using DatabaseArgumentsAdjuster = ZalneZa.Common.Console.Common.Database.DatabaseArgumentsAdjuster;
    using ZalneZa.Common.Console.ConsoleTools;
    using ZalneZa.Common.Console.ConsoleTools.Help;
    using ZalneZa.Common.Console.Help;
    using ZalneZa.Repository.Common.Exceptions;
    using SolviTix.Repository.AdminTools.Arguments.Repository;
    using SolviTix.Repository.AdminTools.Common;
    using SolviTix.Repository.AdminTools.Help;

    /// <summary>
    /// Job that removes specified repository
    /// </summary>
    internal class RepositoryDropJob : AdminToolsBaseJob
    {
        /// <summary>
        /// The job's ID
        /// </summary>
        public new static readonly JobId ID = JobId.Create("drop-repository");

        /// <summary>
        /// <see cref="DatabaseArgumentsAdjuster"/> that fills and adjusts arguments (<see cref="ArgId"/>) provided to this job.
        /// </summary>
        private readonly DatabaseArgumentsAdjuster _argumentsAdjuster;

        /// <summary>
        /// Creates a new instance of <see cref="RepositoryDropJob"/>.
        /// </summary>
        public RepositoryDropJob()
        {
            this._argumentsAdjuster = new DatabaseArgumentsAdjuster(this);
            this._argumentsAdjuster.Fixtures.Add(DbProviderFixture.Shared.SystemUser);
        }

        /// <summary>
        /// Gets a short description of the job's functionality.
        /// </summary>
        public override string HelpDescription
        {
            get { return "Deletes repository database"; }
        }

        /// <summary>
        /// Gets the ID of a group of jobs to which this job belongs.
        /// </summary>
        public override GroupId Group
        {
            get { return KnownGroups.Repository; }
        }

        /// <summary>
        /// Overrides <see cref="Job.ExecuteJob"/> to do actual job.
        /// </summary>
        protected override void ExecuteJob()
        {
            // An unknown registration throws RepositoryRegistrationNotFound instead of setting a
            // failure result.
            var repName = this.GetValue(RepositoryNameArg.ID);
            var reg = ApplicationContext.Registrations[repName];
            if (reg != null)
            {
                // The drop descriptor is built from this job's database arguments, which the
                // adjuster fills in.
                var ddtf = new RepositoryDropDatabaseDescriptorFactory(this);
                var dds = ddtf.Execute<RepositoryDropDatabaseDescriptorFactory>().Descriptor;
                reg.DeleteRepositorySchema(dds);
            }
            else
            {
                throw new RepositoryRegistrationNotFound(GetType(), repName);
            }
            this.Result = new SuccessResult("Repository '{0}' successfully deleted", repName);
        }

        /// <summary>
        /// Fills in lists of mandatory and optional arguments.
        /// </summary>
        /// <param name="mandatoryArgs">Mandatory arguments.</param>
        /// <param name="optionalArgs">Optional arguments.</param>
        protected override void FillArguments(IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
        {
            base.FillArguments(mandatoryArgs, optionalArgs);

            // The adjuster's arguments are added after the base set and before the repository
            // name.
            this._argumentsAdjuster.FillArguments(mandatoryArgs, optionalArgs);

            mandatoryArgs.Add(RepositoryNameArg.ID);

            optionalArgs.Add(DbSchemaUserNameArg.ID);
            optionalArgs.Add(DbDropModeArg.ID);
            // The drop factory reads the database name as the create job takes it.
            optionalArgs.Add(DbDatabaseNameArg.ID);
        }

        /// <summary>
        /// Adjusts the mandatory and optional arguments.
        /// </summary>
        /// <param name="argumentRegistry">Argument registry</param>
        /// <param name="mandatoryArgs">Mandatory arguments.</param>
        /// <param name="optionalArgs">Optional arguments.</param>
        protected override void AdjustArguments(IArgumentLister argumentRegistry, IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
        {
            base.AdjustArguments(argumentRegistry, mandatoryArgs, optionalArgs);
            this._argumentsAdjuster.AdjustArguments(argumentRegistry, mandatoryArgs, optionalArgs);
        }

        /// <summary>
        /// Do extract job help
        /// </summary>
        /// <param name="jobdoc">the job doc to do</param>
        protected override void DoBuildHelp(IJobDocument jobdoc)
        {
            base.DoBuildHelp(jobdoc);
            // Setting more detailed notes about argument usage
            IArgumentDocument argDoc;
            // The note is added only when the help document lists the schema user argument.
            if (jobdoc.Arguments.TryGet(DbSchemaUserNameArg.ID,out argDoc))
            {
                argDoc.Notes.Add(
                        new TextUnit("mandatory when "),
                        new ZalneZa.Common.Console.Help.TextUnits.HighlightUnit(DbDropModeArg.ID.AsString),
                        new TextUnit(" contains value '"),
                        new ZalneZa.Common.Console.Help.TextUnits.HighlightUnit(DbDropMode.DropAll.ToString()),
                        new TextUnit("'"));
            }
        }
    }
}
