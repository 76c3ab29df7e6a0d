/*
 * Holds the history entries of one ApplicationPlanningRole. The base class creates each entry
 * through CreateHistory.
 */
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using ZalneZa.Common;
using ZalneZa.Repository.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Assign Role to Application Planning.
	/// </summary>
	// EntityType = APPLICATIONPLANNINGROLE, ObjectType = ApplicationPlanningRole
	[DataContract(Namespace = Constants.DataContractNamespace, Name = Constants.DataContractNamePrefix + "ApplicationPlanningRoleHistories")]
	public class ApplicationPlanningRoleHistories : HistoryCollectionBase<ApplicationPlanningRoleHistory>
	{
		#region [  CONSTRUCTORS  ]

		#endregion
		#region [  EDIT OBJECT METHODS  ]

		#endregion
		#region [  LIFE CYCLE RELATED METHODS  ]

		#endregion
		#region [  CLASS METHODS  ]

		/// <summary>
		/// Each entry gets the collection's Repository and Parent, which is the role whose History
		/// property built this collection. All entries therefore refer to that role.
		/// </summary>
		protected override ApplicationPlanningRoleHistory CreateHistory()
		{
			return Repository.Factory.CreateApplicationPlanningRoleHistory(Repository, this.Parent);
		}

		#endregion
		#region [  NOTIFICATION EVENT HANDLERS  ]

		#endregion
		#region [  PUBLIC PROPERTIES AND METHODS  ]

		#endregion
	}
}
