/*
 * Maps EModelDimensionType values to fixed ObjectId keys and back, but only Unknown has a key
 * here.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    using ZalneZa.Common;

    /// <summary>
    /// EModelDimensionType类型的特征
    /// </summary>
    public static class ExtenderEModelDimensionType
    {
        private static readonly ObjectId Unknown = new ObjectId("635dc91f-0272-45e7-846a-61acd395c177");

        /// <summary>
        /// 获取EModelDimensionType类型的编号
        /// </summary>
        /// <param name="type">EModelDimensionType</param>
        /// <returns>EModelDimensionType类型的编号</returns>
        public static ObjectId Id(this EModelDimensionType type)
        {
            switch (type)
            {
                case EModelDimensionType.Unknown: return Unknown;

                // A value with no case here yields null, not the Unknown key, so callers of Id
                // must handle a null result.
                default: return null;
            }
        }

        internal static EModelDimensionType Convert(ObjectId id)
        {
            if (id == Unknown) return EModelDimensionType.Unknown;

            // Any id yields Unknown, matched or not, because Unknown is the only member this table
            // maps.
            return EModelDimensionType.Unknown;
        }
    }
}
