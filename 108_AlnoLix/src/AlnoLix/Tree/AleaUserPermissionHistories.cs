namespace AlnoLix.Tree
{
    //File generated from ORM schema 'DataWarehouse' version '2010120901'
    using ZalneZa.Common.Application;
    using AlnoLix.ServerAPI;
    using AlnoLix.ServerAPI.Database;
    using AlnoLix.Tools;

    /// <summary>
    /// AleaUserPermissionHistories is an OBJECTHISTORIES collection class
    /// It contains a list of AleaUserPermissionHistory objects
    /// </summary>
    /// <remarks>
    /// AleaUserPermissionHistories are read only. They are never initialized by itself but through their corresponding AleaUserPermission object
    /// </remarks>
    public class AleaUserPermissionHistories : HistoryCollectionBase<AleaUserPermissionHistory>
    {
        #region Virtual Constructors

        /// <summary>
        /// Entries come from the root factory and are bound to the owning object in Parent.
        /// </summary>
        protected override AleaUserPermissionHistory CreateHistory()
        {
            return Root.Factory.CreateAleaUserPermissionHistory(Root, Parent);
        }

        /// <summary>
        /// Default Constructor; builds an empty collection 
        /// </summary>
        public AleaUserPermissionHistories()
        { }
        #endregion Virtual Constructors
    }
}
