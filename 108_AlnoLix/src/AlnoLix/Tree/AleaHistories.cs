namespace AlnoLix.Tree
{
    //File generated from ORM schema 'DataWarehouse' version '2010120901'
    using ZalneZa.Common.Application;
    using AlnoLix.ServerAPI;
    using AlnoLix.ServerAPI.Database;
    using AlnoLix.Tools;

    /// <summary>
    /// AleaHistories is an OBJECTHISTORIES collection class
    /// It contains a list of AleaHistory objects
    /// </summary>
    /// <remarks>
    /// AleaHistories are read only. They are never initialized by itself but through their corresponding Alea object
    /// </remarks>
    public class AleaHistories : HistoryCollectionBase<AleaHistory>
    {
        #region Virtual Constructors

        protected override AleaHistory CreateHistory()
        {
            // Each history entry is created by the root factory for the owning object held in
            // Parent.
            return Root.Factory.CreateAleaHistory(Root, Parent);
        }

        /// <summary>
        /// Default Constructor; builds an empty collection 
        /// </summary>
        public AleaHistories()
        { }
        #endregion Virtual Constructors
    }
}
