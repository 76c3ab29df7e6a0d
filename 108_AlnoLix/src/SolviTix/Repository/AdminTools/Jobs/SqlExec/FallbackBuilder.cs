/*
 * Acts as a RepositoryCreator that requires only the provider argument and whose Execute always
 * returns a FailureResult reporting wrongly set schema arguments.
 */
using System.Collections.Generic;
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.ConsoleTools;
using SolviTix.Repository.AdminTools.Arguments.Database;

namespace SolviTix.Repository.AdminTools.Jobs.SqlExec
{
    internal class FallbackBuilder : RepositoryCreator
    {
        public FallbackBuilder(RepositoryCreateJob job)
            : base(job)
        {
        }

        public override IEnumerable<ArgId> MandatoryArgs
        {
            get { return new[] {ProviderArg.ID}; }
        }

        /// <summary>
        /// Nothing is created; the failure result is the only outcome.
        /// </summary>
        public override JobResult Execute()
        {
            return new FailureResult("Schema arguments weren't set correctly.");
        }
    }
}
