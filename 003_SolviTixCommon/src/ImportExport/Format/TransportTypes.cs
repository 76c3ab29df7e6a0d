namespace SolviTix.Common.ImportExport.Format {

    /// <summary>
    /// What an import does with the rows of a table or file content.
    /// </summary>
    [System.SerializableAttribute()]
    public enum OperationEnum {
        Create,
        Overwrite,
        KeepOrCreate,
        Delete,
        IndicateDelete,
        Merge,
    }

    /// <summary>
    /// The data type of a column in the transport format; Auto takes the type from the database.
    /// </summary>
    [System.SerializableAttribute()]
    public enum DataTypeEnum {
        Auto,
        @string,
        text,
        @int,
        @long,
        @float,
        @bool,
        @byte,
        date,
        datetime,
        blob,
    }

    /// <summary>
    /// Whether a table named by a target check must or must not exist in the target database.
    /// </summary>
    [System.SerializableAttribute()]
    public enum TableCheckTypeEnum {
        mustexist,
        mustnotexist,
    }

    /// <summary>
    /// How much an import reports about a table: Normal hides it from the validation report, Info logs it
    /// at info level.
    /// </summary>
    [System.SerializableAttribute()]
    public enum LogLevelEnum {
        Normal,
        Info,
    }

    /// <summary>
    /// How the rows of a table are identified (TransportTools.GetIdentifierInfo): by its key columns, by
    /// identifier columns beside the key, or by a surrogate key.
    /// </summary>
    internal enum IdentifierInformation {
        Unknown,
        Key,
        IsIdent,
        SurrogateKey,
    }

    /// <summary>
    /// The attributes table and file contents share: the table they go to and the operation.
    /// </summary>
    [System.SerializableAttribute()]
    public abstract class ContentBase {

        private string tableRefField;

        private OperationEnum operationField;

        private bool operationFieldSpecified;

        private string descriptionField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TableRef {
            get { return this.tableRefField; }
            set { this.tableRefField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public OperationEnum Operation {
            get { return this.operationField; }
            set { this.operationField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Description {
            get { return this.descriptionField; }
            set { this.descriptionField = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OperationSpecified {
            get { return this.operationFieldSpecified; }
            set { this.operationFieldSpecified = value; }
        }
    }
}
