/*
 * A single shared marker object that stands for a database error value and prints as DbError.
 */
namespace EltaNor.DatabaseInterfaces
{
	public sealed class DbError
	{
		public static DbError Value = new DbError();

		private const string ErrorText = "DbError";

		private DbError()
		{
		}

		public override string ToString()
		{
			return "DbError";
		}
	}
}
