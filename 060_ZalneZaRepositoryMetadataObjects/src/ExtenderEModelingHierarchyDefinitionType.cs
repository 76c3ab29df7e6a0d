/*
 * Converts EModelingHierarchyDefinitionType members to their fixed ObjectId keys with the public
 * Id extension, and converts keys back to members with the internal Convert. Both read the five
 * static fields below.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    using ZalneZa.Common;

    /// <summary>
    /// EModelingHierarchyDefinitionType类型的特征
    /// </summary>
    public static class ExtenderEModelingHierarchyDefinitionType
    {
        /// <summary>
        /// A new member needs a field here, a case in Id and a check in Convert; otherwise Id
        /// yields null for it and Convert reads its key as Unknown.
        /// </summary>
        private static readonly ObjectId Unknown = new ObjectId("c3b4a2d6-dc6d-488c-a132-4af77a2a0310");
        private static readonly ObjectId Manual = new ObjectId("30397a52-140c-44c1-ac8e-104bd9a38b93");
        private static readonly ObjectId Generated = new ObjectId("aa4370fb-3c5a-41ce-95b6-96ba889f09cf");
        private static readonly ObjectId Imported = new ObjectId("484a5211-4270-4769-af96-e4e0601fb6eb");
        private static readonly ObjectId Synchronized = new ObjectId("333f2d2e-f92a-47b2-bd5f-c8e1d49fdf04");

        /// <summary>
        /// 获取EModelingHierarchyDefinitionType类型的编号
        /// </summary>
        /// <param name="type">EModelingHierarchyDefinitionType</param>
        /// <returns>EModelingHierarchyDefinitionType类型的编号</returns>
        public static ObjectId Id(this EModelingHierarchyDefinitionType type)
        {
            switch (type)
            {
                case EModelingHierarchyDefinitionType.Unknown: return Unknown;
                case EModelingHierarchyDefinitionType.Manual: return Manual;
                case EModelingHierarchyDefinitionType.Generated: return Generated;
                case EModelingHierarchyDefinitionType.Imported: return Imported;
                case EModelingHierarchyDefinitionType.Synchronized: return Synchronized;

                // Values without a case return null rather than the Unknown key.
                default: return null;
            }
        }

        internal static EModelingHierarchyDefinitionType Convert(ObjectId id)
        {
            if (id == Unknown) return EModelingHierarchyDefinitionType.Unknown;
            if (id == Manual) return EModelingHierarchyDefinitionType.Manual;
            if (id == Generated) return EModelingHierarchyDefinitionType.Generated;
            if (id == Imported) return EModelingHierarchyDefinitionType.Imported;
            if (id == Synchronized) return EModelingHierarchyDefinitionType.Synchronized;

            // Example: the Imported field passed in stops at the fourth check. A key that matches
            // none of the five ends here as Unknown.
            return EModelingHierarchyDefinitionType.Unknown;
        }
    }
}
