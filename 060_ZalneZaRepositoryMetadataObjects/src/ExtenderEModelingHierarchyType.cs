/*
 * Maps the EModelingHierarchyType members, Unknown and seventeen others, to fixed ObjectId keys
 * and back. The public Id extension returns the key for a member through a switch. The internal
 * Convert returns the member for a key through a chain of comparisons. Both read the same eighteen
 * static fields, so a key handed out by Id is matched back by Convert to the member it came from.
 * Adding a member means touching all three places in step.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    using ZalneZa.Common;

    /// <summary>
    /// EModelingHierarchyType类型的特征
    /// </summary>
    public static class ExtenderEModelingHierarchyType
    {
        /// <summary>
        /// There is one field per member, created once when the class is initialized. The field
        /// names pair one for one with the enum members used in Id and Convert.
        /// </summary>
        private static readonly ObjectId Unknown = new ObjectId("77bb0708-c623-4c0e-9528-da4a7a0d73e8");
        private static readonly ObjectId Time = new ObjectId("1c6b22c4-9aad-4f8b-bcf3-a48ff5208956");
        private static readonly ObjectId Measure = new ObjectId("a19bd3ce-bbf1-42e8-8890-1de2d8ec0c05");
        private static readonly ObjectId Other = new ObjectId("1f24d78d-a5ca-42c7-bf32-a5d1b76dc41d");
        private static readonly ObjectId Unused = new ObjectId("c9f9cf7e-e7e4-4267-b096-6d21470dd422");
        private static readonly ObjectId Quantitative = new ObjectId("80a36e6f-1b4d-4e43-986a-d74def6ac82f");
        private static readonly ObjectId Accounts = new ObjectId("096c02e6-a320-43fb-ac8e-9c8e6fc35ab5");
        private static readonly ObjectId Customers = new ObjectId("d1cd824c-ca55-4257-b8d0-d3049d9c4d57");
        private static readonly ObjectId Products = new ObjectId("7e659f0b-5ac2-43ef-8a34-a9d42eaf808f");
        private static readonly ObjectId Scenario = new ObjectId("14ef46f5-e2f2-4bf8-8096-03d813ee00f4");
        private static readonly ObjectId Utility = new ObjectId("41d68ecc-d39e-4637-a133-6cf2cd160ca3");
        private static readonly ObjectId Currency = new ObjectId("938b0c2f-2962-4f0f-bfa3-ef8742431dfe");
        private static readonly ObjectId Rates = new ObjectId("31218885-ab19-48a2-86a7-6495812de80e");
        private static readonly ObjectId Channel = new ObjectId("0ce03caa-6d3a-4ae3-bf00-371975e130a4");
        private static readonly ObjectId Promotion = new ObjectId("d48a617d-4525-4ef3-b352-ddb029bcea50");
        private static readonly ObjectId Organization = new ObjectId("6e98ed0c-4344-4054-970d-841dc8e80f2a");
        private static readonly ObjectId BillOfMaterials = new ObjectId("f5787966-c5cf-413e-833a-f625c525b715");
        private static readonly ObjectId Geograhpy = new ObjectId("3249ee73-b99d-4ae0-8fae-16add7b7b6e0");

        /// <summary>
        /// 获取EModelingHierarchyType类型的编号
        /// </summary>
        /// <param name="type">EModelingHierarchyType</param>
        /// <returns>EModelingHierarchyType类型的编号</returns>
        public static ObjectId Id(this EModelingHierarchyType type)
        {
            // Example: Id(EModelingHierarchyType.Currency) takes the twelfth case and returns the
            // Currency field. Passing that object to Convert stops at the Currency check and gives
            // Currency back.
            switch (type)
            {
                case EModelingHierarchyType.Unknown: return Unknown;
                case EModelingHierarchyType.Time: return Time;
                case EModelingHierarchyType.Measure: return Measure;
                case EModelingHierarchyType.Other: return Other;
                case EModelingHierarchyType.Unused: return Unused;
                case EModelingHierarchyType.Quantitative: return Quantitative;
                case EModelingHierarchyType.Accounts: return Accounts;
                case EModelingHierarchyType.Customers: return Customers;
                case EModelingHierarchyType.Products: return Products;
                case EModelingHierarchyType.Scenario: return Scenario;
                case EModelingHierarchyType.Utility: return Utility;
                case EModelingHierarchyType.Currency: return Currency;
                case EModelingHierarchyType.Rates: return Rates;
                case EModelingHierarchyType.Channel: return Channel;
                case EModelingHierarchyType.Promotion: return Promotion;
                case EModelingHierarchyType.Organization: return Organization;
                case EModelingHierarchyType.BillOfMaterials: return BillOfMaterials;
                case EModelingHierarchyType.Geograhpy: return Geograhpy;

                // Any value without a case returns null, such as an enum member with no entry
                // above or an integer cast to the enum. Nothing here substitutes the Unknown key.
                default: return null;
            }
        }

        /// <summary>
        /// Tests the key against each field in turn with ==. Unknown is tested first, and reaching
        /// a later check means every earlier one failed.
        /// </summary>
        internal static EModelingHierarchyType Convert(ObjectId id)
        {
            if (id == Unknown) return EModelingHierarchyType.Unknown;
            if (id == Time) return EModelingHierarchyType.Time;
            if (id == Measure) return EModelingHierarchyType.Measure;
            if (id == Other) return EModelingHierarchyType.Other;
            if (id == Unused) return EModelingHierarchyType.Unused;
            if (id == Quantitative) return EModelingHierarchyType.Quantitative;
            if (id == Accounts) return EModelingHierarchyType.Accounts;
            if (id == Customers) return EModelingHierarchyType.Customers;
            if (id == Products) return EModelingHierarchyType.Products;
            if (id == Scenario) return EModelingHierarchyType.Scenario;
            if (id == Utility) return EModelingHierarchyType.Utility;
            if (id == Currency) return EModelingHierarchyType.Currency;
            if (id == Rates) return EModelingHierarchyType.Rates;
            if (id == Channel) return EModelingHierarchyType.Channel;
            if (id == Promotion) return EModelingHierarchyType.Promotion;
            if (id == Organization) return EModelingHierarchyType.Organization;
            if (id == BillOfMaterials) return EModelingHierarchyType.BillOfMaterials;
            if (id == Geograhpy) return EModelingHierarchyType.Geograhpy;

            // A key that matches none of the eighteen fields, such as a key from another enum's
            // table, falls back to Unknown. A caller therefore gets the same result for the
            // Unknown key as for a key it does not recognize.
            return EModelingHierarchyType.Unknown;
        }
    }
}
