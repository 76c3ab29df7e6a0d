/*
 * Writes one repository registration from the machine configuration to a text file, under the job
 * name export-registration or its aliases. The repository name and file name are required. The
 * target file must not exist yet. A missing registration, or a failure while writing, becomes a
 * failure result.
 */
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;
using ZalneZa.Common.ConsoleTools;
using ZalneZa.Common.ConsoleTools.Help;
using SolviTix.Repository.AdminTools.Arguments.ImportExport;
using SolviTix.Repository.AdminTools.Arguments.Repository;
using SolviTix.Repository.AdminTools.Help;
using AlnoLix.Tools.Configuration;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Argument = ZalneZa.Common.CommandLine.Argument;

namespace SolviTix.Repository.AdminTools.Jobs
{
    internal class RegistrationExportJob : Job
    {
        public static readonly JobId ID = JobId.Create("export-registration");

        private static readonly string[] altNames = { "ExportRegistration", "Registration-Export", "RegistrationExport" };

        protected override IEnumerable<string> AlternateNames
        {
            get { return altNames; }
        }

        protected override IEnumerable<ArgId> MandatoryArgs
        {
            get { return new[] { RepositoryNameArg.ID, FilenameArg.ID }; }
        }

        public override String HelpDescription
        {
            get { return "Exports local repository registration to a file."; }
        }

        public override GroupId Group
        {
            get { return KnownGroups.Registration; }
        }

        /// <summary>
        /// Only the file-not-exists check is set; base.Configure is not called in this override.
        /// </summary>
        protected override void Configure()
        {
            SetArgValidator(FilenameArg.ID, ArgumentValueValidator.IsFileNotExist);
        }

        protected override void DoExecute()
        {
            String fileName = GetValue(FilenameArg.ID);
            String repositoryName = GetValue(RepositoryNameArg.ID);

            var rConfig = AlnoLix.Tools.Configuration.DWCoreConfiguration.Singleton.GetMachineConfiguration();
            // Looks up the registration by repository name; the null check below handles a name
            // with no registration.
            var registration = rConfig.Registrations[repositoryName];

            if (registration != null)
            {
                String folder = Path.GetDirectoryName(fileName);
                // A bare name such as "reg.txt" has an empty directory part, so it falls back to
                // the entry assembly's folder, or to c:\ when that folder is null. For
                // "C:\out\reg.txt" the folder is "C:\out".
                folder = String.IsNullOrEmpty(folder) ? (Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) ?? @"c:\") : folder;
                // Creates the folder when missing and does nothing when it exists. This call sits
                // outside the try block, so a failure here is thrown rather than turned into a
                // result.
                Directory.CreateDirectory(folder);

                try
                {
                    // The registration's Export() text is written as-is. Any write error is caught
                    // below and becomes a failure result that names the file.
                    using (var sw = new StreamWriter(fileName))
                    {
                        sw.Write(registration.Export());
                        sw.Close();
                    }

                    Result = new SuccessResult("Registration of repository '{0}' was successfully exported to '{1}'", repositoryName, fileName);
                }
                catch (Exception ex)
                {
                    Result = new FailureResult(ex, "Error: writing file:{0}", fileName);
                }
            }
            else
            {
                Result = new FailureResult("Error: repository registration '{0}' does not exist.", repositoryName);
            }
        }
    }
}
