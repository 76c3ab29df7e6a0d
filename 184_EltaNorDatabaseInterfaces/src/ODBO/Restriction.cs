/*
 * Pairs a restriction column name with a constraint string. The column is fixed at construction,
 * while the constraint can be replaced later through its setter.
 */
namespace EltaNor.DatabaseInterfaces.ODBO
{
    public class Restriction : IRestriction
    {
        private RestrictionColumnName m_ColumnName;
        private string m_Constraint;

        public Restriction( RestrictionColumnName columnName, string constraint )
        {
            m_ColumnName = columnName;	
            m_Constraint = constraint;
        }

        public RestrictionColumnName ColumnName 
        {
            get 
            {
                return m_ColumnName;
            }
        }

        public string Constraint 
        {
            get 
            {
                return m_Constraint;
            }
            set 
            {
                m_Constraint = value;
            }
        }
    }
}
