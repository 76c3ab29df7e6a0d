using Torvodex.Olap.ObjectModel;
using EltaNor.Common;

namespace EltaNor.Forms
{
    /// <summary>
    /// Reads an element display format (the member property a list column shows): the caption,
    /// the unique name, an attribute's unique name or a formula ("=...") giving the attribute.
    /// </summary>
    public class ElementsDisplayFormatHelper
    {
        private const string Caption = "MEMBER_CAPTION";
        private const string UniqueName = "MEMBER_UNIQUE_NAME";

        public ElementsDisplayFormatHelper(IList list, IApplicationConnection connection)
        {
            List = list;
            Connection = connection;
            AttributeUniqueName = string.Empty;
        }

        public IList List { get; private set; }

        public IApplicationConnection Connection { get; private set; }

        public FormatType Type { get; private set; }

        public string AttributeUniqueName { get; private set; }

        public void ParseFormat(string format)
        {
            AttributeUniqueName = string.Empty;
            if (string.IsNullOrEmpty(format) || format == Caption)
            {
                Type = FormatType.caption;
            }
            else if (format == UniqueName)
            {
                Type = FormatType.uniqueName;
            }
            else
            {
                Type = format.StartsWith("=") ? FormatType.customFormulaAttribute : FormatType.customAttribute;
                AttributeUniqueName = format;
            }
        }
    }
}
