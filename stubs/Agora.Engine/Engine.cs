// Stands in for the Agora engine's data types (Agora.Engine): the constants and transfer objects
// the DataLink driver (022) reads, written from its calls.
namespace Agora.Engine
{
    public class csEngineConstants
    {
        public enum LS_APPLICATION
        {
            LS_APPLICATION_REPORTING
        }

        public enum LS_LANGUAGE
        {
            LS_LANGUAGE_UNKNOWN,
            LS_LANGUAGE_ENGLISH_US,
            LS_LANGUAGE_GERMAN_DE,
            LS_LANGUAGE_CHINESE_CN,
            LS_LANGUAGE_SPANISH_ES,
            LS_LANGUAGE_FRENCH_FR,
            LS_LANGUAGE_JAPANESE_JP
        }
    }

    public class csDtoUser
    {
        public enum LS_USER_VALIDATE_MODE
        {
            LS_USER_VALIDATE_MODE_FILTER
        }

        public enum LS_USER_VALIDATE
        {
            LS_USER_VALIDATE_OK,
            LS_USER_VALIDATE_FAILED
        }
    }

    public class csDtoProductItem
    {
        public string Description;
    }

    public class csDtoProductList
    {
        public csDtoProductItem[] Item;
    }

    public class csDtoQueryFeedBackItem
    {
        public string UserMessage;
    }

    public class csDtoQueryFeedBackList
    {
        public csDtoQueryFeedBackItem[] Item;
    }

    public class csDtoRecordSetColumnItem
    {
        public string Description;
    }

    public class csDtoRecordSetColumnList
    {
        public csDtoRecordSetColumnItem[] Item;
    }

    /// <summary>One row: its values, one per column.</summary>
    public class csDtoRecordSetItem
    {
        public object Value;
    }

    public class csDtoRecordSet
    {
        public int ColumnCount;
        public csDtoRecordSetColumnList Columns;
        public csDtoRecordSetItem[] Item;
    }
}
