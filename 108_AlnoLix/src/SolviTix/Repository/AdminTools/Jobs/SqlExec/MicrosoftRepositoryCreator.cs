/*
 * Creates a repository schema for the repository create job over an admin connection. The steps
 * run in order: open the connection, optionally drop the database, refuse if a repository already
 * exists, then run the script file. Any exception along the way becomes a FailureResult instead of
 * propagating.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.ConsoleTools;
using SolviTix.Repository.AdminTools.Arguments.Database;
using SolviTix.Repository.AdminTools.Arguments.SqlExec;
using SolviTix.Repository.AdminTools.Jobs.AdminConnection;

namespace SolviTix.Repository.AdminTools.Jobs.SqlExec
{
	internal class MicrosoftRepositoryCreator : RepositoryCreator
	{
		public MicrosoftRepositoryCreator (RepositoryCreateJob job)
			: base(job)
		{}

		public override IEnumerable<ArgId> MandatoryArgs
		{
			get
			{
				var retval = new[] 
		        	         	{
		                            ScriptFileArg.ID,
		                            DBCatalogArg.ID,
		                        };

				return new Common.ArgumentsHelper(Job).DBCatalogMandatoryArgs(retval);
			}
		}

		public override JobResult Execute()
		{
			try
			{
				var conn = CreateAdminConnection(Job);

				var dbname = Job.GetValue(DBCatalogArg.ID);

				// Short-circuit && means GetArgument is reached only when the switch is present.
				// Because the drop precedes the existence check, a database that DropSchema
				// removed is no longer found as existing.
				if (Job.IsPresent(DropExistingArg.ID) && Job.GetArgument<DropExistingArg>().IsTrue)
				{
					Logger.Debug("Dropping database if exist...");
					conn.DropSchema();
					Logger.Debug("Dropping database if exist... finished");
				}

				if (RepositoryExist(conn, dbname))
				{
					return new FailureResult("Repository '{0}' already exists", dbname);
				}
		
				// Create the schema
				var script = Job.GetValue(ScriptFileArg.ID);
				conn.CreateSchema(script);

				return new SuccessResult("Schema has been successfully created");
			}
			catch (Exception ex)
			{
				return new FailureResult(ex);
			}
		}    

		private static bool RepositoryExist(DbAdminConnection conn, string dbname)
		{
			Logger.Debug("Checking whether repository '{0}' exists...", dbname);
			bool result;
			try
			{
				// Closing brackets are doubled so the name stays inside the brackets; for example,
				// a]b becomes "use [a]]b];". Any exception, such as a missing database or
				// sObjStore table, is taken as not existing.
				conn.ExecuteReader("use [" + dbname.Replace("]", "]]") + "];\nselect * from sObjStore;");
				result = true;
			}
			catch
			{
				result = false;
			}
			Logger.Debug("Checking whether repository '{0}' exists... {1}", dbname, result ? "YES" : "NO");
			return result;
		}
	}
}
