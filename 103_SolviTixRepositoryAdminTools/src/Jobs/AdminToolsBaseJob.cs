/*
 * Base for admin-tool jobs that sets up a user and client session before any job logic runs. The
 * sealed DoExecute creates a user context and an application context with fire-and-forget logging
 * and the job's log arguments. It registers one fresh GUID-based session with both ClientSession
 * and the user context, and only then calls the subclass's ExecuteJob.
 */
using ZalneZa.Common;
using ZalneZa.Common.Application;
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.ConsoleTools;
using ZalneZa.Common.Console.Common.Database;
using ZalneZa.Common.Console.Arguments.Database;
using ZalneZa.Common.Console.Common;
using ZalneZa.Common.Console.Help;
using ZalneZa.Common.Security;
using ZalneZa.Common.Service;
using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.Metadata.Sso;
using SolviTix.Repository.AdminTools.Arguments.Repository;
using SolviTix.Repository.AdminTools.Common;
using SolviTix.Repository.AdminTools.Help;
using System;
using ZalneZa.Common.Database.Schema.SqlServer;

namespace SolviTix.Repository.AdminTools.Jobs
{
    abstract class AdminToolsBaseJob : ZalneZa.Common.Console.ConsoleTools.Job
    {
        protected sealed override void DoExecute()
        {
            var userContext = new UserContext();

            var applicationContext = new ApplicationContext(LogMode.FireAndForget, base.LogArguments);

            // A new GUID is generated on every run, so two executions never share a session id.
            var clientSessionId = new SessionId(Guid.NewGuid().ToString());
            ClientSession.Initialize(clientSessionId);
            userContext.CreateSession(clientSessionId);

            // Subclasses cannot override DoExecute, so this ordering holds for every job: the
            // session is initialised before ExecuteJob runs.
            ExecuteJob();
        }

        protected abstract void ExecuteJob();
    }
}
