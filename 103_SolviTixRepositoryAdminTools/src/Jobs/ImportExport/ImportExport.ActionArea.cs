/*
 * Exports or imports one part of the repository metadata to or from the file given by the filename
 * argument, with one subclass for each part. The five areas are shared static instances, so their
 * IsExport flag is shared state. A caller sets that flag before FillArguments, which adds
 * area-specific arguments to a job's mandatory and optional lists, and before AdjustArguments,
 * which removes them again. Import takes a replaceContent flag from the caller. Some areas also
 * read the replace-driver and keep-user-settings flags, which are false when absent.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using ZalneZa.Common.Console;
using ZalneZa.Common.Extenders;
using ZalneZa.Repository.Metadata;
using SolviTix.Repository.AdminTools.Arguments;
using SolviTix.Repository.AdminTools.Arguments.ImportExport;
using SolviTix.Repository.AdminTools.Arguments.Repository;

namespace SolviTix.Repository.AdminTools.Jobs.ImportExport
{
   /// <summary>
   /// Each subclass is private and reached only through the static fields, so there is exactly one
   /// object per area.
   /// </summary>
   internal abstract class ActionArea
   {
      #region Instances

      /// <summary>
      /// Each field holds a single shared instance, so IsExport set on it is seen by every user of
      /// that area.
      /// </summary>
      public static readonly ActionArea Repository = new RepositoryArea();
      public static readonly ActionArea Sso = new SsoArea();
      public static readonly ActionArea Project = new ProjectArea();
      public static readonly ActionArea Projects = new ProjectsArea();
      public static readonly ActionArea SharedMedia = new SharedMediaArea();

      /// <summary>
      /// All holds the same five objects as the named fields, not copies, so a flag set through All
      /// is also seen through the named fields.
      /// </summary>
      [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity",
         Justification = "Projects and SharedMedia cannot be import/exported without <project> parameter")]
      public static readonly ActionArea[] All =
         {
            // Global Action Areas
            Repository, Sso, Project, Projects, SharedMedia
         };
      #endregion

      #region Properties
      public abstract string Name { get; }

      /// <summary>
      /// Starts as false, so an area is in import mode until it is set.
      /// </summary>
      private bool _isExport;
      /// <summary>Specifies, if ActionArea is being used for import or export. This value must be set by ActionKind!</summary>
      public bool IsExport
      {
         get { return _isExport; }
         set { _isExport = value; }
      }

      #endregion

      #region Methods

      /// <summary>
      /// Implementations read the target path from the filename argument and save the stream they
      /// obtain to it.
      /// </summary>
      public abstract void Export(IRepositoryMetadata repository, IArgumentProvider arguments);
      /// <summary>
      /// Implementations open the file named by the filename argument for reading and pass the
      /// stream to the repository or project import call.
      /// </summary>
      public abstract void Import(IRepositoryMetadata repository, IArgumentProvider arguments, bool replaceContent);
      /// <summary>
      /// An absent keep-user-settings argument yields false.
      /// </summary>
      private static bool GetKeepUserSettings(IArgumentProvider arguments)
      {
         var value = arguments.GetValue<bool>(KeepUserSettingsArg.ID, false);
         return value;
      }

      /// <summary>
      /// An absent replace-driver argument yields false.
      /// </summary>
      private static bool GetReplaceSsoDrivers(IArgumentProvider arguments)
      {
         var value = arguments.GetValue<bool>(ReplaceDriverArg.ID, false);
         return value;
      }

      /// <summary>Allows to change list of mandatory or optional arguments in context of current ActionArea.</summary>
      /// <param name="mandatoryArgs">Current list of mandatory arguments in job.</param>
      /// <param name="optionalArgs">Current list of optional arguments in job.</param>
      public virtual void FillArguments(IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs) { }

      /// <summary>Allows to change list of mandatory or optional arguments in context of current ActionArea.</summary>
      /// <param name="argumentRegistry">List of all arguments in job.</param>
      /// <param name="mandatoryArgs">Current list of mandatory arguments in job.</param>
      /// <param name="optionalArgs">Current list of optional arguments in job.</param>
      public virtual void AdjustArguments(IArgumentLister argumentRegistry, IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs) { }

      #endregion

      #region Nested classes

      /// <summary>
      /// Moves the whole repository as one stream; import also honours the replace-driver and
      /// keep-user-settings flags.
      /// </summary>
      private sealed class RepositoryArea : ActionArea
      {
         public override string Name { get { return "Repository"; } }

         public override void Export(IRepositoryMetadata repository, IArgumentProvider arguments)
         {
            // The null default means an absent filename is passed on as null rather than raising
            // an error here.
            var filename = arguments.GetValue(FilenameArg.ID, null);
            // The exported stream is disposed after it is saved, even if saving throws.
            using (var stream = repository.Administration.ExportRepository())
            {
               stream.SaveToFile(filename);
            }
         }

         public override void Import(IRepositoryMetadata repository, IArgumentProvider arguments, bool replaceContent)
         {
            var filename = arguments.GetValue(FilenameArg.ID, null);
            // File.OpenRead throws if the file does not exist; the stream stays open for the whole
            // import call.
            using (var stream = File.OpenRead(filename))
            {
               // The arguments are passed in this order: stream, replaceContent, the
               // replace-drivers flag, then the keep-user-settings flag.
               repository.Administration.ImportRepository(stream, replaceContent,
                  GetReplaceSsoDrivers(arguments), GetKeepUserSettings(arguments));
            }
         }

         /// <summary>
         /// Offers the two optional flags that Import reads.
         /// </summary>
         public override void FillArguments(IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
         {
            optionalArgs.AddRange(ReplaceDriverArg.ID, KeepUserSettingsArg.ID);
         }

         /// <summary>
         /// Removes from the optional list the same two ids that FillArguments added.
         /// </summary>
         public override void AdjustArguments(IArgumentLister argumentRegistry, IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
         {
            base.AdjustArguments(argumentRegistry, mandatoryArgs, optionalArgs);
            optionalArgs.RemoveRange(ReplaceDriverArg.ID, KeepUserSettingsArg.ID);
         }
      }

      /// <summary>
      /// Works like RepositoryArea but for SSO data; import takes only the replace-driver flag, not
      /// keep-user-settings.
      /// </summary>
      private sealed class SsoArea : ActionArea
      {
         public override string Name { get { return "SSO"; } }

         public override void Export(IRepositoryMetadata repository, IArgumentProvider arguments)
         {
            var filename = arguments.GetValue(FilenameArg.ID, null);
            using (var stream = repository.Administration.ExportSso())
            {
               stream.SaveToFile(filename);
            }
         }

         public override void Import(IRepositoryMetadata repository, IArgumentProvider arguments, bool replaceContent)
         {
            var filename = arguments.GetValue(FilenameArg.ID, null);
            using (var stream = File.OpenRead(filename))
            {
               repository.Administration.ImportSso(stream, replaceContent,
                  GetReplaceSsoDrivers(arguments));
            }
         }

         /// <summary>
         /// Offers only the replace-driver flag, which is the one extra flag Import reads.
         /// </summary>
         public override void FillArguments(IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
         {
            optionalArgs.AddRange(ReplaceDriverArg.ID);
         }

         public override void AdjustArguments(IArgumentLister argumentRegistry, IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
         {
            base.AdjustArguments(argumentRegistry, mandatoryArgs, optionalArgs);
            optionalArgs.RemoveRange(ReplaceDriverArg.ID);
         }
      }

      /// <summary>
      /// Handles a single project: export needs a project name, and import uses one only if it is
      /// given.
      /// </summary>
      private sealed class ProjectArea : ActionArea
      {
         public const string Id = "Project";

         public override string Name { get { return Id; } }

         public override void Export(IRepositoryMetadata repository, IArgumentProvider arguments)
         {
            var filename = arguments.GetValue(FilenameArg.ID, null);
            // Reads the project value with no default, unlike the filename reads.
            var projectName = arguments.GetValue(ProjectArg.ID);
            // Names are compared case-insensitively with the invariant culture, so "Sales" finds
            // "SALES"; if several names differ only in case, the first in enumeration order wins.
            var project = repository.Projects.FirstOrDefault(
               p => string.Equals(p.Name, projectName, StringComparison.InvariantCultureIgnoreCase));
            if (project != null)
            {
               using (var stream = project.Export())
               {
                  stream.SaveToFile(filename);
               }
            }
            else
            {
               // When no project matches, the error is an AdminToolsException that carries the
               // requested name.
               throw new AdminToolsException(GetType(), "Export failed. No such project '{0}'", projectName);
            }
         }

         public override void Import(IRepositoryMetadata repository, IArgumentProvider arguments, bool replaceContent)
         {
            var filename = arguments.GetValue(FilenameArg.ID, null);
            // If the project argument is present, its value goes to ImportProject together with
            // false as the third argument; otherwise the one-argument overload is used.
            if (arguments.IsPresent(ProjectArg.ID))
            {
               var projectName = arguments.GetValue(ProjectArg.ID);
               using (var stream = File.OpenRead(filename))
               {
                  repository.ImportProject(stream, projectName, false);
               }
            }
            else
            {
               using (var stream = File.OpenRead(filename))
               {
                  repository.ImportProject(stream);
               }
            }
         }

         public override void FillArguments(IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
         {
            // Depends on IsExport being set first. On export the project becomes mandatory. On
            // import it becomes optional unless it is already mandatory, so it never lands in both
            // lists.
            if (IsExport)
            {
               mandatoryArgs.AddRange(ProjectArg.ID);
            }
            else
            {
               if (!mandatoryArgs.Contains(ProjectArg.ID))
               {
                  optionalArgs.AddRange(ProjectArg.ID);
               }
            }
         }

         /// <summary>
         /// IsExport must have the same value it had during FillArguments, because it chooses which
         /// list the project id is removed from.
         /// </summary>
         public override void AdjustArguments(IArgumentLister argumentRegistry, IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
         {
            base.AdjustArguments(argumentRegistry, mandatoryArgs, optionalArgs);
            if (IsExport)
            {
               mandatoryArgs.RemoveRange(ProjectArg.ID);
            }
            else
            {
               optionalArgs.RemoveRange(ProjectArg.ID);
            }
         }
      }

      /// <summary>
      /// Moves the set of projects as one stream: export passes null to ExportProjects, and import
      /// adds the keep-user-settings flag.
      /// </summary>
      private sealed class ProjectsArea : ActionArea
      {
         public override string Name { get { return "Projects"; } }

         public override void Export(IRepositoryMetadata repository, IArgumentProvider arguments)
         {
            var filename = arguments.GetValue(FilenameArg.ID, null);
            // The exported stream is disposed after it is saved, as in the other areas.
            using (var stream = repository.ExportProjects(null))
            {
               stream.SaveToFile(filename);
            }
         }

         public override void Import(IRepositoryMetadata repository, IArgumentProvider arguments, bool replaceContent)
         {
            var filename = arguments.GetValue(FilenameArg.ID, null);
            using (var stream = File.OpenRead(filename))
            {
               repository.ImportProjects(stream, replaceContent: replaceContent, keepUserSettings: GetKeepUserSettings(arguments));
            }
         }

         /// <summary>
         /// Offers only keep-user-settings, because Import reads no replace-driver flag here.
         /// </summary>
         public override void FillArguments(IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
         {
            optionalArgs.AddRange(KeepUserSettingsArg.ID);
         }

         public override void AdjustArguments(IArgumentLister argumentRegistry, IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
         {
            base.AdjustArguments(argumentRegistry, mandatoryArgs, optionalArgs);
            optionalArgs.RemoveRange(KeepUserSettingsArg.ID);
         }
      }

      /// <summary>
      /// Moves the shared media of one project, which is looked up by its name from the project
      /// argument.
      /// </summary>
      private sealed class SharedMediaArea : ActionArea
      {
         public const string Id = "Media";
         public override string Name { get { return Id; } }

         public override void Export(IRepositoryMetadata repository, IArgumentProvider arguments)
         {
            var filename = arguments.GetValue(FilenameArg.ID, null);
            var projectName = arguments.GetValue(ProjectArg.ID, null);
            // Looks the project up with the indexer, not with the case-insensitive search that
            // ProjectArea uses.
            var project = repository.Projects[projectName];
            using (var stream = project.ExportSharedMedia())
            {
               stream.SaveToFile(filename);
            }
         }

         public override void Import(IRepositoryMetadata repository, IArgumentProvider arguments, bool replaceContent)
         {
            var filename = arguments.GetValue(FilenameArg.ID, null);
            var projectName = arguments.GetValue(ProjectArg.ID, null);
            var project = repository.Projects[projectName];
            using (var stream = File.OpenRead(filename))
            {
               project.ImportSharedMedia(stream, replaceContent);
            }
         }

         /// <summary>
         /// Moves the project from optional to mandatory only when it is already in the optional
         /// list; otherwise both lists stay unchanged. For example, if ProjectArea has just added
         /// the project as optional on import, this call makes it mandatory.
         /// </summary>
         public override void FillArguments(IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
         {
            if (optionalArgs.Contains(ProjectArg.ID))
            {
               optionalArgs.Remove(ProjectArg.ID);
               mandatoryArgs.AddRange(ProjectArg.ID);
            }
         }

         /// <summary>
         /// Removes the project from the mandatory list whether or not FillArguments moved it
         /// there, and does not put it back into the optional list.
         /// </summary>
         public override void AdjustArguments(IArgumentLister argumentRegistry, IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
         {
            base.AdjustArguments(argumentRegistry, mandatoryArgs, optionalArgs);
            mandatoryArgs.RemoveRange(ProjectArg.ID);
         }
      }
      #endregion
   }
}
