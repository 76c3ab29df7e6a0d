/*
 * Holds the ApplicationBookingStoreRolePermission members of one parent object, built from data
 * rows or added as new rows through the root's factory. Loaded rows become members in
 * CreateMember, which takes status from the row's StampStatus. Add creates inserted members linked
 * to a parent role. RummageTrashcan gathers deleted members into a separate read-only trash
 * collection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq.Expressions;

using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.Messaging;
using AlnoLix.Presentation.Client;
using AlnoLix.Tools;

namespace AlnoLix.Tree {
/// <summary>
/// Members valid for all types of ApplicationBookingStoreRolePermission
/// </summary>
	[Serializable]
        public  class  ApplicationBookingStoreRolePermissions : DataCollectionBase<ApplicationBookingStoreRolePermission> {
		#region Constructors
		//===========================================
		// Constructor
		//===========================================
		
		
		protected internal ApplicationBookingStoreRolePermissions(DataObjectBase Parent, bool ReadOnly) : base (Parent, ReadOnly) {
					}
		#endregion
		#region eusBase Members
		/// <summary>
		/// Returns a read-only collection marked as trash that shares this collection's root and
		/// where clause, or null when no trashed member is found.
		/// </summary>
		public ApplicationBookingStoreRolePermissions RummageTrashcan() {
			CheckTimeStamp();
			OnAccess();
			ApplicationBookingStoreRolePermissions res =new ApplicationBookingStoreRolePermissions(null, true);
			res.IsTrash=true;
			res.Root(this.Root());
			res.WhereClause = WhereClause;
			// Null entries in TrashCan are skipped, so they never count towards the result.
			foreach (KeyValuePair<Guid, ApplicationBookingStoreRolePermission>  item in TrashCan) {
				if (item.Value!=null){
					res.InnerDictionary.Add(item.Value.Identification(), item.Value);
				}
			}
			// The data source is queried only when TrashCan yielded nothing; the members it loads
			// are stored back in TrashCan under their identification, so later calls find them
			// there.
			if (res.Count==0) {
				try {
					res.Refresh(true);
					foreach (ApplicationBookingStoreRolePermission item in res) {
						TrashCan[item.Identification()]=item;
					}
				}
				catch (Exception ex) {
					// A failed refresh is logged rather than thrown, which leaves the collection
					// empty and makes the method return null.
					ApplicationContext.Log.Error(this.GetType(), ex);
				}
			}
			if (res.Count == 0) {
				return null;
			}
			return res;
		}
		#endregion
		public override string ObjectType() { return "ProjectOrModelRolePermission"; }
		internal override string IdentificationColumn() { return "ID"; }
		internal override bool IsSsoMember() {return false; }
		internal override bool MultipleParentType() { return true;}
		internal override bool CheckoutEnabled() {return true; }
		protected internal override ApplicationBookingStoreRolePermission CreateMember (DataRow dr) {
					// The ID column is read through ToString and parsed, so a value that is not a
					// Guid throws here.
					Guid id = new Guid( dr[IdentificationColumn()].ToString());
			ApplicationBookingStoreRolePermission l_member = this.Root().Factory.CreateApplicationBookingStoreRolePermission(id, this, IsReadOnly);
			if (l_member != null) {
				// A member that is already valid or checked out keeps its current values instead
				// of being overwritten from the row.
				if (!l_member.IsValid && !l_member.IsCheckedout) {
					l_member.Refresh(dr);
				}
				try{
					// StampStatus is cast to EObjectStatus; if reading it or initializing throws,
					// the member is still returned.
					EObjectStatus l_stamp = (EObjectStatus) Convert.ToInt32(dr["StampStatus"]);
					l_member.InitStatus(l_stamp, false );
					l_member.PostInitialize();
				}catch (Exception e){
				}
			}
			return l_member;
		}
		/// <summary>
		/// Creates a new ApplicationBookingStoreRolePermission and sets the fields with default values.
		/// You add the new ApplicationBookingStoreRolePermission to the collection 
		/// when you invoke this function.
		/// </summary>
		public ApplicationBookingStoreRolePermission Add() {
			// Each call gets a fresh random Guid as the new member's identification.
			return Add(Guid.NewGuid());
		}
		public ApplicationBookingStoreRolePermission Add(Guid id) {
			OnAccess();
			ApplicationBookingStoreRolePermission Ref =null;
			// A read-only collection throws; null is returned only when the factory yields no
			// member.
			if (!this.IsReadOnly) {
				ApplicationBookingStoreRolePermission l_ApplicationBookingStoreRolePermission = this.Root().Factory.CreateApplicationBookingStoreRolePermission(id, this, IsReadOnly);
				if (l_ApplicationBookingStoreRolePermission != null) {
					l_ApplicationBookingStoreRolePermission.InitStatus(EObjectStatus.Inserted, true);
					// The parent link is set only when the parent is an
					// ApplicationBookingStoreRole, since this collection can have other parent
					// types.
					if  (this.ParentObject is ApplicationBookingStoreRole) { 
						l_ApplicationBookingStoreRolePermission.ApplicationBookingStoreRole = (ApplicationBookingStoreRole)this.ParentObject; 
					}
					l_ApplicationBookingStoreRolePermission.PostInitialize();
					this.AddMemberToCollection(l_ApplicationBookingStoreRolePermission);
					Ref = l_ApplicationBookingStoreRolePermission;
				}
			}
			else {
				throw new CollectionIsReadOnlyException(this.ObjectType());
			}
			return Ref;
		}
	}
}
