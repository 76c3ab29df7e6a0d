/*
 * Collection of ProjectDataSourceSetting members keyed by Guid. CreateMember turns database rows
 * into members through the root factory. Add creates new members marked as inserted and links them
 * to a parent ProjectDataSource. RummageTrashcan returns a read-only trash view, taken from the
 * TrashCan cache or, when that is empty, from a database refresh.
 */
using System;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.Database.QueryModel;
using AlnoLix.Tools;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using ZalneZa.Common.Exception;
using System.Data;
using System.Collections.Generic;

namespace AlnoLix.Tree {
	public class ProjectDataSourceSettings : DataCollectionBase<ProjectDataSourceSetting> {

		protected internal ProjectDataSourceSettings(DataObjectBase Parent, bool ReadOnly) : base (Parent, ReadOnly) {
		}


		/// <summary>
		/// The result is a new read-only collection with IsTrash set that shares this collection's
		/// root and WhereClause. Cached TrashCan entries are used first. Only when none exist is
		/// Refresh(true) run, and its results are stored back into TrashCan so later calls reuse
		/// them. Refresh errors are logged and swallowed. An empty result returns null, not an
		/// empty collection.
		/// </summary>
		public ProjectDataSourceSettings RummageTrashcan () {
			CheckTimeStamp();
			OnAccess();

			ProjectDataSourceSettings tnews = new ProjectDataSourceSettings(null, true);
			tnews.IsTrash = true;
			tnews.Root(this.Root());
			tnews.WhereClause = this.WhereClause;

			foreach (System.Collections.Generic.KeyValuePair<Guid, ProjectDataSourceSetting> mem in this.TrashCan) {
				// Null cache entries are skipped, so only live members reach the result.
				if (mem.Value != null) {
					tnews.InnerDictionary.Add(mem.Value.Identification(), mem.Value);
				}
			}

			if (tnews.Count == 0) {
				try {
					tnews.Refresh(true);
					foreach (ProjectDataSourceSetting mem in tnews) {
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




		public override string ObjectType() {
			return ("ProjectDataSourceSetting");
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

		protected internal override ProjectDataSourceSetting CreateMember(DataRow dr) {
            // new Guid throws FormatException if the ID column is DBNull or is not Guid text.
            Guid id = new Guid(dr[IdentificationColumn()].ToString());
			ProjectDataSourceSetting m = this.Root().Factory.CreateProjectDataSourceSetting(id, this, this.IsReadOnly);
			// Only an invalid member that is not checked out is refreshed from the row, so local
			// edits on a checked-out member are not overwritten.
			if (m != null && !m.IsValid && !m.IsCheckedout) {
				m.Refresh(dr);
			}
			// Any failure here, such as a missing or non-numeric StampStatus column, is swallowed,
			// and the member is then returned without InitStatus or PostInitialize having
			// completed.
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

		public ProjectDataSourceSetting Add() {       
			return Add(Guid.NewGuid());
		}

		/// <summary>
		/// A read-only collection throws CollectionIsReadOnlyException, and a null from the factory
		/// returns null. The steps run in order: the member is marked Inserted, linked to the
		/// parent ProjectDataSource when there is one, post-initialised, and only then added to the
		/// collection.
		/// </summary>
		public ProjectDataSourceSetting Add(Guid id) {
			OnAccess();

			ProjectDataSourceSetting mem = null;
			if (!IsReadOnly) {
				ProjectDataSourceSetting im = this.Root().Factory.CreateProjectDataSourceSetting(id, this, IsReadOnly);                

				if (im != null) {
					im.InitStatus(EObjectStatus.Inserted, true);
					if (this.ParentObject is ProjectDataSource) {
						im.ProjectDataSource = this.ParentObject as ProjectDataSource;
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
