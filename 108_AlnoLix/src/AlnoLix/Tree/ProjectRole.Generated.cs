/*
 * Collection of ProjectRole members keyed by Guid. Besides creating members from rows and adding
 * new inserted ones linked to a parent Project, it looks members up by name without regard to
 * case. RummageTrashcan builds a read-only trash view from the TrashCan cache, and only when that
 * is empty refreshes from the database and fills the cache.
 */
using System;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using System.Data;
using System.Collections.Generic;

namespace AlnoLix.Tree {
	public class ProjectRoles : DataCollectionBase<ProjectRole> {

		protected internal ProjectRoles(DataObjectBase Parent, bool ReadOnly) : base (Parent, ReadOnly) {
		}


		/// <summary>
		/// Cached TrashCan entries are used first. A database refresh runs only if none exist, and
		/// its errors are logged. The method returns null when nothing is found.
		/// </summary>
		public ProjectRoles RummageTrashcan () {
			CheckTimeStamp();
			OnAccess();

			ProjectRoles tnews = new ProjectRoles(null, true);
			tnews.IsTrash = true;
			tnews.Root(this.Root());
			tnews.WhereClause = this.WhereClause;

			foreach (System.Collections.Generic.KeyValuePair<Guid, ProjectRole> mem in this.TrashCan) {
				if (mem.Value != null) {
					tnews.InnerDictionary.Add(mem.Value.Identification(), mem.Value);
				}
			}

			if (tnews.Count == 0) {
				try {
					tnews.Refresh(true);
					foreach (ProjectRole mem in tnews) {
						this.TrashCan[mem.Identification()] = mem;
					}
				}
				catch (Exception ex) {
					ApplicationContext.Log.Error(this.GetType(), ex);
				}
			}

			if (tnews.Count == 0)
				return null;

			return tnews;
		}



		/// <summary>
		/// Looks up by name rather than by Guid. A miss returns null, unless the root's
		/// IndexerThrowsException flag turns it into MemberDoesNotExistOrIsNotAccessibleException.
		/// </summary>
		public new ProjectRole this[String memberName] {
			get {
				CheckTimeStamp();
				OnAccess();
				ProjectRole ret = Name(memberName);
                if (ret == null && this.Root().IndexerThrowsException) {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), memberName);
                }
				return ret;
			}
		}

		public Boolean ContainsName(String name) {
			return (Name(name) != null);
		}

		/// <summary>
		/// A linear scan that returns the first match after upper-casing both sides, so "admin"
		/// finds "Admin". A null argument returns null, and members with a null Name never match.
		/// </summary>
		private ProjectRole Name( String membername ) {
			if (membername == null) return null;
			foreach (ProjectRole item in this) {
				if (item != null && item.Name != null && item.Name.ToUpper().Equals(membername.ToUpper()))
					return item;
			}
			return null;
		}

		public override string ObjectType() {
			return ("ProjectOrModelRole");
		}



		internal override string IdentificationColumn() {
			return ("ID");
		}

		internal override bool IsSsoMember() {
			return (false);
		}

		internal override bool MultipleParentType() {
			return (true);
		}

		internal override bool CheckoutEnabled() {
			return (true);
		}

		/// <summary>
		/// Members that are checked out are not refreshed from the row. A missing StampStatus value
		/// is ignored.
		/// </summary>
		protected internal override ProjectRole CreateMember(DataRow dr) {
            Guid id = new Guid(dr[IdentificationColumn()].ToString());
			ProjectRole m = this.Root().Factory.CreateProjectRole(id, this, this.IsReadOnly);
			if (m != null && !m.IsValid && !m.IsCheckedout) {
				m.Refresh(dr);
			}
			try {
				EObjectStatus istatus = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
				m.InitStatus(istatus, false);

    			m.PostInitialize();
			}
			catch (Exception) {
				// ignore
			}
			return m;
		}

		public ProjectRole Add() {       
			return Add(Guid.NewGuid());
		}

		/// <summary>
		/// Throws on a read-only collection. A new member is marked Inserted, linked to the parent
		/// Project when there is one, post-initialised, then added.
		/// </summary>
		public ProjectRole Add(Guid id) {
			OnAccess();

			ProjectRole mem = null;
			if (!IsReadOnly) {
				ProjectRole im = this.Root().Factory.CreateProjectRole(id, this, IsReadOnly);                

				if (im != null) {
					im.InitStatus(EObjectStatus.Inserted, true);
					if (this.ParentObject is Project) {
						im.Project = this.ParentObject as Project;
					}

                    im.PostInitialize();

                    this.AddMemberToCollection(im);					

					mem = im;
				}
			}
			else {
				throw new CollectionIsReadOnlyException (this.ObjectType());
			}

			return mem;

		}

	}
}
