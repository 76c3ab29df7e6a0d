/*
 * Maps each BusinessDatabaseType value to the caption shown for that provider, through one
 * extension method called as type.Caption().
 */
namespace ZalneZa.Common.Database
{
    public static class BusinessDatabaseTypeExtender
    {
        public static string Caption(this BusinessDatabaseType type)
        {
            switch (type)
            {
                case BusinessDatabaseType.AnalysisServices:
                    return "Microsoft Analysis Services";
                case BusinessDatabaseType.Alea:
                    return "Dorveren BI OLAP Provider";
                case BusinessDatabaseType.Sap:
                    return "SAP NetWeaver BW Provider";
                case BusinessDatabaseType.TmOne:
                    return "Applix TM1";
                case BusinessDatabaseType.Cpm:
                    return "Dorveren CPM Relational Provider";
                case BusinessDatabaseType.Relational:
                    return "Relational Provider";
                case BusinessDatabaseType.DataLink:
                    return "Dorveren Q&A Provider";
                // Any value without its own case, including an integer cast to the enum, falls
                // through to this placeholder instead of throwing.
                default:
                    return "<Unknown>";
            }
        }
    }
}
