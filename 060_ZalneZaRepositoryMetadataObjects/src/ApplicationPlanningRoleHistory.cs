/*
 * Gives a read-only view of one recorded state of an ApplicationPlanningRole, exposing the same
 * seven values. Each getter calls OnAccess first and then reads its raw-data slot directly, with
 * no validation or lookups. Keys therefore come back as ids rather than as objects.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Metadata.Objects
{
	// EntityType = APPLICATIONPLANNINGROLE, ObjectType = ApplicationPlanningRole
	public class ApplicationPlanningRoleHistory : HistoryBase
	{
		/// <summary>
		/// Private copies of the role's descriptors with the same names and indexes 1 through 7.
		/// They mirror ApplicationPlanningRole, so each getter reads the slot that holds the
		/// matching value.
		/// </summary>
		private static readonly PropertyDescriptor IDProjectOrModelProperty = new PropertyDescriptor("IDProjectOrModel", 1, false, 0);
		private static readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 2, false, 50);
		private static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 3, true, 200);
		private static readonly PropertyDescriptor ChildOrderProperty = new PropertyDescriptor("ChildOrder", 4, true, 0);
		private static readonly PropertyDescriptor IDProjectContentProperty = new PropertyDescriptor("IDProjectContent", 5, true, 0);
		private static readonly PropertyDescriptor ProjectContentStateProperty = new PropertyDescriptor("ProjectContentState", 6, false, 0);
		private static readonly PropertyDescriptor IsProjectContentProtectedProperty = new PropertyDescriptor("IsProjectContentProtected", 7, false, 0);

		#region [  CONSTRUCTORS  ]

		internal ApplicationPlanningRoleHistory(DataObjectBase parent) : base(parent)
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

		public ObjectId IDProjectOrModel
		{
			get
			{
				// OnAccess runs before every read in this class.
				OnAccess();
				return RawData.GetValue<ObjectId>(IDProjectOrModelProperty);
			}
		}

		public String Name
		{
			get
			{
				OnAccess();
				return RawData.GetValue<String>(NameProperty);
			}
		}

		public String Description
		{
			get
			{
				OnAccess();
				return RawData.GetValue<String>(DescriptionProperty);
			}
		}

		public Double? ChildOrder
		{
			get
			{
				OnAccess();
				return RawData.GetValue<Double?>(ChildOrderProperty);
			}
		}

		public ObjectId IDProjectContent
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(IDProjectContentProperty);
			}
		}

		/// <summary>
		/// Returns the raw Int32 rather than the ProjectContentState enum that the live role
		/// exposes.
		/// </summary>
		public Int32 ProjectContentState
		{
			get
			{
				OnAccess();
				return RawData.GetValue<Int32>(ProjectContentStateProperty);
			}
		}

		public Boolean IsProjectContentProtected
		{
			get
			{
				OnAccess();
				return RawData.GetValue<Boolean>(IsProjectContentProtectedProperty);
			}
		}

		#endregion
	}
}
