/*
 * Writes four connection entries into the "tblSystemProperties" key/value table of the database
 * that the job's own connection arguments address. The first entry is a full connection string
 * built from the same arguments, except that DesignerArgumentsProvider swaps in the repository
 * catalog as the initial catalog. The other three are a provider-type label, the APM value and the
 * project value. InsertOrUpdate writes each entry as an insert or an update depending on a row
 * count, and it skips blank values.
 */
namespace SolviTix.Repository.AdminTools.Jobs
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Linq;

	using SolviTix.Repository.AdminTools.Arguments.Repository;

	using ZalneZa.Common.Console;
	using ZalneZa.Common.Console.Arguments.Database;
	using ZalneZa.Common.Console.Common;
	using ZalneZa.Common.Console.Common.Database;
	using DatabaseArgumentsAdjuster = ZalneZa.Common.Console.Common.Database.DatabaseArgumentsAdjuster;
	using ZalneZa.Common.Console.ConsoleTools;
	using ZalneZa.Common.Database;
	using ZalneZa.Common.Database.Common;

	using JobResult = ZalneZa.Common.Console.ConsoleTools.JobResult;

	internal class RepositoryChangeDesignerDBJob : AdminToolsBaseJob
	{
		public static readonly JobId ID = JobId.Create("change-designer-db");

		private const string TableSystemProperties = "\"tblSystemProperties\"";
		private const string ColumnId = "\"ID\"";
		private const string ColumnValue = "\"Value\"";

		private readonly DatabaseArgumentsAdjuster _argumentsAdjuster;

		public RepositoryChangeDesignerDBJob()
		{
			_argumentsAdjuster = new DatabaseArgumentsAdjuster(
				this,
				new[]
					{
						DbProviderFixture.Shared.InitCatalogAndTablespace,
					});
		}

		protected override IEnumerable<ArgId> MandatoryArgs
		{
			get
			{
				return new ArgId[]
					       {
						       RepositoryCatalogArg.ID,
					       };
			}
		}

		protected override IEnumerable<ArgId> OptionalArgs
		{
			get
			{
				return new ArgId[]
					       {
						       ProjectArg.ID,
						       ApmArg.ID,
					       };
			}
		}

		public override string HelpDescription
		{
			get
			{
				return "Changes in the designer database the stored connection string to the referenced existing Repository database";
			}
		}

		protected override void ExecuteJob()
		{
			var argApm = GetValue(ApmArg.ID, string.Empty);
			var argProject = GetValue(ProjectArg.ID, string.Empty);

			// The wrapper makes DbInitCatalogArg resolve to the RepositoryCatalogArg value, so
			// this full connection string points at the repository catalog while every other
			// setting comes from this job.
			var builder = new ConnectionStringBuilder(new DesignerArgumentsProvider(this));
			var repConnectToCos = builder.GetBuilder().GetFull();

			// Built directly from the job's arguments with no substitution, so the writes below go
			// to the initial catalog given on the command line.
			var repConnectOfCurrent = new ConnectionStringBuilder(this).GetBuilder();
			var repCos = CommonDatabase.GetDatabaseManager(repConnectOfCurrent);
			// Computed before any write, so an unsupported provider throws before any row is
			// inserted or updated.
			var argConnectionType = GetConnectionType();

			// now change the variables to let Homespace point to this database
			InsertOrUpdate(repCos, "COSConnectString", repConnectToCos);
			InsertOrUpdate(repCos, "COSConnectType", argConnectionType);
			// APM and project default to an empty string when absent; InsertOrUpdate then skips
			// them and any stored row keeps its earlier value.
			InsertOrUpdate(repCos, "COSAPM", argApm);
			InsertOrUpdate(repCos, "COSProject", argProject);

			Result = new SuccessResult("Designer DB has been successfully changed");
		}

		/// <summary>
		/// First counts the rows whose ID matches. A count of 0 inserts a new row, and a positive
		/// count updates the Value of every matching row. For example, a count of 2 updates both
		/// rows. Both ID and value are embedded as quoted SQL literals after escaping.
		/// </summary>
		private static void InsertOrUpdate(IDatabaseManager conn, string id, string value)
		{
			// Null, empty or whitespace-only values leave the table unchanged.
			if (string.IsNullOrWhiteSpace(value))
			{
				return;
			}

			var safeId = EscapeLiteral(id);
			var safeValue = EscapeLiteral(value);

			var query = string.Format("select count(*) from {0} where {1}='{2}'", TableSystemProperties, ColumnId, safeId);

			// only check if row exists
			using (var dataTable = conn.ExecuteQuery(query))
			{
				// A count(*) query returns exactly one row with one column.
				var dataRow = dataTable.Rows[0];
				int count;

				// The bool result is ignored. When the cell is DBNull or of another type, count
				// stays at -1 and neither the insert nor the update branch is chosen.
				TryReadSingleValue(dataRow, out count);

				string usedQuery;
				if (count == 0)
				{
					usedQuery = string.Format("insert into {0} ({1}, {2}) values('{3}', '{4}')", TableSystemProperties, ColumnId, ColumnValue, safeId, safeValue);
				}
				else if (count > 0)
				{
					usedQuery = string.Format("update {0} set {1}='{2}' where {3}='{4}'", TableSystemProperties, ColumnValue, safeValue, ColumnId, safeId);
				}
				else
				{
					usedQuery = string.Empty;
				}

				conn.ExecuteQuery(usedQuery);
			}
		}

		/// <summary>
		/// Doubles each single quote so the text fits inside a '...' literal; for example it's
		/// becomes it''s. A null input returns null.
		/// </summary>
		private static string EscapeLiteral(string text)
		{
			return text == null ? null : text.Replace("'", "''");
		}

		/// <summary>
		/// Sets value to -1 and returns false unless the row has exactly one column holding a boxed
		/// int, decimal or long. Those three types are converted with Convert.ToInt32, which rounds
		/// a decimal and throws OverflowException outside the int range. DBNull matches none of the
		/// type tests.
		/// </summary>
		private static bool TryReadSingleValue(DataRow row, out int value)
		{
			var retVal = false;
			value = -1;

			if (row.ItemArray.Length == 1)
			{
				var item = row.ItemArray[0];
				if (item != null)
				{
					if (item is int)
					{
						value = Convert.ToInt32(item);
						retVal = true;
					}
					else if (item is decimal)
					{
						value = Convert.ToInt32(item);
						retVal = true;
					}
					else if (item is long)
					{
						value = Convert.ToInt32(item);
						retVal = true;
					}
				}
			}

			return retVal;
		}

		protected override void FillArguments(IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
		{
			base.FillArguments(mandatoryArgs, optionalArgs);

			_argumentsAdjuster.FillArguments(mandatoryArgs, optionalArgs);
		}

		protected override void AdjustArguments(IArgumentLister argumentRegistry, IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
		{
			base.AdjustArguments(argumentRegistry, mandatoryArgs, optionalArgs);

			_argumentsAdjuster.AdjustArguments(argumentRegistry, mandatoryArgs, optionalArgs);
		}

		/// <summary>
		/// Uses only the first item of DbProviderArg: Oracle maps to "Oracle9i" and SqlServer to
		/// "SqlServer2000". Any other provider throws an AdminToolsException that names the value
		/// and its enum type.
		/// </summary>
		private string GetConnectionType()
		{
			var argument = GetArgument<DbProviderArg>();
			var type = argument.FirstItem;

			string retVal;
			switch (type)
			{
				case ProviderType.Oracle:
					retVal = "Oracle9i";
					break;
				case ProviderType.SqlServer:
					retVal = "SqlServer2000";
					break;
				default:

					throw new AdminToolsException(
						typeof(RepositoryChangeDesignerDBJob),
						"Unsupported value '{0}' of type {1}",
						type,
						typeof(ProviderType));
			}

			return retVal;
		}

		/// <summary>
		/// Decorator over another argument provider that changes only one lookup. A request for
		/// DbInitCatalogArg returns a new argument built from RepositoryCatalogArg's raw text, and
		/// all other ids pass through unchanged. IsPresent and enumeration go straight to the
		/// wrapped provider, so they do not reflect the substitution.
		/// </summary>
		private class DesignerArgumentsProvider : IArgumentProvider
		{
			private readonly IArgumentProvider _arguments;

			public DesignerArgumentsProvider(IArgumentProvider arguments)
			{
				_arguments = arguments;
			}

			public Argument GetArgument(ArgId id)
			{
				Argument retVal;

				if (id == DbInitCatalogArg.ID)
				{
					// Assumes RepositoryCatalogArg is available; it is a mandatory argument of the
					// enclosing job.
					retVal = new DbInitCatalogArg(_arguments.GetArgument(RepositoryCatalogArg.ID).RawArg);
				}
				else
				{
					retVal = _arguments.GetArgument(id);
				}

				return retVal;
			}

			public T GetArgument<T>() where T : Argument
			{
				var id = ArgId.FromArgument(typeof(T));
				// Goes through GetArgument(ArgId), so GetArgument<DbInitCatalogArg>() gets the
				// substituted catalog as well.
				var retVal = (T)this.GetArgument(id);

				return retVal;
			}

			public string GetValue(ArgId id)
			{
				var arg = GetArgument(id);
				var retVal = arg.Value;

				return retVal;
			}

			public string GetValue(ArgId id, string defaultValue)
			{
				// Presence is checked on the wrapped provider. If DbInitCatalogArg was not given,
				// this returns the default even though GetArgument would have substituted a value.
				var item = IsPresent(id) ? GetValue(id) : defaultValue;

				return item;
			}

			public T GetValue<T>(ArgId id, T defaultValue)
			{
				var item = defaultValue;
				var arg = GetArgument(id);
				if (arg != null)
				{
					// Casts the argument's value to T; a value of a different type throws
					// InvalidCastException instead of falling back to the default.
					item = (T)arg.GetValue();
				}
				return item;
			}

			public bool IsPresent(ArgId id)
			{
				var retVal = _arguments.IsPresent(id);

				return retVal;
			}

			public bool TryGetArgument<T>(out T arg) where T : Argument
			{
				arg = this.GetArgument<T>();

				// Success simply means the lookup returned a non-null argument.
				return arg != null;
			}

			public bool TryGetArgument(ArgId id, out Argument arg)
			{
				arg = this.GetArgument(id);

				return arg != null;
			}

			public IEnumerator<Argument> GetEnumerator()
			{
				// Yields the wrapped provider's arguments as they are, without the substituted
				// catalog.
				var retVal = _arguments.GetEnumerator();

				return retVal;
			}

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return this.GetEnumerator();
			}
		}
	}
}
