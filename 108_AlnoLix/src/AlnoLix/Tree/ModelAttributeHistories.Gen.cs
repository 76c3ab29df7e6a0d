namespace AlnoLix.Tree
{
    //File generated from ORM schema 'DataWarehouse' version '2010120901'
    using ZalneZa.Common.Application;
    using AlnoLix.ServerAPI;
    using AlnoLix.ServerAPI.Database;
    using AlnoLix.Tools;

    /// <summary>
    /// ModelAttributeHistories is an OBJECTHISTORIES collection class
    /// It contains a list of ModelAttributeHistory objects
    /// </summary>
    /// <remarks>
    /// ModelAttributeHistories are read only. They are never initialized by itself but through their corresponding ModelAttribute object
    /// </remarks>
    public class ModelAttributeHistories : HistoryCollectionBase<ModelAttributeHistory>
    {
        #region Virtual Constructors

        /// <summary>
        /// History entries are created through the root factory and bound to the owning object held
        /// in Parent.
        /// </summary>
        protected override ModelAttributeHistory CreateHistory()
        {
            return Root.Factory.CreateModelAttributeHistory(Root, Parent);
        }

        /// <summary>
        /// Default Constructor; builds an empty collection 
        /// </summary>
        public ModelAttributeHistories()
        { }
        #endregion Virtual Constructors
    }
}
