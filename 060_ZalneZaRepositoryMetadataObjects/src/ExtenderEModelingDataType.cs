/*
 * Pairs each EModelingDataType member with a fixed ObjectId key. Id, a public extension method,
 * returns the key for a member. The internal Convert returns the member for a key by comparing it
 * with the same static fields.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    using ZalneZa.Common;

    /// <summary>
    /// EModelingDataType类型的特征
    /// </summary>
    public static class ExtenderEModelingDataType
    {
        /// <summary>
        /// These eight fields are the only keys this table knows. Keys from the other enum tables
        /// are separate objects built from other strings and match none of these.
        /// </summary>
        private static readonly ObjectId Unknown = new ObjectId("969c0629-0905-42a1-a493-d8545f44ecce");
        private static readonly ObjectId String = new ObjectId("fb7b07d4-e6c8-405c-bb27-7558a855763a");
        private static readonly ObjectId InternationalizedText = new ObjectId("ba2f0282-4da8-4894-999d-24521d3140db");
        private static readonly ObjectId Numeric = new ObjectId("1bb8d90b-2158-4e7e-aa93-4a22e131255b");
        private static readonly ObjectId Boolean = new ObjectId("aa65d803-943f-4b3d-b72e-f85bc7127335");
        private static readonly ObjectId Indicator = new ObjectId("2a461377-39ad-476a-af4d-b4a43f62cb66");
        private static readonly ObjectId Date = new ObjectId("440937f1-f5c3-4b3a-9725-08f176e2ed6f");
        private static readonly ObjectId Selection = new ObjectId("254733b8-adb6-4ccd-9428-c717865e8486");

        /// <summary>
        /// 获取EModelingDataType类型的编号
        /// </summary>
        /// <param name="type">EModelingDataType</param>
        /// <returns>EModelingDataType类型的编号</returns>
        public static ObjectId Id(this EModelingDataType type)
        {
            switch (type)
            {
                case EModelingDataType.Unknown: return Unknown;
                case EModelingDataType.String: return String;
                case EModelingDataType.InternationalizedText: return InternationalizedText;
                case EModelingDataType.Numeric: return Numeric;
                case EModelingDataType.Boolean: return Boolean;
                case EModelingDataType.Indicator: return Indicator;
                case EModelingDataType.Date: return Date;
                case EModelingDataType.Selection: return Selection;

                // No case matched, so null is returned instead of a key, and callers storing the
                // result must accept a null key.
                default: return null;
            }
        }

        internal static EModelingDataType Convert(ObjectId id)
        {
            if (id == Unknown) return EModelingDataType.Unknown;
            if (id == String) return EModelingDataType.String;
            if (id == InternationalizedText) return EModelingDataType.InternationalizedText;
            if (id == Numeric) return EModelingDataType.Numeric;
            if (id == Boolean) return EModelingDataType.Boolean;
            if (id == Indicator) return EModelingDataType.Indicator;
            if (id == Date) return EModelingDataType.Date;
            if (id == Selection) return EModelingDataType.Selection;

            // Falling through every check, for example with a key from another table, gives
            // Unknown, the same result as the Unknown key itself.
            return EModelingDataType.Unknown;
        }
    }
}
