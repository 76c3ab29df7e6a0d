/*
 * Manages a collection of report records for the data tree. CreateMember builds members from
 * database rows through the root's factory. Add creates new members, marks them as inserted and
 * links them to a ProjectTask parent when there is one. RummageTrashcan returns a separate
 * read-only list of deleted members. It serves that list from the collection's TrashCan cache when
 * the cache holds any, and otherwise loads them with the same where clause and caches what it
 * finds.
 */
using System;
using System.Data;
using System.Collections;

using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Represents a collection of ReportingTaskReport objects.
	/// </summary>
	public class ReportingTaskReports: DataCollectionBase <ReportingTaskReport>
	{
        protected internal ReportingTaskReports(DataObjectBase Parent, bool ReadOnly):
            base(Parent, ReadOnly) { }


		/// <summary>
		/// Returns null, not an empty collection, when no trashed members are found from either the
		/// cache or the database.
		/// </summary>
		public ReportingTaskReports RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();

			// The list has no parent and is read-only, but it shares this collection's root and
			// where clause, so a refresh with IsTrash set queries the same scope.
			ReportingTaskReports throwawayList = new ReportingTaskReports(null, true);
			throwawayList.IsTrash = true;
			throwawayList.Root(Root());
			throwawayList.WhereClause = WhereClause;
			
			foreach(System.Collections.Generic.KeyValuePair<Guid, ReportingTaskReport> tupel in TrashCan)
			{
				if (tupel.Value != null)
					throwawayList.InnerDictionary.Add(tupel.Value.Identification(), tupel.Value);
			}

			// The database is only queried when the cache gave nothing. For example, a cache
			// holding two members returns those two without a refresh. A failed load is logged,
			// and the call then returns null.
			if (throwawayList.Count == 0)
			{
				try {
				    throwawayList.Refresh(true);
			
				    // Loaded members are written back into TrashCan so the next call is served
				    // from the cache.
				    foreach (ReportingTaskReport member in throwawayList)
					    TrashCan[member.Identification()] = member;
				}
				catch (Exception ex) {
					ZalneZa.Common.Application.ApplicationContext.Log.Error(GetType(), ex, null);
				}
			}
			
			if ( throwawayList.Count == 0)
				return null;
			else
				return throwawayList;
		}
		

		#region Implementation of abstract Methods

		public override String ObjectType() { return "ReportingTaskReport"; }

		internal override String IdentificationColumn() { return "ID"; }

		internal override bool  IsSsoMember() { return false; }
		
		internal override bool  MultipleParentType() { return true; }

		internal override bool CheckoutEnabled() { return true; }

		/// <summary>
		/// The id is parsed from the ID column. The row only overwrites a member that is not yet
		/// valid and not checked out, so local edits on a checked-out member are kept.
		/// </summary>
		protected internal override ReportingTaskReport CreateMember(DataRow dr)
		{
			Guid id = new Guid(dr[this.IdentificationColumn()].ToString());
			
			ReportingTaskReport member = Root().Factory.CreateReportingTaskReport(id, this, IsReadOnly);

			if (member != null && member.IsValid == false && member.IsCheckedout == false)
				member.Refresh(dr);

			try {
				// The StampStatus column is read as a number and cast to EObjectStatus before
				// InitStatus and PostInitialize run.
				EObjectStatus ObjectStatus = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
				member.InitStatus(ObjectStatus, false);
				member.PostInitialize();
			}
			catch(Exception) {}

			return member;
		}

		#endregion

		
		#region ICollection pattern

		public ReportingTaskReport Add()
		{
			return Add(Guid.NewGuid());
		}

		/// <summary>
		/// Creates a new ReportingTaskReport with a custom identification
		/// </summary>
		/// <returns> Returns the ReportingTaskReport with custom identification</returns>
		/// <remarks>	
		/// This function should be used to create new member(DatabaseObject) objects with
		/// custom identification
		/// <p>Example:</p>
		///  <code> 	public void CreateObjectSample()
		///  {
		///      Root root = Root.CreateObject("MyConnectionString");
		///      DatabaseObjects mydbos = root.DatabaseObjects;
		///      DatabaseObject dbo = mydbos.Add(System.Guid.NewGuid());
		///      dbo.Name = "Some Name";
		///      dbo.Description = "Some Description";
		///      // ..or simply..
		///      dbo.Name = "Some Name";
		///      dbo.Parent = someFolder;
		///      dbo.Datasource = someDatasource;
		///      mydbos.Update();
		///  }</code>
		/// </remarks>
		public ReportingTaskReport Add(Guid id)
		{
			// Throws CollectionIsReadOnlyException on a read-only collection. If the factory
			// returns null, the method returns null and adds nothing.
			OnAccess();


			ReportingTaskReport member = null;

			if (IsReadOnly == false)
			{
				ReportingTaskReport newMember = Root().Factory.CreateReportingTaskReport(id, this, IsReadOnly);

				if (newMember != null)
				{
					newMember.InitStatus(EObjectStatus.Inserted, true);

					// The ProjectTask link is set only when the parent is a ProjectTask; other
					// parents leave it unset.
					if (ParentObject is ProjectTask)
						newMember.ProjectTask = (ProjectTask)ParentObject;

					newMember.PostInitialize();


                    // The member joins the collection only after it has been marked Inserted and
                    // post-initialized.
                    AddMemberToCollection(newMember);
					member = newMember;
				}
			}
			else
				throw new CollectionIsReadOnlyException(ObjectType());
		
		 
			return member;
		}

		#endregion 


	}
}
