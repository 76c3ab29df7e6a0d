/*
 * Defines the jobs and arguments that the console tool tests run through the job framework.
 * GreetJob takes a mandatory name and an optional integer count, copies them into static fields,
 * and fails on one chosen name. ProbeJob keeps its own instance so a test can inspect the
 * arguments it received. DatabaseJob and CreateDatabaseJob hand argument filling and adjusting to
 * a DatabaseArgumentsAdjuster built in their constructors. CreateDatabaseJob also turns its
 * arguments into a descriptor and creates a database with a one-table schema. The static fields
 * are shared by all instances, so a test must run the job before it reads them.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Common.Console.Arguments;
using ZalneZa.Common.Console.Common.Database;
using ZalneZa.Common.Console.ConsoleTools;
using ZalneZa.Common.Database.Schema;

namespace ZalneZa.Common.Console.Tests
{
    /// <summary> A tool's job, registered the way the admin tools register theirs: a Job subclass with its ID. </summary>
    public class GreetJob : Job
    {
        public static readonly JobId ID = JobId.Create("greet");

        /// <summary>
        /// Static, so the values of the last run stay readable after the job finishes; each
        /// execution overwrites both fields.
        /// </summary>
        internal static string Greeted;
        internal static int Times;

        protected override IEnumerable<ArgId> MandatoryArgs
        {
            get { return new[] { NameArg.ID }; }
        }

        protected override IEnumerable<ArgId> OptionalArgs
        {
            get { return new[] { TimesArg.ID }; }
        }

        public override string HelpDescription
        {
            get { return "Greets somebody"; }
        }

        protected override void DoExecute()
        {
            // Greeted is assigned before the name is checked, so a failed run still records the
            // name it was given.
            Greeted = GetValue(NameArg.ID);
            // The 0 is passed to GetValue together with the key, while TimesArg declares "1" as
            // its own default.
            Times = GetValue(TimesArg.ID, 0);
            // The name "nobody" makes DoExecute throw, which lets tests follow the failure path of
            // a job.
            if (Greeted == "nobody")
                throw new InvalidOperationException("Nobody to greet");
            // The result text is formatted from the name, so the name "ann" gives "Greeted ann".
            Result = new SuccessResult("Greeted {0}", Greeted);
        }
    }

    public class NameArg : Argument
    {
        public static readonly ArgId ID = ArgId.Create("name");

        /// <summary>
        /// "n" is an additional short name by which this argument can be given.
        /// </summary>
        protected override IEnumerable<string> ShortNames
        {
            get { return new[] { "n" }; }
        }
    }

    public class TimesArg : IntegerArgument
    {
        public static readonly ArgId ID = ArgId.Create("times");

        protected override string DefaultValue
        {
            get { return "1"; }
        }

        /// <summary>
        /// A value is valid only if int.TryParse accepts it: "12" and "-3" pass, while "x" and a
        /// number past Int32.MaxValue fail.
        /// </summary>
        protected override bool IsValueValid(string v)
        {
            int n;
            return int.TryParse(v, out n);
        }
    }

    /// <summary> Keeps itself after running, so a test can read the arguments it was given. </summary>
    public class ProbeJob : Job
    {
        public static readonly JobId ID = JobId.Create("probe");

        /// <summary>
        /// Set to the running instance inside DoExecute, so it holds the job most recently
        /// executed.
        /// </summary>
        internal static ProbeJob Last;

        protected override IEnumerable<ArgId> OptionalArgs
        {
            // Both database arguments are optional, so the probe runs whether or not they are
            // given.
            get { return new[] { Arguments.Database.DbCreateModeArg.ID, Arguments.Database.DbProviderArg.ID }; }
        }

        protected override void DoExecute()
        {
            Last = this;
            Result = new SuccessResult();
        }
    }

    /// <summary> A database job, with its arguments adjusted the way the repository jobs adjust theirs. </summary>
    public class DatabaseJob : Job
    {
        public static readonly JobId ID = JobId.Create("database");

        /// <summary>
        /// Created in the constructor with this job, so it is ready before the framework calls
        /// FillArguments or AdjustArguments.
        /// </summary>
        private readonly DatabaseArgumentsAdjuster _argumentsAdjuster;

        public DatabaseJob()
        {
            _argumentsAdjuster = new DatabaseArgumentsAdjuster(this);
        }

        protected override void FillArguments(IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
        {
            // The job adds no arguments of its own and leaves the whole set to the adjuster.
            _argumentsAdjuster.FillArguments(mandatoryArgs, optionalArgs);
        }

        protected override void AdjustArguments(IArgumentLister argumentRegistry, IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
        {
            _argumentsAdjuster.AdjustArguments(argumentRegistry, mandatoryArgs, optionalArgs);
        }

        protected override void DoExecute()
        {
            Result = new SuccessResult();
        }
    }

    /// <summary> Creates a database, its owner and its schema from the job's arguments, as the repository create job does. </summary>
    public class CreateDatabaseJob : Job
    {
        public static readonly JobId ID = JobId.Create("create-database");

        internal static CreateDatabaseDescriptor Created;

        private readonly DatabaseArgumentsAdjuster _argumentsAdjuster;

        public CreateDatabaseJob()
        {
            // Besides the job, the adjuster receives a one-element array holding the shared
            // fixture's SchemaAndSystemUsers value.
            _argumentsAdjuster = new DatabaseArgumentsAdjuster(this, new[] { DbProviderFixture.Shared.SchemaAndSystemUsers });
        }

        protected override void FillArguments(IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
        {
            // The adjuster fills its arguments first; the database name and create mode are then
            // added as optional arguments on top of them.
            _argumentsAdjuster.FillArguments(mandatoryArgs, optionalArgs);
            optionalArgs.Add(Arguments.Database.DbDatabaseNameArg.ID);
            optionalArgs.Add(Arguments.Database.DbCreateModeArg.ID);
        }

        protected override void AdjustArguments(IArgumentLister argumentRegistry, IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
        {
            _argumentsAdjuster.AdjustArguments(argumentRegistry, mandatoryArgs, optionalArgs);
        }

        protected override void DoExecute()
        {
            // The descriptor is built by running the factory against this job, so it is read from
            // the arguments this job was given.
            var descriptor = new CreateDatabaseDescriptorFactory(this).Execute<CreateDatabaseDescriptorFactory>().Descriptor;
            var creator = descriptor.ToDatabaseCreator();
            // The schema initializer is registered before Create, so the items table is made
            // during creation and not afterwards.
            creator.SetSchemaInitializer(manager => manager.ExecuteNonQuery("create table items (id int)"));
            creator.Create();
            // Created is set only after Create returns, so if creation throws, the previous value
            // stays.
            Created = descriptor;
            Result = new SuccessResult();
        }
    }
}
