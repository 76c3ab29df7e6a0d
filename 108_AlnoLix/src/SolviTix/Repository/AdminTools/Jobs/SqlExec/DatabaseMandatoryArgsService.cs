/*
 * Works out the mandatory arguments for a database connection from the selected provider and from
 * which arguments are present. Microsoft always needs provider and server, plus either integrated
 * security or user and password. Oracle always needs provider, user and password, plus either TNS
 * or server and SID. Subclasses can adjust either list through the two Edit hooks before it
 * becomes the Result.
 */
using ZalneZa.Common.CommandLine;
using SolviTix.Repository.AdminTools.Arguments.Database;
using System.Collections.Generic;

namespace SolviTix.Repository.AdminTools.Jobs.SqlExec
{
    internal class DatabaseMandatoryArgsService : ProviderArgService<IEnumerable<ArgId>>
    {
        /// <summary>
        /// Used only to test which arguments were given.
        /// </summary>
        private readonly IArgumentProvider arguments;

        public DatabaseMandatoryArgsService(IArgumentProvider arguments)
        {
            this.arguments = arguments;
        }

        /// <summary>
        /// Example: with IntegratedSecurity present, the list is provider, server, integrated
        /// security. Without it, the list is provider, server, user, password.
        /// </summary>
        public sealed override void RunMicrosoft()
        {
            var args = new List<ArgId>
                {
                    ProviderArg.ID,
                    DBServerArg.ID
                };

            // args2 refers to the same list as args, not a copy.
            var args2 = args;
            if (arguments.IsPresent(IntegratedSecurityArg.ID))
            {
                args2.Add(IntegratedSecurityArg.ID);
            }
            else
            {
                args2.AddRange(
                    new[]
                    {
                        DBUserArg.ID,
                        DBPasswordArg.ID
                    });
            }

            EditMicrosoftArgs(args2);

            Result = args2;
        }

        /// <summary>
        /// Example: with TNS present, the list is provider, user, password, TNS. Without it, the
        /// list is provider, user, password, server, SID.
        /// </summary>
        public sealed override void RunOracle()
        {
            var args = new List<ArgId>
                {
                    ProviderArg.ID,
                    DBUserArg.ID, 
                    DBPasswordArg.ID
                };

            var args2 = args;
            if (arguments.IsPresent(TNSArg.ID))
            {
                args2.Add(TNSArg.ID);
            }
            else
            {
                args2.AddRange(
                    new[]
                    {
                        DBServerArg.ID,
                        SIDArg.ID,
                    });
            }

            EditOracleArgs(args2);

            Result = args2;
        }

        /// <summary>
        /// Hook that runs after the Microsoft list is built and before it is stored. Changes made
        /// to the passed list show up directly in Result.
        /// </summary>
        protected virtual void EditMicrosoftArgs(List<ArgId> args)
        {
        }

        /// <summary>
        /// Same hook for the Oracle list.
        /// </summary>
        protected virtual void EditOracleArgs(List<ArgId> args)
        {
        }
    }
}
