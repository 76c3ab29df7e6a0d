namespace ZalneZa.Repository.Metadata.Objects
{
    ///<summary>
    /// Factory class to create data objects in the ModelingService module.
    /// </summary>
    ///<remarks>
    /// The factory object is created by the <see cref="ZalneZa.Repository.Contracts.RepositoryRegistration"/> class.
    /// See the example for more information.
    /// </remarks>
    ///<example>
    /// Useful code snippet to use the factory: <code source="..\Examples\CodeSnippets.cs" region="create" language="cs"/>
    /// </example>
    public class ClassFactoryModelingService
    {
		#region Constructor

		/// <summary>
		/// Protected ctor for the factory. This object is created in <see cref="ZalneZa.Repository.AbstractRepositoryFactory"/> class.
		/// </summary>
        protected internal ClassFactoryModelingService()
		{
		}
		#endregion

		#region Data objects creation

        /// <summary>
        /// Creates the <see cref="ModelingModel"/> data object. 
        /// </summary>
        /// <returns>Created DataObjectBase derived object.</returns>
        protected internal virtual ModelingModel CreateModelingModel()
        {
            // Each call returns a new model; the method is virtual so a derived factory can supply
            // a subclass.
            return new ModelingModel();
        }

        /// <summary>
        /// Creates the <see cref="ModelingModels"/> data collection. 
        /// </summary>
        /// <param name="parent">Parent data object.</param>
        /// <returns>Created DataCollectionBase derived object.</returns>
        protected internal virtual ModelingModels CreateModelingModels(DataObjectBase parent)
        {
            // The collection is bound to the given parent, which may scope which members it holds.
            return new ModelingModels(parent);
        }

        /// <summary>
        /// Creates the <see cref="ModelingModelHistory"/> object. 
        /// </summary>
        /// <param name="parent">Parent data object.</param>
        /// <returns>Created HistoryBase derived object.</returns>
        protected internal virtual ModelingModelHistory CreateModelingModelHistory(DataObjectBase parent)
        {
            // The snapshot is bound to the parent object whose version it records.
            return new ModelingModelHistory(parent);
        }

        /// <summary>
        /// Creates the <see cref="ModelingModelHistories"/> collection. 
        /// </summary>
        /// <returns>Created HistoryCollectionBase derived object.</returns>
        protected internal virtual ModelingModelHistories CreateModelingModelHistories()
        {
            // Created without a parent, unlike the other factory methods.
            return new ModelingModelHistories();
        }
		#endregion
    }
}
