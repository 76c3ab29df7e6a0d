/*
 * Holds one standard entity type: its type name, a description and an integer classification, all
 * set together by the constructor.
 */
namespace Dorveren.CompanyOn
{
    public partial class DorverenStandardEntities
    {
        public struct DorverenStandardEntityTypes
        {
            public string EntityType;
            public string EntityDescription;
            public int EntityTypeClassification;
            //Constructor
            public DorverenStandardEntityTypes(string entityType, string entityDescription, int EntityTypeClassification)
            {
                this.EntityType = entityType;
                // The parameter has the same name as the field, so the this. prefix is what makes
                // the value go to the field and not back into the parameter.
                this.EntityDescription = entityDescription;
                this.EntityTypeClassification = EntityTypeClassification;
            }
        }
    }
}
