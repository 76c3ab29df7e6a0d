/*
 * Declares raw SQL execution, either without a result or returning a DataTable.
 */
using System.Data;
namespace AlnoLix.ServerAPI.Database
{
	public interface IDWCoreSQL
	{
		void ExecuteNonQuery(string Sql);
		DataTable Execute(string Sql);
	}
}
