/*
 * Maps a fixed set of generic column kinds to the SQL type text for either SQL Server or Oracle,
 * and the database is chosen once when the object is built. Callers pick a field such as VarChar50
 * or Date and get the spelling that the target database expects. Every field is readonly, so a
 * built instance never changes.
 */
namespace Ixritra.PM.Olap
{
	/// <summary>
	/// This class represents the supported schema types
	/// </summary>
	public class GenericColumnType
	{
		public readonly string Int;
		public readonly string Numeric13;
		public readonly string Char1;
		public readonly string Char2;
		public readonly string VarChar1;
		public readonly string VarChar2;
		public readonly string VarChar5;
		public readonly string VarChar10;
		public readonly string VarChar16;
		public readonly string VarChar20;
		public readonly string VarChar25;
		public readonly string VarChar32;
		public readonly string VarChar40;
		public readonly string VarChar50;
		public readonly string VarChar64;
		public readonly string VarChar80;
		public readonly string VarChar100;
		public readonly string VarChar255;
		public readonly string VarChar1024;
		public readonly string VarChar7000;
		public readonly string Date;

        /// <summary>
        /// Sets every field here. The char and numeric types come first because they read the same
        /// on both databases, and the switch then fills in the database-specific ones.
        /// </summary>
        public GenericColumnType(DatabaseType databaseType)
        {
            // these are not DBMS specific
            Char1 = "char(1)";
            Char2 = "char(2)";
            // numeric(28,9) allows 28 digits in total, 9 of them after the decimal point.
            Numeric13 = "numeric(28,9)";

            // handle database specific ones
            switch (databaseType)
            {
                // SQL Server keeps the length in each varchar type, so VarChar255 gives
                // varchar(255). Int maps to int and Date maps to smalldatetime.
                case DatabaseType.SqlServer:
                    Int = "int";
                    VarChar1 = "varchar(1)";
                    VarChar2 = "varchar(2)";
                    VarChar5 = "varchar(5)";
                    VarChar10 = "varchar(10)";
                    VarChar16 = "varchar(16)";
                    VarChar20 = "varchar(20)";
                    VarChar25 = "varchar(25)";
                    VarChar32 = "varchar(32)";
                    VarChar40 = "varchar(40)";
                    VarChar50 = "varchar(50)";
                    VarChar64 = "varchar(64)";
                    VarChar80 = "varchar(80)";
                    VarChar100 = "varchar(100)";
                    VarChar255 = "varchar(255)";
                    VarChar1024 = "varchar(1024)";
                    VarChar7000 = "varchar(7000)";
                    Date = "smalldatetime";
                    break;
                // Oracle uses number(10) for Int and varchar2 for the variable strings, and Date
                // maps to Oracle's date type.
                case DatabaseType.Oracle:
                    Int = "number(10)";
                    VarChar1 = "varchar2(1)";
                    VarChar2 = "varchar2(2)";
                    VarChar5 = "varchar2(5)";
                    VarChar10 = "varchar2(10)";
                    VarChar16 = "varchar2(16)";
                    VarChar20 = "varchar2(20)";
                    VarChar25 = "varchar2(25)";
                    VarChar32 = "varchar2(32)";
                    VarChar40 = "varchar2(40)";
                    VarChar50 = "varchar2(50)";
                    VarChar64 = "varchar2(64)";
                    VarChar80 = "varchar2(80)";
                    VarChar100 = "varchar2(100)";
                    VarChar255 = "varchar2(255)";
                    VarChar1024 = "varchar2(1024)";
                    // There is a maximum of a single CLOB per table in Oracle
                    VarChar7000 = "clob";
                    Date = "date";					
                    break;
                default:
                    // Any other DatabaseType throws here, so no instance exists with its
                    // database-specific fields left null.
                    throw new InvalidEnumValueException("databaseType", databaseType.ToString(), typeof(DatabaseType));
            }
        }
	}
}
