/*
 * Holds the state for building one SQL command: the access factory, the globals used for
 * formatting, option overrides, and the named parameters added so far. AddParameter gives each
 * parameter a name not yet used in this context and returns the provider-marked name to put in the
 * SQL text. ExportParametersInto later copies every collected parameter into a command's parameter
 * collection.
 */
namespace ZalneZa.Common.Database.Common
{
	using System.Collections.Generic;
	using System.Data;
	using System.Data.Common;
	using Commands;

	public class ExecutionContext
	{
		public ExecutionContext(IDatabaseAccessFactory databaseAccessFactory, IDatabaseGlobals databaseGlobals = null)
		{
			ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("databaseAccessFactory", databaseAccessFactory);
			DatabaseAccessFactory = databaseAccessFactory;
			Parameters = new Dictionary<string, DbParameter>();
			// Falls back to the factory's own globals when none are passed.
			DatabaseGlobals = databaseGlobals ?? databaseAccessFactory.DatabaseGlobals;

			EmbedValues = false;
			FullColumnName = true;
		}

		public IDatabaseAccessFactory DatabaseAccessFactory { get; private set; }

		public Dictionary<string, DbParameter> Parameters { get; private set; }

		public IDatabaseGlobals DatabaseGlobals { get; private set; }

		public bool EmbedValues { get; set; }

		public bool FullColumnName { get; set; }

		public FormattingOptions? FormattingOptions { get; set; }

		public ConversionOptions? ConversionOptions { get; set; }

		public object UserData { get; set; }

		public string AddParameter(ColumnName column, object value, ParameterDirection direction = ParameterDirection.Input)
		{
			// Column parameters take a BI_ prefix plus the bare column name, so the same column
			// name from two tables gives BI_X and then BI_X0.
			return AddParameter("BI_" + column.Column, value, direction);
		}

		public string AddParameter(DbParameter parameter)
		{
            // Unlike the other overloads, this keeps the name as given and returns it without a
            // parameter mark; Dictionary.Add throws ArgumentException when the name is already
            // present.
            Parameters.Add(parameter.ParameterName, parameter);
			return parameter.ParameterName;
		}

		public string AddParameter(string name, object value, ParameterDirection direction = ParameterDirection.Input)
		{
			DbParameter param;
			return AddParameter(name, value, out param, direction);
		}

		public string AddParameter(string name, object value, out DbParameter param, ParameterDirection direction= ParameterDirection.Input)
		{
			ZalneZa.Common.Validation.ArgumentValidator.IsNotNullOrWhiteSpace("name", name);
			var currMaxIdx = 0;
			var newName = name;
			// Suffixes count up from 0 on the original name: with P and P0 taken, P1 is used.
			while (Parameters.ContainsKey(newName))
			{
				newName = name + currMaxIdx;
				currMaxIdx++;
			}
			// Parameters are built with the globals' default conversion options, not with this
			// context's ConversionOptions property.
			param = DatabaseAccessFactory.CreateCommandParameter(newName, value, direction, DatabaseGlobals.DefaultConversionOptions);
			Parameters.Add(newName, param);
			return DatabaseGlobals.AddParameterMark(newName);
		}

		public DbParameter GetParameter(string name)
		{
			DbParameter param;
			if (!Parameters.TryGetValue(name, out param))
				return null;
			return param;
		}

		public string FormatValue(object value, FormattingOptions? formattingOptions = null)
		{
			// Precedence: the argument first, then this context's FormattingOptions, then, inside
			// FormatValue, the globals' defaults.
			return DatabaseGlobals.FormatValue(value, formattingOptions ?? FormattingOptions);
		}

		public void ExportParametersInto(ICommandParameters parameters)
		{
			foreach (var kvp in Parameters)
			{
				parameters.Add(kvp.Value);
			}
		}

		internal string FormatColumn(ColumnName column)
		{
			ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("column", column);

			// Uses the FullColumnName setting, which starts as true.
			return DatabaseAccessFactory.FormatColumnName(column, FullColumnName);
		}

		internal string FormatColumn(ColumnName column, bool fullColumnName)
		{
			ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("column", column);

			return DatabaseAccessFactory.FormatColumnName(column, fullColumnName);
		}
	}
}
