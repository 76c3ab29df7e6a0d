/*
 * Translates EModelReplicationItemType values to fixed ObjectId keys and back. Id is the public
 * extension that turns a member into its key. Convert, internal to the assembly, turns a key back
 * into a member by testing it against the same static fields. Both directions read the same
 * private fields, so a member and its key stay paired only while the field, its case in Id and its
 * check in Convert are kept together.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    using ZalneZa.Common;

    /// <summary>
    /// EModelReplicationItemType类型的特征
    /// </summary>
    public static class ExtenderEModelReplicationItemType
    {
        /// <summary>
        /// Each member has one field, built once from a fixed string. Id hands out these same
        /// instances, so a key produced by Id and passed to Convert is matched by the check on that
        /// same field.
        /// </summary>
        private static readonly ObjectId Unknown = new ObjectId("f8bb017f-49ac-46d0-b42d-a7e5753e4eda");
        private static readonly ObjectId DataArea = new ObjectId("8c4f18b1-19c2-46fd-b975-df3ccd217763");
        private static readonly ObjectId DimComplete = new ObjectId("3aef8d99-c0bb-4006-aa98-6be93febfa16");
        private static readonly ObjectId Group = new ObjectId("a1fe64fd-ecfe-406b-b809-36e8a8f9e34a");
        private static readonly ObjectId User = new ObjectId("c39f1805-1d9a-4dea-b3e1-97c9754d2700");
        private static readonly ObjectId Files = new ObjectId("03a2e59c-3a4a-4537-91b5-68ad01fcec3d");
        private static readonly ObjectId DLLs = new ObjectId("61a1f769-cbd3-4f9a-9a25-32b345b48288");
        private static readonly ObjectId SingleFile = new ObjectId("d851374f-736b-49ec-adf9-1846fa653278");
        private static readonly ObjectId DAC = new ObjectId("0d9b5af3-eb01-44da-b85c-54fa98da6744");
        private static readonly ObjectId Dimension = new ObjectId("15a69b4d-bdab-40bd-83f8-bd29170d1efd");
        private static readonly ObjectId Subset = new ObjectId("2e3df5ed-62dc-4ac4-94a1-db42b5eb808b");
        private static readonly ObjectId Table = new ObjectId("75767193-aad2-4662-9056-03a6c8836f96");
        private static readonly ObjectId INI = new ObjectId("47ec55e1-80a9-4753-8ef7-99b2368c264d");
        private static readonly ObjectId CheckTable = new ObjectId("8c83fcfa-5b55-4a37-9554-e5c184215471");
        private static readonly ObjectId Attribute = new ObjectId("3938b33f-7665-446c-88f2-6eef845fa532");
        private static readonly ObjectId ImportPackage = new ObjectId("f60195b8-e184-406d-a0d6-f485cf43182c");
        private static readonly ObjectId Recordset = new ObjectId("3edd80dc-9116-4ddb-9527-04825de88fa8");
        private static readonly ObjectId ExecuteSQL = new ObjectId("af9480c4-d69d-48b7-bdc0-9ebdbc6db436");

        /// <summary>
        /// 获取EModelReplicationItemType类型的编号
        /// </summary>
        /// <param name="type">EModelReplicationItemType</param>
        /// <returns>EModelReplicationItemType类型的编号</returns>
        public static ObjectId Id(this EModelReplicationItemType type)
        {
            // Example: Id(EModelReplicationItemType.Table) returns the Table field below. Convert
            // on that object walks the checks down to the Table line and returns
            // EModelReplicationItemType.Table.
            switch (type)
            {
                case EModelReplicationItemType.Unknown: return Unknown;
                case EModelReplicationItemType.DataArea: return DataArea;
                case EModelReplicationItemType.DimComplete: return DimComplete;
                case EModelReplicationItemType.Group: return Group;
                case EModelReplicationItemType.User: return User;
                case EModelReplicationItemType.Files: return Files;
                case EModelReplicationItemType.DLLs: return DLLs;
                case EModelReplicationItemType.SingleFile: return SingleFile;
                case EModelReplicationItemType.DAC: return DAC;
                case EModelReplicationItemType.Dimension: return Dimension;
                case EModelReplicationItemType.Subset: return Subset;
                case EModelReplicationItemType.Table: return Table;
                case EModelReplicationItemType.INI: return INI;
                case EModelReplicationItemType.CheckTable: return CheckTable;
                case EModelReplicationItemType.Attribute: return Attribute;
                case EModelReplicationItemType.ImportPackage: return ImportPackage;
                case EModelReplicationItemType.Recordset: return Recordset;
                case EModelReplicationItemType.ExecuteSQL: return ExecuteSQL;

                // Reached for any value that has no case above, such as an integer cast to the
                // enum. The result is null, so a member added to the enum without a case here has
                // no key.
                default: return null;
            }
        }

        /// <summary>
        /// Checks run top to bottom with ==, and the first match wins. Each field is a separate
        /// object built from a different string, so a key from Id matches only its own line.
        /// </summary>
        internal static EModelReplicationItemType Convert(ObjectId id)
        {
            if (id == Unknown) return EModelReplicationItemType.Unknown;
            if (id == DataArea) return EModelReplicationItemType.DataArea;
            if (id == DimComplete) return EModelReplicationItemType.DimComplete;
            if (id == Group) return EModelReplicationItemType.Group;
            if (id == User) return EModelReplicationItemType.User;
            if (id == Files) return EModelReplicationItemType.Files;
            if (id == DLLs) return EModelReplicationItemType.DLLs;
            if (id == SingleFile) return EModelReplicationItemType.SingleFile;
            if (id == DAC) return EModelReplicationItemType.DAC;
            if (id == Dimension) return EModelReplicationItemType.Dimension;
            if (id == Subset) return EModelReplicationItemType.Subset;
            if (id == Table) return EModelReplicationItemType.Table;
            if (id == INI) return EModelReplicationItemType.INI;
            if (id == CheckTable) return EModelReplicationItemType.CheckTable;
            if (id == Attribute) return EModelReplicationItemType.Attribute;
            if (id == ImportPackage) return EModelReplicationItemType.ImportPackage;
            if (id == Recordset) return EModelReplicationItemType.Recordset;
            if (id == ExecuteSQL) return EModelReplicationItemType.ExecuteSQL;

            // An unrecognized key is not reported as an error. It maps to Unknown, the same member
            // the Unknown key maps to, so a caller cannot tell the two apart from the result.
            return EModelReplicationItemType.Unknown;
        }
    }
}
