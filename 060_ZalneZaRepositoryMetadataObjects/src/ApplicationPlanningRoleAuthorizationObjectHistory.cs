/*
 * Gives a read-only view of one recorded state of a role-to-authorization-object link. Each getter
 * calls OnAccess and then reads one raw-data slot directly.
 */
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Metadata.Objects
{
	// EntityType = APPLICATIONPLANNINGROLEAUTHORIZATIONOBJECT, ObjectType = ApplicationPlanningRoleAuthorizationObject
	public class ApplicationPlanningRoleAuthorizationObjectHistory : HistoryBase
	{
		/// <summary>
		/// Private copies with the same names and indexes as in
		/// ApplicationPlanningRoleAuthorizationObject, so history values are read from the same
		/// slots: 1 for the role and 2 for the authorization object.
		/// </summary>
		private static readonly PropertyDescriptor IDRoleProperty = new PropertyDescriptor("IDRole", 1, false, 0);
		private static readonly PropertyDescriptor IDAuthorizationObjectProperty = new PropertyDescriptor("IDAuthorizationObject", 2, false, 0);

		#region [  CONSTRUCTORS  ]

		internal ApplicationPlanningRoleAuthorizationObjectHistory(DataObjectBase parent) : base(parent)
		{
		}

		#endregion
		#region [  PROPERTY EVENT HANDERS  ]

		#endregion
		#region [  CLASS METHODS  ]

		#endregion
		#region [  NOTIFICATION EVENT HANDLERS  ]

		#endregion
		#region [  PUBLIC PROPERTIES AND METHODS  ]

		public ObjectId IDRole
		{
			get
			{
				// OnAccess runs before every read in this class.
				OnAccess();
				return RawData.GetValue<ObjectId>(IDRoleProperty);
			}
		}

		public ObjectId IDAuthorizationObject
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(IDAuthorizationObjectProperty);
			}
		}

		#endregion
	}
}
