using System;

using ZalneZa.Common;
using ZalneZa.Log;


namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
    /// ClassFactoryPlanning class.
    /// </summary>
    // ReSharper disable once PartialTypeWithSinglePart
    public class ClassFactoryPlanning
    {
		#region Instantiation.

		/// <summary>
		/// .ctor.
		/// </summary>
		protected internal ClassFactoryPlanning()
        {
        }

		#endregion //Instantiation.

		#region Business Logic Methods.

		/// <summary>
		/// Get instance of ApplicationPlanning type.
		/// </summary>
		/// <returns>Type instance.</returns>
		protected internal virtual ApplicationPlanning CreateApplicationPlanning()
        {
            // Each call builds a new ApplicationPlanning with no cache. The method is virtual so a
            // subclass can substitute a derived type.
            return new ApplicationPlanning();
        }

        /// <summary>
        /// Get instance of ApplicationPlannings type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>Collection instance.</returns>
        protected internal virtual ApplicationPlannings CreateApplicationPlannings(DataObjectBase parent)
        {
            // The parent is passed to the collection unchanged and is not checked for null here.
            return new ApplicationPlannings(parent);
        }

        /// <summary>
        /// Get instance of ApplicationPlanningHistory type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>History instance.</returns>
        protected internal virtual ApplicationPlanningHistory CreateApplicationPlanningHistory(DataObjectBase parent)
        {
            // Each call creates a new history record tied to the supplied parent.
            return new ApplicationPlanningHistory(parent);
        }

        /// <summary>
        /// Get instance of ApplicationPlanningHistories type.
        /// </summary>
        /// <returns>Collection instance.</returns>
        protected internal virtual ApplicationPlanningHistories CreateApplicationPlanningHistories()
        {
            // The histories collection takes no parent, unlike the item collection.
            return new ApplicationPlanningHistories();
        }


		/// <summary>
		/// Get instance of ApplicationPlanningActivityLog type.
		/// </summary>
		/// <returns>Type instance.</returns>
		protected internal virtual ApplicationPlanningActivityLog CreateApplicationPlanningActivityLog()
        {
            // The activity log has only an item and a collection factory here, with no history
            // factories.
            return new ApplicationPlanningActivityLog();
        }

        /// <summary>
        /// Get instance of ApplicationPlanningActivityLogs type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>Collection instance.</returns>
        protected internal virtual ApplicationPlanningActivityLogs CreateApplicationPlanningActivityLogs(DataObjectBase parent)
        {
            // The parent is forwarded unchanged, and there is no matching history collection for
            // activity logs.
            return new ApplicationPlanningActivityLogs(parent);
        }


		/// <summary>
		/// Get instance of ApplicationPlanningDefinition type.
		/// </summary>
		/// <returns>Type instance.</returns>
		protected internal virtual ApplicationPlanningDefinition CreateApplicationPlanningDefinition()
        {
            // Each call returns a new definition instance.
            return new ApplicationPlanningDefinition();
        }

        /// <summary>
        /// Get instance of ApplicationPlanningDefinitions type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>Collection instance.</returns>
        protected internal virtual ApplicationPlanningDefinitions CreateApplicationPlanningDefinitions(DataObjectBase parent)
        {
            // The parent is forwarded unchanged.
            return new ApplicationPlanningDefinitions(parent);
        }

        /// <summary>
        /// Get instance of ApplicationPlanningDefinitionHistory type.
        /// </summary>
        /// <param name="parent">Parent object</param>
        /// <returns>History instance.</returns>
        protected internal virtual ApplicationPlanningDefinitionHistory CreateApplicationPlanningDefinitionHistory(DataObjectBase parent)
        {
            // Each call creates a new history record for the supplied parent.
            return new ApplicationPlanningDefinitionHistory(parent);
        }

        /// <summary>
        /// Get instance of ApplicationPlanningDefinitionHistories type.
        /// </summary>
        /// <returns>Collection instance.</returns>
        protected internal virtual ApplicationPlanningDefinitionHistories CreateApplicationPlanningDefinitionHistories()
        {
            // The collection is created without a parent.
            return new ApplicationPlanningDefinitionHistories();
        }
		#endregion //Business Logic Methods.
	}
}
