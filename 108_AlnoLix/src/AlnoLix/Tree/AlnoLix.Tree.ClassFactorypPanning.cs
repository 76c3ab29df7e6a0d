/*
 * A factory of virtual creation methods for the planning object types. There is one pair of
 * methods for single objects and collections, and one pair for history entries and history
 * collections. Each method only constructs its type with the arguments passed in. Being protected
 * internal virtual, any method can be overridden by a derived factory to return a subclass
 * instead.
 */
using System.Data.SqlClient;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.Database.Schema;
using ZalneZa.Common;
using ZalneZa.Common.Entity;
using ZalneZa.Common.Exceptions;
using ZalneZa.Common.Entity.Collections;
using ZalneZa.Common.Auth;
using AlnoLix.Tree;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Factory for classes.
	/// </summary>
[System.ComponentModel.Browsable(false)]
    public class ClassFactoryPlanning

	{
		/// <summary>
		/// Construction is limited to this assembly or to derived factories.
		/// </summary>
		protected internal ClassFactoryPlanning()
		{
		}

		#region ApplicationPlanning_0 - Constructors

		/// <summary>
		/// Creates an "empty" IDataObject.
		/// </summary>
		/// <returns>IDataObject</returns>
		internal protected virtual ApplicationPlanning CreateApplicationPlanning (DataCollectionBase<ApplicationPlanning> Parent, bool ReadOnly)
		{
			// Single objects take their owning typed collection as Parent, plus the read-only flag
			// passed on to the object.
			return new ApplicationPlanning(Parent, ReadOnly);
		}
		#endregion

		#region ApplicationPlanning_0 - Collections

		/// <summary>
		/// Creates an "empty" IDataObject.
		/// </summary>
		/// <returns>IDataObject</returns>
		internal protected virtual ApplicationPlannings CreateApplicationPlannings (DataObjectBase Parent, bool ReadOnly)
		{
			// Collections take the owning data object as Parent; callers such as
			// ApplicationPlanningDefinition pass null for a standalone collection.
			return new ApplicationPlannings(Parent, ReadOnly);
		}
		#endregion

		#region ApplicationPlanning_0 - History

		/// <summary>
		/// Creates an "empty" IHistory.
		/// </summary>
		/// <returns>IHistory</returns>
		internal protected virtual ApplicationPlanningHistory CreateApplicationPlanningHistory (DataObjectBase Parent)
		{
			// A history entry needs only the data object it belongs to.
			return new ApplicationPlanningHistory(Parent);
		}
		#endregion

		#region ApplicationPlanning_0 - Collection History

		/// <summary>
		/// Creates an "empty" IHistories.
		/// </summary>
		/// <returns>IHistories</returns>
		internal protected virtual ApplicationPlanningHistories CreateApplicationPlanningHistories ()
		{
			// The histories collection is created with no owner or arguments.
			return new ApplicationPlanningHistories();
		}
		#endregion

		#region ApplicationPlanningActivityLog_0 - Constructors

		/// <summary>
		/// Creates an "empty" IDataObject.
		/// </summary>
		/// <returns>IDataObject</returns>
		internal protected virtual ApplicationPlanningActivityLog CreateApplicationPlanningActivityLog (DataCollectionBase<ApplicationPlanningActivityLog> Parent, bool ReadOnly)
		{
			// Same pattern as CreateApplicationPlanning, for activity log entries.
			return new ApplicationPlanningActivityLog(Parent, ReadOnly);
		}
		#endregion

		#region ApplicationPlanningActivityLog_0 - Collections

		/// <summary>
		/// Creates an "empty" IDataObject.
		/// </summary>
		/// <returns>IDataObject</returns>
		internal protected virtual ApplicationPlanningActivityLogs CreateApplicationPlanningActivityLogs (DataObjectBase Parent, bool ReadOnly)
		{
			// Collection counterpart for activity logs; no history methods exist for this type in
			// this factory.
			return new ApplicationPlanningActivityLogs(Parent, ReadOnly);
		}
		#endregion

		#region ApplicationPlanningDefinition_0 - Constructors

		/// <summary>
		/// Creates an "empty" IDataObject.
		/// </summary>
		/// <returns>IDataObject</returns>
		internal protected virtual ApplicationPlanningDefinition CreateApplicationPlanningDefinition (DataCollectionBase<ApplicationPlanningDefinition> Parent, bool ReadOnly)
		{
			// Same signature as the other single-object methods, here for planning definitions.
			return new ApplicationPlanningDefinition(Parent, ReadOnly);
		}
		#endregion

		#region ApplicationPlanningDefinition_0 - Collections

		/// <summary>
		/// Creates an "empty" IDataObject.
		/// </summary>
		/// <returns>IDataObject</returns>
		internal protected virtual ApplicationPlanningDefinitions CreateApplicationPlanningDefinitions (DataObjectBase Parent, bool ReadOnly)
		{
			// Collection of planning definitions; its Parent is a data object, not a collection.
			return new ApplicationPlanningDefinitions(Parent, ReadOnly);
		}
		#endregion

		#region ApplicationPlanningDefinition_0 - History

		/// <summary>
		/// Creates an "empty" IHistory.
		/// </summary>
		/// <returns>IHistory</returns>
		internal protected virtual ApplicationPlanningDefinitionHistory CreateApplicationPlanningDefinitionHistory (DataObjectBase Parent)
		{
			// History entry for a planning definition, tied to the given data object.
			return new ApplicationPlanningDefinitionHistory(Parent);
		}
		#endregion

		#region ApplicationPlanningDefinition_0 - Collection History

		/// <summary>
		/// Creates an "empty" IHistories.
		/// </summary>
		/// <returns>IHistories</returns>
		internal protected virtual ApplicationPlanningDefinitionHistories CreateApplicationPlanningDefinitionHistories ()
		{
			// Parameterless, like CreateApplicationPlanningHistories.
			return new ApplicationPlanningDefinitionHistories();
		}
		#endregion


	}
}
