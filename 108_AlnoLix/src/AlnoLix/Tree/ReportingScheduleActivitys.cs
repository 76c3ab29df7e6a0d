// auto generated file 83283cf7-88ed-42e8-9724-2b0227dc8702
namespace AlnoLix.Tree
{
	using System;
	using System.ComponentModel;
	using System.Collections.Generic;
	using System.Data;
	using ZalneZa.Common.Application;
	using ZalneZa.Common.Database;
	using AlnoLix.Tools;
	using AlnoLix.ServerAPI.Database;
	using ZalneZa.Common;
	
	/// <summary>
	/// Reporting Schedule Activity Collection
	/// </summary>
	public class ReportingScheduleActivitys : DataCollectionBase<ReportingScheduleActivity>
	{

		/// <summary>
		/// Collection of reporting schedule activities under one ReportingSchedule parent.
		/// </summary>
		protected internal ReportingScheduleActivitys(DataObjectBase Parent, bool ReadOnly)
		: base(Parent, ReadOnly)
		{
		}

		/// <summary>
		/// Rummage Reporting Schedule Activity in Trashcan
		/// </summary>
		/// <remarks>
		/// In trash can exist reporting schedule activitys that have been deleted. If these reporting schedule activitys are still
		/// referred from other objects, the Delete methods on those objects will return
		/// dependencies.
		/// <para>This function can be used to retrieve the deleted objects that are still referred.</para>
		/// </remarks>
		public ReportingScheduleActivitys RummageTrashcan()
		{
			// Returns the deleted activities held in the trash can, or null when there are none.
			CheckTimeStamp();
            OnAccess();
            // The result is a read-only collection with no parent. It shares the root and filter
            // so that Refresh queries the same scope.
            ReportingScheduleActivitys ret = new ReportingScheduleActivitys(null, true);
			ret.IsTrash = true;
			ret.Root(this.Root());
			ret.WhereClause = this.WhereClause;

			foreach (System.Collections.Generic.KeyValuePair<Guid, ReportingScheduleActivity> pair in this.TrashCan)
			{
				if (pair.Value != null)
				{
					ret.InnerDictionary.Add(pair.Value.Identification(), pair.Value);
				}
			}
			// When the in-memory trash can is empty, the trash is loaded from the database and
			// cached back into this collection's trash can. A failed load is only logged, so the
			// method then returns null.
			if (ret.Count == 0)
			{
				try
				{
					ret.Refresh(true);
					foreach (ReportingScheduleActivity obj in ret)
					{
						this.TrashCan[obj.Identification()] = obj;
					}
				}
				catch (Exception ex)
				{
					ApplicationContext.Log.Error(this.GetType(), ex, null);
				}
			}
			if (ret.Count == 0)
			{
				return null;
			}
			return ret;
		}

		/// <summary>
		/// Returns the object type.
		/// </summary>
		/// <returns>The object type.</returns>
		public override string ObjectType()
		{
			return "ReportingScheduleActivity";
		}

		internal override string IdentificationColumn()
		{
			return "ID";
		}

		internal override bool IsSsoMember()
		{
			return false;
		}

		internal override bool MultipleParentType()
		{
			return true;
		}

		internal override bool CheckoutEnabled() { return true; }

		/// <summary>
		/// Parent
		/// </summary>
		internal ReportingSchedule Parent
		{
			get
			{
				return (ReportingSchedule)this.ParentObject;
			}
		}

		/// <summary>
		/// Creates a Reporting Schedule Activity object using the supplied DataRow
		/// </summary>
		/// <param name="dr">A data row containing data for the Reporting Schedule Activity</param>
		/// <returns>The newly created Reporting Schedule Activity object</returns>
		protected internal override ReportingScheduleActivity CreateMember(DataRow dr)
		{
			// The identification column must hold a GUID string, or the Guid constructor throws.
			Guid IDMember = new Guid(dr[IdentificationColumn()].ToString());
            ReportingScheduleActivity obj = this.Root().Factory.CreateReportingScheduleActivity(IDMember, this, this.IsReadOnly);
 
			// Loaded or checked-out objects keep their state and are not overwritten from the row.
			if ((obj != null) && (!obj.IsValid) && (!obj.IsCheckedout))
			{
				obj.Refresh(dr);
			}
            // A missing or invalid StampStatus column is ignored on purpose, and the object is
            // still returned. If the factory returned null, the resulting exception is swallowed
            // here as well.
            try { EObjectStatus status = (EObjectStatus)System.Convert.ToInt32(dr["StampStatus"]); obj.InitStatus(status, false); obj.PostInitialize(); } catch (System.Exception) { };
			return obj;
		}


		/// <summary>
		/// Adds a Reporting Schedule Activity object.
        /// </summary>
		public new ReportingScheduleActivity Add()
		{
			return Add(System.Guid.NewGuid());
		}
		/// <summary>
		/// Adds a new activity with the given ID, marked as inserted and linked to the parent
		/// schedule. It throws on a read-only collection and returns null if the factory creates
		/// nothing.
		/// </summary>
		public ReportingScheduleActivity Add(System.Guid id)
		{
			OnAccess();
			ReportingScheduleActivity ret = null;
			if (!this.IsReadOnly)
			{
				ReportingScheduleActivity obj = this.Root().Factory.CreateReportingScheduleActivity(id, this, this.IsReadOnly);
				if (obj != null)
				{
					obj.InitStatus(EObjectStatus.Inserted, true);
					obj.IDReportingSchedule = this.ParentObject.Identification();
					obj.PostInitialize();
					AddMemberToCollection(obj);
					ret = obj;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(this.ObjectType());
			}
			return ret;
		}
 
 	}
}
