/*
 * Base for jobs that move repository data between the database and a file; subclasses decide only
 * what ExecuteTransfer does with each Transfer. The required arguments are the area and file name
 * plus whatever the chosen area needs. DoExecute connects, builds the area's transfers, runs each
 * one and folds the outcome into Result. Any exception along the way becomes a FailureResult.
 */
using System.Collections.Generic;
using System.Text;
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.ConsoleTools;
using ZalneZa.Common.ConsoleTools.Help;
using SolviTix.Repository.AdminTools.Arguments.ImportExport;
using SolviTix.Repository.AdminTools.Jobs.ImportExport;
using AlnoLix.Tree;
using System;
using ZalneZa.Common.ConsoleTools.Arguments.DMDB;
using SolviTix.Repository.AdminTools.Arguments.DBConnection;
using SolviTix.Repository.AdminTools.Help;

namespace SolviTix.Repository.AdminTools.Jobs
{
    internal abstract class RepositoryImpExJob : RepositoryJob
    {
        #region protected

        protected abstract bool ExecuteTransfer(Transfer t);

        protected override IEnumerable<ArgId> MandatorySpecificArgs
        {
            get
            {
                var result = new List<ArgId> { AreaArg.ID,
                                               FilenameArg.ID};
                // if Ok then we can require more Args according to area-id
                if (IsPresent(AreaArg.ID))
                {
                    // A throwaway AreaArg is built from the raw text, so the area's own required
                    // ids are known before the arguments are fully parsed. Each read of this
                    // property builds a new one.
                    var areaArg = new AreaArg(GetArgument(AreaArg.ID).RawArg);
                    result.AddRange(areaArg.MandatoryArgs);
                }
                return result;
            }
        }

        protected override IEnumerable<ArgId> OptionalSpecificArgs
        {
            get
            {
                var result = new List<ArgId> { ReplaceDriverArg.ID };
                // Same as above for optional ids; ReplaceDriverArg is always allowed.
                if (IsPresent(AreaArg.ID))
                {
                    var areaArg = new AreaArg(GetArgument(AreaArg.ID).RawArg);
                    result.AddRange(areaArg.OptionalArgs);
                }
                return result;
            }
        }

        public override GroupId Group { get { return KnownGroups.ImportExport; } }

        protected override void DoExecute()
        {
            try
            {
                var root = Connect(this);
                // The sequence is lazy, so the transfers are created inside ExecuteTransfers,
                // still within this try block.
                var transfers = GetArgument<AreaArg>().GetTransfers(root, this);
                StringBuilder errors;
                if (ExecuteTransfers(transfers, out errors))
                {
                    Result = new SuccessResult();
                }
                else
                {
                    Result = new FailureResult(errors.ToString());
                }
            }
            catch (Exception ex)
            {
                // Connection errors and exceptions thrown while creating or running transfers all
                // end here.
                Result = new FailureResult(ex);
            }
            
        }

        #endregion

        #region private

        /// <summary>
        /// Keeps going after a failed transfer, so every transfer runs. Each failure adds its type
        /// name, its messages and a dashed separator, for example "TransferMedia:" followed by that
        /// transfer's messages.
        /// </summary>
        private bool ExecuteTransfers(IEnumerable<Transfer> transfers, out StringBuilder errors)
        {
            errors = new StringBuilder();
            var result = true;
            foreach (var t in transfers)
            {
                var r = ExecuteTransfer(t);
                if (!r)
                {
                    result = false;
                    errors.AppendFormat("{0}:{1}", t.GetType().Name, Environment.NewLine);
                    errors.Append(t.TransferMessages.ToString());
                    errors.Append("------------------------------------");
                }
            }
            return result;
        }

        #endregion
    }
}
