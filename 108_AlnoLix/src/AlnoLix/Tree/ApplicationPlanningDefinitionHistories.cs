namespace AlnoLix.Tree
{
    //File generated from ORM schema 'DataWarehouse' version '2010120901'
    using ZalneZa.Common.Application;
    using AlnoLix.ServerAPI;
    using AlnoLix.ServerAPI.Database;
    using AlnoLix.Tools;

    /// <summary>
    /// ApplicationPlanningDefinitionHistories is an OBJECTHISTORIES collection class
    /// It contains a list of ApplicationPlanningDefinitionHistory objects
    /// </summary>
    /// <remarks>
    /// ApplicationPlanningDefinitionHistories are read only. They are never initialized by itself but through their corresponding ApplicationPlanningDefinition object
    /// </remarks>
    public class ApplicationPlanningDefinitionHistories : HistoryCollectionBase<ApplicationPlanningDefinitionHistory>
    {
        #region Virtual Constructors

        /// <summary>
        /// Each history entry is created by the root factory for the owning object.
        /// </summary>
        protected override ApplicationPlanningDefinitionHistory CreateHistory()
        {
            return Root.Factory.CreateApplicationPlanningDefinitionHistory(Root, Parent);
        }

        /// <summary>
        /// Default Constructor; builds an empty collection 
        /// </summary>
        public ApplicationPlanningDefinitionHistories()
        { }
        #endregion Virtual Constructors
    }
}
