using System;
using System.Data;
using System.Collections;

using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Represents a collection of ReportingTaskListview objects.
	/// </summary>
	public class ReportingTaskListviews: DataCollectionBase <ReportingTaskListview>
	{
        protected internal ReportingTaskListviews(DataObjectBase Parent, bool ReadOnly):
            base(Parent, ReadOnly) { }



        /// <summary>
        /// Creates a collection with all member objects that are available in the trashcan.
        /// </summary>
        /// <returns> Returns a collection with all members that are in the trashcan.</returns>
        /// <remarks>	
        /// This function should be used to get all members from trashcan where the aren't refreshed. 
        /// <p>Example:</p>
        ///  <code> void RummageTrashcanSample()
        ///  {
        ///      Root root = Root.CreateObject("MyConnectionString");
        ///      DatabaseObjects mydbos = root.DatabaseObjects;
        ///      mydbos.Init();
        ///      DatabaseObjects trashThrowawayList = mydbos.RummageTrashcan();
        ///      if (trashThrowawayList == null)
        ///          Console.WriteLine("No objects in trashcan");
        ///      else
        ///      {
        ///          foreach (DatabaseObject member in trashThrowawayList)
        ///              Console.WriteLine("Trash Item: " + member.Name);
        ///      }
        ///  }
        ///  </code>
        /// </remarks>
		public ReportingTaskListviews RummageTrashcan()
		{
			// Trash lookup: cached entries first, otherwise one query whose results are added to
			// the cache. Null means empty or failed.
			CheckTimeStamp();
			OnAccess();

			ReportingTaskListviews throwawayList = new ReportingTaskListviews(null, true);
			throwawayList.IsTrash = true;
			throwawayList.Root(Root());
			throwawayList.WhereClause = WhereClause;
			
			foreach(System.Collections.Generic.KeyValuePair<Guid, ReportingTaskListview> tupel in TrashCan)
			{
				if (tupel.Value != null)
					throwawayList.InnerDictionary.Add(tupel.Value.Identification(), tupel.Value);
			}

			if (throwawayList.Count == 0)
			{
				try {
				    throwawayList.Refresh(true);
			
				    foreach (ReportingTaskListview member in throwawayList)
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

		public override String ObjectType() { return "ReportingTaskListview"; }

		internal override String IdentificationColumn() { return "ID"; }

		internal override bool  IsSsoMember() { return false; }
		
		internal override bool  MultipleParentType() { return true; }

		internal override bool CheckoutEnabled() { return true; }
			
		/// <summary>
		/// This cast throws InvalidCastException when the owner is not a ReportingTaskReport, and a
		/// null owner gives null.
		/// </summary>
		internal ReportingTaskReport Parent
		{
			get { return (ReportingTaskReport)ParentObject; }
		}

		protected internal override ReportingTaskListview CreateMember(DataRow dr)
		{
			Guid id = new Guid(dr[this.IdentificationColumn()].ToString());
			
			ReportingTaskListview member = Root().Factory.CreateReportingTaskListview(id, this, IsReadOnly);

			// Only unloaded members that are not checked out take values from the row.
			if (member != null && member.IsValid == false && member.IsCheckedout == false)
				member.Refresh(dr);

			// Missing status data is ignored without a log entry.
			try {
				EObjectStatus ObjectStatus = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
				member.InitStatus(ObjectStatus, false);
				member.PostInitialize();
			}
			catch(Exception) {}

			return member;
		}

		#endregion

		
		#region ICollection pattern

		public ReportingTaskListview Add()
		{
			return Add(Guid.NewGuid());
		}

		/// <summary>
		/// Creates a new ReportingTaskListview with a custom identification
		/// </summary>
		/// <returns> Returns the ReportingTaskListview with custom identification</returns>
		/// <remarks>	
		/// This function should be used to create new member(ReportingTaskListview) objects with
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
		public ReportingTaskListview Add(Guid id)
		{
			OnAccess();


			ReportingTaskListview member = null;

			if (IsReadOnly == false)
			{
				ReportingTaskListview newMember = Root().Factory.CreateReportingTaskListview(id, this, IsReadOnly);

				if (newMember != null)
				{
					newMember.InitStatus(EObjectStatus.Inserted, true);
					// The owner's ID is copied whatever the owner's type, with no type check;
					// without an owner this line throws NullReferenceException.
					newMember.IDReportingTaskReport = ParentObject.Identification();

					// Initialisation runs after the parent ID is set, so it can use that ID.
					newMember.PostInitialize();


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
