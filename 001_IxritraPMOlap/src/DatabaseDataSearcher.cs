/*
 * Tests DatabaseData items against a stored database name, comparing names ordinally and ignoring
 * case.
 */
namespace Ixritra.PM.Olap
{
    public class DatabaseDataSearcher
    {
        private string _databaseName;

        public DatabaseDataSearcher(string databaseName)
        {
            _databaseName = databaseName;
        }

        public bool FindDatabaseName(DatabaseData databaseData)
        {
            // For example, "Sales" matches "SALES"; a null Name matches only a null stored name.
            if (string.Compare(databaseData.Name, _databaseName, System.StringComparison.OrdinalIgnoreCase) == 0)
            {
                return true;
            }

            return false;
        }
    }
}
