/*
 * Settable holder of one member's details (caption, type, level number and name, parent name,
 * parent level number, child count) that ICube.ValidateMember takes alongside the member name.
 */
namespace EltaNor.DatabaseObjectModel.Olap
{
    /// <summary>
    /// Summary description for IOlapMemberInfo.
    /// </summary>
    public interface IOlapMemberInfo
    {
         /// <summary>
         /// Counts and level numbers are long, as ILevel.Number is.
         /// </summary>
         long childrenCardinality
        {
            get;
            set;
        }
        
         long type
        {
            get;
            set;
        }
        
         string caption
        {
            get;
            set;
        }
        
         long level
        {
            get;
            set;
        }
        
         string parentName
        {
            get;
            set;
        }
        
         string levelName
        {
            get;
            set;
        }
        
         long parentLevelNumber
        {
            get;
            set;
        }

    }
}
