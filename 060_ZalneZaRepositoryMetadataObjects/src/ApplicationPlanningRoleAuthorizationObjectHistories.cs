/*
 * Holds history entries for one role-to-authorization-object link. The base collection calls
 * CreateHistory to make each entry, and every entry gets the collection's Repository and Parent.
 */
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using ZalneZa.Common;
using ZalneZa.Repository.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Sets the authorization objects that the role has access to.
	/// </summary>
	// EntityType = APPLICATIONPLANNINGROLEAUTHORIZATIONOBJECT, ObjectType = ApplicationPlanningRoleAuthorizationObject
	[DataContract(Namespace = Constants.DataContractNamespace, Name = Constants.DataContractNamePrefix + "ApplicationPlanningRoleAuthorizationObjectHistories")]
	public class ApplicationPlanningRoleAuthorizationObjectHistories : HistoryCollectionBase<ApplicationPlanningRoleAuthorizationObjectHistory>
	{
		#region [  CONSTRUCTORS  ]

		#endregion
		#region [  EDIT OBJECT METHODS  ]

		#endregion
		#region [  LIFE CYCLE RELATED METHODS  ]

		#endregion
		#region [  CLASS METHODS  ]

		/// <summary>
		/// Passes the collection's Repository and its Parent, which is the link whose History
		/// property created this collection. Every entry therefore belongs to that link.
		/// </summary>
		protected override ApplicationPlanningRoleAuthorizationObjectHistory CreateHistory()
		{
			return Repository.Factory.CreateApplicationPlanningRoleAuthorizationObjectHistory(Repository, this.Parent);
		}

		#endregion
		#region [  NOTIFICATION EVENT HANDLERS  ]

		#endregion
		#region [  PUBLIC PROPERTIES AND METHODS  ]

		#endregion
	}
}
