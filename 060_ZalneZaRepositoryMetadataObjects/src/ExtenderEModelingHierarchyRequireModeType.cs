/*
 * Holds the ObjectId key for each EModelingHierarchyRequireModeType member and converts in both
 * directions. Id maps a member to its key. Convert maps a key to a member by testing it against
 * the same five fields, top to bottom.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    using ZalneZa.Common;

    /// <summary>
    /// EModelingHierarchyRequireModeType类型的特征
    /// </summary>
    public static class ExtenderEModelingHierarchyRequireModeType
    {
        /// <summary>
        /// These instances are the ones Id returns, so a key obtained from Id is matched again by
        /// Convert. Each field and its two uses must change together.
        /// </summary>
        private static readonly ObjectId Unknown = new ObjectId("adfa89fa-e0ff-4e6a-880c-500ea24bf7e3");
        private static readonly ObjectId NotRequired = new ObjectId("905d7ad4-cce9-4807-963d-7c7bae10d192");
        private static readonly ObjectId RequiredForAllElements = new ObjectId("8ae78e37-1587-4ebf-bd83-ec2f9803065e");
        private static readonly ObjectId RequiredForBaseElements = new ObjectId("69df3e04-042f-4150-aa1d-8e52fcf91248");
        private static readonly ObjectId RequiredForElementsWithChildren = new ObjectId("e109f717-c55c-46e8-ae93-c939aa4c6f06");

        /// <summary>
        /// 获取EModelingHierarchyRequireModeType类型的编号
        /// </summary>
        /// <param name="type">EModelingHierarchyRequireModeType</param>
        /// <returns>EModelingHierarchyRequireModeType类型的编号</returns>
        public static ObjectId Id(this EModelingHierarchyRequireModeType type)
        {
            switch (type)
            {
                case EModelingHierarchyRequireModeType.Unknown: return Unknown;
                case EModelingHierarchyRequireModeType.NotRequired: return NotRequired;
                case EModelingHierarchyRequireModeType.RequiredForAllElements: return RequiredForAllElements;
                case EModelingHierarchyRequireModeType.RequiredForBaseElements: return RequiredForBaseElements;
                case EModelingHierarchyRequireModeType.RequiredForElementsWithChildren: return RequiredForElementsWithChildren;

                // A member with no case here gets null, not the Unknown field, so the two
                // directions do not mirror each other for it.
                default: return null;
            }
        }

        internal static EModelingHierarchyRequireModeType Convert(ObjectId id)
        {
            if (id == Unknown) return EModelingHierarchyRequireModeType.Unknown;
            if (id == NotRequired) return EModelingHierarchyRequireModeType.NotRequired;
            if (id == RequiredForAllElements) return EModelingHierarchyRequireModeType.RequiredForAllElements;
            if (id == RequiredForBaseElements) return EModelingHierarchyRequireModeType.RequiredForBaseElements;
            if (id == RequiredForElementsWithChildren) return EModelingHierarchyRequireModeType.RequiredForElementsWithChildren;

            // An unmatched key lands on Unknown. NotRequired and the three required modes are
            // returned only for their own keys.
            return EModelingHierarchyRequireModeType.Unknown;
        }
    }
}
