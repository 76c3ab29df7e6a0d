using ZalneZa.Common;
using ZalneZa.Common.Database;
using ZalneZa.Repository.Metadata.Objects;

namespace ZalneZa.Repository.Metadata
{
    /// <summary>
    /// this helper class provides the binding between BusinessDatabaseType and ObjectId
    /// the identification for the business database is done BUSINESS_DATABASE_TYPE var but when saving it we will store the ObjectId instead.
    /// </summary>
    public static class BusinessDatabaseTypeIdentification
    {
        /// <summary>
        /// Get the id corresponding to the enum value
        /// </summary>
        /// <param name="type">enum value</param>
        /// <returns>corresponding id</returns>
        public static ObjectId Id(this BusinessDatabaseType type)
        {
            // Each case here must have a matching branch in FromId, or a saved id will not read
            // back to the same enum value.
            switch (type)
            {
                case BusinessDatabaseType.AnalysisServices:
                    return BusinessDatabaseProviderID.AnalysisServices;
                case BusinessDatabaseType.Alea:
                    return BusinessDatabaseProviderID.AleaODBO;
                case BusinessDatabaseType.Sap:
                    return BusinessDatabaseProviderID.SAPBW;
                case BusinessDatabaseType.Cpm:
                    return BusinessDatabaseProviderID.MPC;
                case BusinessDatabaseType.Relational:
                    return BusinessDatabaseProviderID.ODBC;
                case BusinessDatabaseType.DataLink:
                    return BusinessDatabaseProviderID.Serduct;
                case BusinessDatabaseType.TmOne:
                    return BusinessDatabaseProviderID.TM1;
            }
            // Any enum value without a case, including one added later, maps to ObjectId.Empty, so
            // callers must treat an empty id as unknown rather than as a stored provider.
            return ObjectId.Empty;
        }

        /// <summary>
        /// reverse conversion: Get the enum corresponding to the id value
        /// </summary>
        /// <param name="id">id</param>
        /// <returns>corresponding enum value</returns>
        public static BusinessDatabaseType FromId(ObjectId id)
        {
            // Checks are independent equality tests, so their order matters only if two provider
            // ids are ever equal, in which case the first match wins.
            if (id == BusinessDatabaseProviderID.AnalysisServices)
            {
                return BusinessDatabaseType.AnalysisServices;
            }
            if (id == BusinessDatabaseProviderID.AleaODBO)
            {
                return BusinessDatabaseType.Alea;
            }
            if (id == BusinessDatabaseProviderID.SAPBW)
            {
                return BusinessDatabaseType.Sap;
            }
            if (id == BusinessDatabaseProviderID.MPC)
            {
                return BusinessDatabaseType.Cpm;
            }
            if (id == BusinessDatabaseProviderID.ODBC)
            {
                return BusinessDatabaseType.Relational;
            }
            if (id == BusinessDatabaseProviderID.Serduct)
            {
                return BusinessDatabaseType.DataLink;
            }
            if (id == BusinessDatabaseProviderID.TM1)
            {
                return BusinessDatabaseType.TmOne;
            }
            // An unknown id, ObjectId.Empty included, yields -1, which is not a named
            // BusinessDatabaseType value; callers should check for it before using the result.
            return (BusinessDatabaseType)(-1);
        }

    }
}
