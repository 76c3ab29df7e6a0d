namespace AlnoLix.Tree
{
    //File generated from ORM schema 'DataWarehouse' version '2010120901'
    using ZalneZa.Common.Application;
    using AlnoLix.ServerAPI;
    using AlnoLix.ServerAPI.Database;
    using AlnoLix.Tools;

    /// <summary>
    /// AleaRolePermissionHistories is an OBJECTHISTORIES collection class
    /// It contains a list of AleaRolePermissionHistory objects
    /// </summary>
    /// <remarks>
    /// AleaRolePermissionHistories are read only. They are never initialized by itself but through their corresponding AleaRolePermission object
    /// </remarks>
    public class AleaRolePermissionHistories : HistoryCollectionBase<AleaRolePermissionHistory>
    {
        #region Virtual Constructors

        protected override AleaRolePermissionHistory CreateHistory()
        {
            // Entries are created by the root factory and bound to the owning object in Parent.
            return Root.Factory.CreateAleaRolePermissionHistory(Root, Parent);
        }

        /// <summary>
        /// Default Constructor; builds an empty collection 
        /// </summary>
        public AleaRolePermissionHistories()
        { }
        #endregion Virtual Constructors
    }
}
