/*
 * Encode turns text into a NUL-terminated UTF-16 little-endian byte stream. The static fields give
 * fixed name strings and a tab character declared as the separator for PaneDaDDataFormat.
 */
using System.IO;
using System.Text;

namespace EltaNor.Panes
{
    internal class CustomDataFormats
    {
        /// <summary>
        /// Example: "AB" becomes "AB\0", which is 6 bytes: 41 00 42 00 00 00. A null text becomes
        /// just "\0", 2 zero bytes, because C# string concatenation treats null as empty. The
        /// returned stream's Position is left after the last byte written.
        /// </summary>
        public static Stream Encode(string text)
        {
            text += '\0';

            // 256 is only the starting capacity; the stream grows to fit longer text.
            MemoryStream data = new MemoryStream(256);
            byte[] bytes = Encoding.Unicode.GetBytes(text);
            data.Write(bytes, 0, bytes.Length);
            return data;
        }

        /// <summary>
        /// Each of these name strings equals its own field's identifier.
        /// </summary>
        public static readonly string UniqueListPath = "UniqueListPath";

        public static readonly string PaneDaDDataFormat = "PaneDaDDataFormat";
        public static readonly char PaneDaDDataFormatSeparator = '\t';
        public static readonly string AliasUniqueName = "AliasUniqueName";
        public static readonly string DimensionUniqueName = "DimensionUniqueName";
        public static readonly string HierarchyUniqueName = "HierarchyUniqueName";
        public static readonly string ListID = "ListID";
        public static readonly string MeasuresUniqueName = "MeasuresUniqueName";
        public static readonly string MeasureUniqueName = "MeasureUniqueName";
        public static readonly string NamedSet = "NamedSet";
        public static readonly string LevelUniqueName = "LevelUniqueName";
        public static readonly string StringHierarchy = "StringHierarchy";
        public static readonly string ReportObjectMember = "ReportObjectMember";
        public static readonly string ReportObject = "ReportObject";
        public static readonly string ReportVariableID = "ReportVariableID";
        public static readonly string VariableID = "VariableID";
    }
}
