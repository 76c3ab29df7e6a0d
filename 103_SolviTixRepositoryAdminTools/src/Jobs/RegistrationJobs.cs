/*
 * Defines two console jobs that add a repository registration or change one. Both require the
 * repository name, accept the same seven optional source and user arguments, and pass execution to
 * RegistrationWorker; they differ only in the addOnly flag. Each job owns a
 * DatabaseArgumentsAdjuster created with the shared catalog-and-tablespace initializer. Each
 * forwards FillArguments and AdjustArguments to that adjuster after the base class, so its
 * database arguments join the job's lists.
 */
using System.Collections.Generic;
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Common;
using ZalneZa.Common.Console.Common.Database;
using DatabaseArgumentsAdjuster = ZalneZa.Common.Console.Common.Database.DatabaseArgumentsAdjuster;
using ZalneZa.Common.Console.ConsoleTools;
using ZalneZa.Common.Console.ConsoleTools.Help;
using SolviTix.Repository.AdminTools.Arguments.Repository;
using SolviTix.Repository.AdminTools.Help;
using SolviTix.Repository.AdminTools.Jobs.Repository;

namespace SolviTix.Repository.AdminTools.Jobs
{
   /// <summary>Registration synchronizer Job console.</summary>
   class RegistrationAddChangeJob : AdminToolsBaseJob
   {
      /// <summary>
      /// The new modifier hides the base ID, so this job is looked up under its own id.
      /// </summary>
      public new static readonly JobId ID = JobId.Create("add-change-registration");
      private readonly DatabaseArgumentsAdjuster _argumentsAdjuster;
      /// <summary>
      /// This alternate name also selects the job, next to its id.
      /// </summary>
      private static readonly string[] AltNames =
         {
            "add-or-change-Registration"
         };

      public RegistrationAddChangeJob()
      {
         // The adjuster is created in the constructor because it needs this job instance.
         _argumentsAdjuster = new DatabaseArgumentsAdjuster(this, new[] { DbProviderFixture.Shared.InitCatalogAndTablespace });
      }

      protected override IEnumerable<string> AlternateNames
      {
         get { return AltNames; }
      }

      /// <summary>
      /// Returns a new array on each read, so a caller that changes it does not affect later reads.
      /// </summary>
      protected override IEnumerable<ArgId> MandatoryArgs
      {
         get { return new[] { RepositoryNameArg.ID }; }
      }

      protected override IEnumerable<ArgId> OptionalArgs
      {
         get
         {
            return new[]
                   {
                      AllUsersArg.ID,
                      SourceScopeArg.ID,
                      SourceNameArg.ID,
                      SourceDescriptionArg.ID,
                      SourceUriArg.ID,
                      SourceAdminUserArg.ID,
                      SourceAdminPasswordArg.ID
                   };
         }
      }

      public override string HelpDescription
      {
         get
         {
            return "Adds repository registration or changes existing.";
         }
      }

      public override GroupId Group
      {
         get { return KnownGroups.Registration; }
      }

      /// <summary>Executes synchronizer</summary>
      protected override void ExecuteJob()
      {
         var jobWorker = new RegistrationWorker(this);
         // Unlike RegistrationAddJob, this passes addOnly false. The flag is passed exactly as
         // named; its effect depends on RegistrationWorker.
         Result = jobWorker.ProceedRegistration(addOnly: false, changeOnly: false);
      }

      /// <summary>
      /// The base class fills the lists first, then the adjuster adds its database arguments on
      /// top.
      /// </summary>
      protected override void FillArguments(IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
      {
         base.FillArguments(mandatoryArgs, optionalArgs);
         _argumentsAdjuster.FillArguments(mandatoryArgs, optionalArgs);
      }

      /// <summary>
      /// Uses the same order as FillArguments: the base class first, then the adjuster.
      /// </summary>
      protected override void AdjustArguments(IArgumentLister argumentRegistry, IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
      {
         base.AdjustArguments(argumentRegistry, mandatoryArgs, optionalArgs);
         _argumentsAdjuster.AdjustArguments(argumentRegistry, mandatoryArgs, optionalArgs);
      }
   }

   /// <summary>Registration synchronizer Job console.</summary>
   class RegistrationAddJob : AdminToolsBaseJob
   {
      /// <summary>
      /// Uses a separate id from add-change-registration, and this job has no alternate names.
      /// </summary>
      public new static readonly JobId ID = JobId.Create("add-registration");

      private readonly DatabaseArgumentsAdjuster _argumentsAdjuster;

      public RegistrationAddJob()
      {
         // Built the same way as in RegistrationAddChangeJob, with the same initializer.
         _argumentsAdjuster = new DatabaseArgumentsAdjuster(this, new[] { DbProviderFixture.Shared.InitCatalogAndTablespace });
      }

      protected override IEnumerable<ArgId> MandatoryArgs
      {
         get { return new[] { RepositoryNameArg.ID }; }
      }

      /// <summary>
      /// This list repeats RegistrationAddChangeJob's list; a change to one list is not carried
      /// into the other.
      /// </summary>
      protected override IEnumerable<ArgId> OptionalArgs
      {
         get
         {
            return new[]
                   {
                      AllUsersArg.ID,
                      SourceScopeArg.ID,
                      SourceNameArg.ID,
                      SourceDescriptionArg.ID,
                      SourceUriArg.ID,
                      SourceAdminUserArg.ID,
                      SourceAdminPasswordArg.ID
                   };
         }
      }

      public override string HelpDescription
      {
         get
         {
            return "Adds repository registration if not already available.";
         }
      }

      public override GroupId Group
      {
         get { return KnownGroups.Registration; }
      }
      
      /// <summary>Executes synchronizer</summary>
      protected override void ExecuteJob()
      {
         var jobWorker = new RegistrationWorker(this);
         // The only difference from RegistrationAddChangeJob is addOnly true. Both jobs pass
         // changeOnly false.
         Result = jobWorker.ProceedRegistration(addOnly: true, changeOnly: false);
      }

      /// <summary>
      /// The base class fills the lists first, then the adjuster adds its database arguments.
      /// </summary>
      protected override void FillArguments(IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
      {
         base.FillArguments(mandatoryArgs, optionalArgs);
         _argumentsAdjuster.FillArguments(mandatoryArgs, optionalArgs);
      }

      /// <summary>
      /// Removes arguments in the same order as FillArguments: the base class first, then the
      /// adjuster.
      /// </summary>
      protected override void AdjustArguments(IArgumentLister argumentRegistry, IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
      {
         base.AdjustArguments(argumentRegistry, mandatoryArgs, optionalArgs);
         _argumentsAdjuster.AdjustArguments(argumentRegistry, mandatoryArgs, optionalArgs);
      }
   }
}
