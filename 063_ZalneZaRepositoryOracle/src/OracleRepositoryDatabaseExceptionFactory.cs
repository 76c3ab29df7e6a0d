/*
 * Turns OracleException instances into repository database exceptions through the base factory's
 * CreateException. It supplies the Oracle error numbers for unique and foreign-key violations and
 * for extended database errors. A single factory instance is created lazily on the first Throw
 * call and reused. Throw returns the exception rather than throwing it.
 */
using System;
using System.Data.Common;
using System.Collections.Generic;
using System.Linq;

using Oracle.DataAccess.Client;

using ZalneZa.Repository.Connector;
using ZalneZa.Repository.Common.Exceptions;


namespace ZalneZa.Repository.Oracle
{
	internal sealed class OracleRepositoryDatabaseExceptionFactory : RepositoryDatabaseExceptionFactory
	{
		static OracleRepositoryDatabaseExceptionFactory _instance;


		OracleRepositoryDatabaseExceptionFactory()
			: base()
		{ }




		public static RepositoryDatabaseException Throw(Type type, OracleException e)
		{
			if(_instance == null)
			{
				_instance = new OracleRepositoryDatabaseExceptionFactory();
			}

			return _instance.CreateException(type, e);
		}




		#region RepositoryDatabaseExceptionFactory Overrides

		protected override string UniqueContraintViolationExceptionCode
		{
			get { return "1"; }
		}

		protected override string ForeignKeyViolationExceptionCode
		{
			get { return "2292"; }
		}

		protected override string ExtendedDatabaseErrorCode
		{
			get { return "20999"; }
		}



		protected override bool IsCheckinOperation(DbException exception)
		{
			var procedureName = ((OracleException)exception).Procedure;
			if(String.IsNullOrEmpty(procedureName))
			{
				return false;
			}


			// Procedure names must be longer than two characters and start with si in any case:
			// SIUPDATE counts, si alone does not.
			return procedureName.Length > 2 && procedureName.StartsWith("si", StringComparison.InvariantCultureIgnoreCase);
		}

		protected override string GetExceptionCode(DbException e)
		{
			return (e as OracleException).Number.ToString();
		}

		protected override IEnumerable<ErroInfo> GetErrors(DbException e)
		{
			return (e as OracleException)
				.Errors
				.Cast<OracleError>()
				.Select((OracleError error) => new ErroInfo(error.Number.ToString(), GetErrorMessage(error.Message), error.Procedure, -1));
		}

		#endregion

		private string GetErrorMessage(string errorText)
		{
			// For extended errors such as "ORA-20999: <DBErr x>\nORA-06512: ...", only the first
			// non-empty line is kept and its prefix is reduced to "<DBErr ", giving "<DBErr x>".
			if (errorText.StartsWith(ExtendedDatabaseErrorStartString))
			{
				var lines = errorText.Split(new[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
				return lines[0].Replace(ExtendedDatabaseErrorStartString, "<DBErr ");
			}

			return errorText;
		}




		string ExtendedDatabaseErrorStartString
		{
			get { return String.Format("ORA-{0}: <DBErr ", ExtendedDatabaseErrorCode); }
		}
	}
}
