namespace EltaNor.DatabaseObjectModel.Olap
{
    /// <summary>
    /// Links one member property to the levels of a hierarchy where it occurs.
    /// </summary>
    public interface IHierarchyProperty
    {
        /// <summary>
        /// Returns member property belonging to this hierarchy
        /// </summary>
        IMemberProperty Property
        {
            get;
        }

        /// <summary>
        /// Returns levels of this member properties (for member property
        /// we can have different levels
        /// </summary>
        ILevels Levels
        {
            get;
        }
    }
}
