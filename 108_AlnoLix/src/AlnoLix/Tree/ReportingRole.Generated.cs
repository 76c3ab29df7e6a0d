/*
 * Collection of ReportingRole members keyed by Guid. It has an optional positional order, a
 * case-insensitive name lookup and a trash view. When SetIndexOrder supplies a position-to-Guid
 * list, the integer indexer maps positions through it and appends unlisted members on demand.
 * Members come from database rows or from Add, which links them to the parent Reporting.
 */
using System;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using System.Data;
using System.Collections;
using System.Collections.Generic;

namespace AlnoLix.Tree {

	public class ReportingRoles : DataCollectionBase<ReportingRole> {

        //  Needed to store individual sort order
        private SortedList<int, Guid> _orderList;

		protected internal ReportingRoles(DataObjectBase Parent, bool ReadOnly) : base (Parent, ReadOnly) {
		}

        /// <summary>
        /// Keeps the caller's list itself rather than a copy, so the appends made by the indexer
        /// are visible to the caller.
        /// </summary>
        internal void SetIndexOrder(SortedList<int, Guid> idlist) {
            _orderList = idlist;
        }

		/// <summary>
		/// Without an order list this falls back to the base positional indexer. With one, Index is
		/// a key into the list whose Guid selects the member, so keys are expected to run from 0 to
		/// Count-1. A request past the end first appends each unlisted member under the next key.
		/// For example, with {0:A, 1:B} and members A, B and C, index 2 appends C at key 2 and
		/// returns C, and index 3 returns null.
		/// </summary>
		public new ReportingRole this [int Index] {
			get {
                if(_orderList==null) {
                    return base[Index];
                }
                else {
                    if(Index>=_orderList.Count) {
                        foreach(ReportingRole item in this) {
                            Guid id = item.Identification();
                            if(!_orderList.ContainsValue(id)) {
                                // The key is the list's current Count, which keeps the keys
                                // contiguous as members are appended.
                                _orderList.Add(_orderList.Count,item.Identification());
                            }
                        }
                    }
                    if(Index<_orderList.Count) {
                        Guid memberId = _orderList[Index];
                        return base[memberId];
                    }
                    else {
                        return (null);
                    }
                }
            }
			
		}


		/// <summary>
		/// Reuses TrashCan entries, refreshes from the database only when they are empty, logs
		/// failures, and returns null when nothing is found.
		/// </summary>
		public ReportingRoles RummageTrashcan () {
			CheckTimeStamp();
			OnAccess();

			ReportingRoles tnews = new ReportingRoles(null, true);
			tnews.IsTrash = true;
			tnews.Root(this.Root());
			tnews.WhereClause = this.WhereClause;

			foreach (System.Collections.Generic.KeyValuePair<Guid, ReportingRole> mem in this.TrashCan) {
				if (mem.Value != null) {
					tnews.InnerDictionary.Add(mem.Value.Identification(), mem.Value);
				}
			}

			if (tnews.Count == 0) {
				try {
					tnews.Refresh(true);
					foreach (ReportingRole mem in tnews) {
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
		/// Name lookup ignores case. A miss returns null, or throws when the root's
		/// IndexerThrowsException is set.
		/// </summary>
		public new ReportingRole this[String memberName] {
			get {
				CheckTimeStamp();
				OnAccess();
				ReportingRole ret = Name(memberName);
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
		/// Returns the first member whose upper-cased Name equals the upper-cased argument. A null
		/// argument, and members with a null Name, never match.
		/// </summary>
		private ReportingRole Name( String membername ) {
			if (membername == null) return null;
			foreach (ReportingRole item in this) {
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
		/// A checked-out member keeps its state instead of being refreshed from the row.
		/// StampStatus failures are swallowed.
		/// </summary>
		protected internal override ReportingRole CreateMember(DataRow dr) {
            Guid id = new Guid(dr[IdentificationColumn()].ToString());
			ReportingRole m = this.Root().Factory.CreateReportingRole(id, this, this.IsReadOnly);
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

		public ReportingRole Add() {       
			return Add(Guid.NewGuid());
		}

		/// <summary>
		/// Throws on a read-only collection. The new member is marked Inserted, linked to the
		/// parent Reporting when there is one, post-initialised, then added.
		/// </summary>
		public ReportingRole Add(Guid id) {
			OnAccess();

			ReportingRole mem = null;
			if (!IsReadOnly) {
				ReportingRole im = this.Root().Factory.CreateReportingRole(id, this, IsReadOnly);                

				if (im != null) {
					im.InitStatus(EObjectStatus.Inserted, true);
					if (this.ParentObject is Reporting) {
						im.Reporting = this.ParentObject as Reporting;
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
