/*
 * Maps a TableHints value to its SQL Server hint keyword.
 */
using ZalneZa.Common.Database.Querying;

namespace ZalneZa.Database.SqlServer
{
    class TableHintsTranslator
    {
        public static string Translate(TableHints hint)
        {
            switch (hint)
            {
                case TableHints.TableLock:
                    return "TABLOCK";
                case TableHints.HoldLock:
                    return "HOLDLOCK";
                case TableHints.NoLock:
                    return "NOLOCK";
                default:
                    // Any other value yields an empty string, so no hint text is produced.
                    return string.Empty;
            }
        }
    }
}
