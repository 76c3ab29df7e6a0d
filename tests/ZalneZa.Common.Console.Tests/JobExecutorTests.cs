using System.IO;
using ZalneZa.Common.Console.Arguments.Database;
using ZalneZa.Common.Console.ConsoleTools;
using ZalneZa.Common.Database;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Database.Schema;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZalneZa.Common.Console.Tests
{
    public class JobExecutorTests
    {
        /// <summary> Runs the tool on the arguments as its Main does and returns what it printed. </summary>
        private static string Run(out JobResult result, params string[] args)
        {
            var output = new StringWriter();
            var saved = System.Console.Out;
            System.Console.SetOut(output);
            try
            {
                result = new JobExecutor(args, typeof(GreetJob).Assembly).Execute();
            }
            finally
            {
                System.Console.SetOut(saved);
            }
            return output.ToString();
        }

        [Fact]
        public void RunsTheChosenJobWithItsArgumentsPrintsHelpAndReportsWrongOrMissingArguments()
        {
            JobResult result;
            var output = Run(out result, "--job=greet", "--name=World", "--times=3");
            Assert.Equal(SuccessResult.Value, result.ErrorLevel);
            Assert.Equal("World", GreetJob.Greeted);
            Assert.Equal(3, GreetJob.Times);
            Assert.Contains("Message: Greeted World", output);

            output = Run(out result);
            Assert.Contains("--job=<job>", output);
            Assert.Matches(@"greet +Greets somebody", output);
            Assert.Contains("list-jobs", output);

            output = Run(out result, "--help=greet");
            Assert.Contains("GREET  (General)", output);
            Assert.Matches(@"Mandatory arguments:\s+--name", output);

            output = Run(out result, "--job=greet", "--times=x");
            Assert.Equal(FailureResult.Value, result.ErrorLevel);
            Assert.Contains("! times='x' (invalid value)", output);
            Assert.Contains("! name: missing", output);
            Assert.Contains("There were problems validating arguments", output);
        }

        [Fact]
        public void HelpForLogDescribesTheLoggingArguments()
        {
            JobResult result;
            var output = Run(out result, "--help=log");
            Assert.Equal(SuccessResult.Value, result.ErrorLevel);
            Assert.Contains("--log-level  Level of logging", output);
        }

        [Fact]
        public void JobsAndArgumentsAreFoundByTheirNamesAndUnknownOnesAreReported()
        {
            JobResult result;
            // Short names, slash prefix, quotes; job by its camel-cased name; a later value wins.
            Run(out result, "--job=Greet", "/n='Big World'", "--times=2", "--times=5");
            Assert.Equal("Big World", GreetJob.Greeted);
            Assert.Equal(5, GreetJob.Times);

            var output = Run(out result, "--job=greet", "--name=x", "-nm=y", "--other=1");
            Assert.Equal(SuccessResult.Value, result.ErrorLevel);
            Assert.Contains("x -nm=y: invalid", output);
            Assert.Contains("? --other=1: unknown", output);

            output = Run(out result, "--job=nosuch");
            Assert.Contains("There is no such a job: 'nosuch'", output);
            Assert.Contains("Usage:", output);

            output = Run(out result, "--help=nosuch");
            Assert.Contains("'nosuch' is unknown job. Try one of following", output);

            output = Run(out result, "--job=ListJobs", "--help-writer=File");
            Assert.Equal(FailureResult.Value, result.ErrorLevel);
            Assert.Contains("! help-file: missing", output);
        }

        [Fact]
        public void ASingleExistingFileGivesTheArgumentsOnePerLine()
        {
            var file = Path.GetTempFileName();
            File.WriteAllLines(file, new[] { "; comment", "job=greet", "", "# name=no", "name=\"from file\"" });
            try
            {
                JobResult result;
                Run(out result, file);
                Assert.Equal(SuccessResult.Value, result.ErrorLevel);
                Assert.Equal("from file", GreetJob.Greeted);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void AFailingJobEndsWithAFailureNamingTheException()
        {
            JobResult result;
            var output = Run(out result, "--job=greet", "--name=nobody");
            Assert.Equal(FailureResult.Value, result.ErrorLevel);
            Assert.IsType<System.InvalidOperationException>(result.Exception);
            Assert.Contains("MAIN EXCEPTION : InvalidOperationException: Nobody to greet", output);
        }

        [Fact]
        public void ListArgumentsTakeValuesOfTheirUniverseInTheirSelectionType()
        {
            JobResult result;
            // Multi selection: repeated and comma-separated values combine into flags.
            Run(out result, "--job=probe", "--db-create-mode=CreateNewUser", "--db-create-mode=UseOrCreateDatabase,UseOrCreateSchema");
            Assert.Equal(DbCreateMode.CreateNewUser | DbCreateMode.UseOrCreateDatabase | DbCreateMode.UseOrCreateSchema,
                ProbeJob.Last.GetArgument<DbCreateModeArg>().AsFlags);

            // Single selection, by short name, alternate long name or enum name.
            Run(out result, "--job=probe", "--provider=PostgreSql");
            Assert.Equal(ProviderType.PostgreSql, ProbeJob.Last.GetArgument<DbProviderArg>().FirstItem);
            Run(out result, "--job=probe", "--db-provider=ms");
            Assert.Equal(ProviderType.SqlServer, ProbeJob.Last.GetArgument<DbProviderArg>().FirstItem);

            var output = Run(out result, "--job=probe", "--db-provider=ms,oracle", "--db-create-mode=Sometimes");
            Assert.False(ProbeJob.Last.IsPresent(DbProviderArg.ID));
            Assert.False(ProbeJob.Last.IsPresent(DbCreateModeArg.ID));
            Assert.Contains("Number of items (2) doesn't match with selection-type", output);
            Assert.Contains("do not belong to item-universe", output);
        }

        [Fact]
        public void DatabaseArgumentsAreRequiredAsTheChosenProviderNeeds()
        {
            JobResult result;
            Run(out result, "--job=database", "--db-provider=ms", "--db-server=srv", "--integrated-security=sspi");
            Assert.Equal(SuccessResult.Value, result.ErrorLevel);

            Run(out result, "--job=database", "--db-provider=oracle", "--tns=orcl", "--db-user=u", "--db-password=p");
            Assert.Equal(SuccessResult.Value, result.ErrorLevel);

            var output = Run(out result, "--job=database", "--db-provider=postgres", "--db-server=srv");
            Assert.Equal(FailureResult.Value, result.ErrorLevel);
            Assert.Contains("! db-user: missing", output);
            Assert.Contains("! db-password: missing", output);
            Assert.DoesNotContain("! tns", output);

            output = Run(out result, "--job=database", "--db-server=srv");
            Assert.Equal(FailureResult.Value, result.ErrorLevel);
            Assert.Contains("Database provider not specified", output);
        }
    
        [Fact]
        public void CreateDatabaseJobMakesTheDatabaseItsOwnerAndSchemaOnPostgreSqlAndTheDropDescriptorRemovesThem()
        {
            var name = "zz_cdb_" + System.Guid.NewGuid().ToString("N").Substring(0, 8);
            JobResult result;
            var output = Run(out result, "--job=create-database", "--db-provider=postgres", "--db-server=localhost",
                "--db-system-user-name=suite", "--db-system-user-password=suite",
                "--db-schema-user-name=" + name, "--db-schema-user-password=Owner pw1", "--db-database-name=" + name);
            Assert.True(SuccessResult.Value == result.ErrorLevel, output);

            var builder = ConnectionStrings.GetPostgreConnectionStringBuilder();
            builder.DataSource.Host = "localhost";
            builder.Database = "suite";
            builder.UserId = "suite";
            builder.Password = "suite";
            var manager = (IPostgreSqlManager)DatabaseAccessFactory.GetByProviderType(ProviderType.PostgreSql).GetDatabaseManager(builder.GetFull());
            Assert.Equal(name, manager.GetDatabaseOwner(name));
            // The schema initializer ran as the new owner, with the password it was given.
            builder.Database = name;
            builder.UserId = name;
            builder.Password = "Owner pw1";
            Assert.Contains("items", DatabaseAccessFactory.GetByProviderType(ProviderType.PostgreSql).GetDatabaseManager(builder.GetFull()).GetTables());

            CreateDatabaseJob.Created.ToDropDatabaseDescriptor().ToDatabaseCleaner().Drop();
            Assert.False(manager.DoesDatabaseExist(name));
            Assert.False(manager.DoesRoleExists(name));
        }
    }
}
