/*
 * Describes an Oracle tablespace, defaulting to create-new mode with an initial size of 50 and a
 * maximum of 2000.
 */
using ZalneZa.Common.Database.Common;

namespace ZalneZa.Common.Database.Oracle
{
    public class OracleTablespaceDefinition
    {
        public OracleTablespaceDefinition(string tablespace)
        {
            Tablespace = tablespace;
            MaxTablespaceSize = 2000;
            InitialTablespaceSize = 50;
            CreationMode = DatabaseCreationMode.CreateNew;
        }

        public string Tablespace { get; private set; }

        public DatabaseCreationMode CreationMode { get; set; }

        public int MaxTablespaceSize { get; set; }

        public string MaxTablespaceSizeDef
        {
            // Zero means no limit, so 0 gives "UNLIMITED" and 2000 gives "2000 M". Any nonzero
            // value, negative included, is formatted as it is.
            get { return MaxTablespaceSize != 0 ? string.Format("{0} M", MaxTablespaceSize) : "UNLIMITED"; }
        }

        public int InitialTablespaceSize { get; set; }
    }
}
