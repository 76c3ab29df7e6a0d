/*
 * Manages the role settings that belong to one parent role: it loads them, creates new ones and
 * gets deleted ones back. CreateMember turns a row into a member. It asks the root's factory for
 * an object with the row's ID, fills it from the row unless it is already valid or checked out,
 * and sets its stored status. Add creates a member marked as inserted and links it to the parent's
 * ID. RummageTrashcan builds a separate read-only trash view, then copies anything it loads from
 * the database back into the trash can.
 */
using System;
using System.Collections.Generic;
using System.Data;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

// ------------------------------------------------------------------------------
namespace AlnoLix.Tree {
	public class ReportingRoleSettings : DataCollectionBase<ReportingRoleSetting> {
		protected internal ReportingRoleSettings(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly) {}

		/// <summary>
		/// Returns null rather than an empty collection, so callers must check for null. The
		/// database is queried only when the in-memory trash can holds no non-null entries. If that
		/// load fails, the error is logged and the result is treated as empty.
		/// </summary>
		public ReportingRoleSettings RummageTrashcan()
		{
			this.CheckTimeStamp();
			this.OnAccess();

			ReportingRoleSettings collection = new ReportingRoleSettings(null, true);
			collection.IsTrash = true;
			collection.Root(this.Root());
			collection.WhereClause = this.WhereClause;

			foreach (KeyValuePair<Guid, ReportingRoleSetting> kvp in this.TrashCan)
			{
				if (kvp.Value != null)
				{
					collection.InnerDictionary.Add(kvp.Value.Identification(), kvp.Value);
				}
			}

			if (collection.Count == 0)
			{
				try {
					collection.Refresh(true);
					foreach (ReportingRoleSetting member in collection) {
						this.TrashCan[member.Identification()] = member;
					}
				} catch (Exception ex) {
					ZalneZa.Common.Application.ApplicationContext.Log.Error(this.GetType(), ex);
				}
			}

			if (collection.Count == 0)
			{
				return null;
			}

			return collection;
		}

		public override string ObjectType() { return "ProjectOrModelRoleSetting"; }
		internal override string IdentificationColumn() { return "ID"; }
		internal override bool IsSsoMember() { return false; }
		internal override bool MultipleParentType() { return true; }
		internal override bool CheckoutEnabled() { return true; }
		
		internal ReportingRole Parent {
			get { return (ReportingRole)this.ParentObject; }
		}
		
		protected internal override ReportingRoleSetting CreateMember(DataRow dr)
		{
			Guid id = new Guid(dr[this.IdentificationColumn()].ToString());
			ReportingRoleSetting member = this.Root().Factory.CreateReportingRoleSetting(id, this, this.IsReadOnly);
			if (member != null) {
				if (!member.IsValid && !member.IsCheckedout) {
					member.Refresh(dr);
				}
				// If StampStatus is missing or cannot be converted, InitStatus and PostInitialize
				// are skipped and the member is still returned.
				try
				{
					EObjectStatus status = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
					member.InitStatus(status, false);

					member.PostInitialize();
				}
				catch (Exception) { }
			}
			return member;
		}

		public ReportingRoleSetting Add() {
			return this.Add(Guid.NewGuid());
		}

		public ReportingRoleSetting Add(Guid id) {
			this.OnAccess();
			ReportingRoleSetting member = null;
			if (!this.IsReadOnly) {
				member = this.Root().Factory.CreateReportingRoleSetting(id, this, this.IsReadOnly);
				if (member != null) {
					member.InitStatus(EObjectStatus.Inserted, true);
					
					member.IDRole = this.ParentObject.Identification();
					member.PostInitialize();
					AddMemberToCollection(member);
				}
			} else {
				throw new CollectionIsReadOnlyException(this.ObjectType());
			}
			return member;
		}
	}
}
