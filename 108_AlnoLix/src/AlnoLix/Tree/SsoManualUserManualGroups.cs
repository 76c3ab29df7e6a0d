using System;
using System.Data;
using System.Collections;

using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Collection of links between manual users and manual groups; new members are tied to
	/// whichever of the two owns the collection.
	/// </summary>
	public class SsoManualUserManualGroups: DataCollectionBase <SsoManualUserManualGroup>
	{
        protected internal SsoManualUserManualGroups(DataObjectBase Parent, bool ReadOnly):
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
		public SsoManualUserManualGroups RummageTrashcan()
		{
			// Returns cached trash items when there are any; only an empty trash cache triggers a
			// query. Returns null rather than an empty list.
			CheckTimeStamp();
			OnAccess();

			// Detached read-only list that shares the root and filter, so the query covers the
			// same scope as this collection.
			SsoManualUserManualGroups throwawayList = new SsoManualUserManualGroups(null, true);
			throwawayList.IsTrash = true;
			throwawayList.Root(Root());
			throwawayList.WhereClause = WhereClause;
			
			foreach(System.Collections.Generic.KeyValuePair<Guid, SsoManualUserManualGroup> tupel in TrashCan)
			{
				if (tupel.Value != null)
					throwawayList.InnerDictionary.Add(tupel.Value.Identification(), tupel.Value);
			}

			if (throwawayList.Count == 0)
			{
				// Load failures are logged and end with a null result instead of an exception.
				try {
				    throwawayList.Refresh(true);
			
				    foreach (SsoManualUserManualGroup member in throwawayList)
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

		public override String ObjectType() { return "SsoManualUserManualGroup"; }

		internal override String IdentificationColumn() { return "ID"; }

		internal override bool  IsSsoMember() { return true; }
		
		internal override bool  MultipleParentType() { return true; }

		internal override bool CheckoutEnabled() { return true; }
			
		internal DataObjectBase Parent
		{
			get { return ParentObject; }
		}

		protected internal override SsoManualUserManualGroup CreateMember(DataRow dr)
		{
			Guid id = new Guid(dr[this.IdentificationColumn()].ToString());
			
			SsoManualUserManualGroup member = Root().Factory.CreateSsoManualUserManualGroup(id, this, IsReadOnly);

			// The row is applied only to members that are not yet loaded and not checked out, so
			// local edits are kept.
			if (member != null && member.IsValid == false && member.IsCheckedout == false)
				member.Refresh(dr);

			// A missing or bad StampStatus column is ignored silently; in that case PostInitialize
			// is skipped too.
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

		public SsoManualUserManualGroup Add()
		{
			return Add(Guid.NewGuid());
		}

		/// <summary>
		/// Creates a new SsoManualUserManualGroup with a custom identification
		/// </summary>
		/// <returns> Returns the SsoManualUserManualGroup with custom identification</returns>
		/// <remarks>	
		/// This function should be used to create new member(SsoManualUserManualGroup) objects with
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
		public SsoManualUserManualGroup Add(Guid id)
		{
			OnAccess();


			SsoManualUserManualGroup member = null;

			if (IsReadOnly == false)
			{
				SsoManualUserManualGroup newMember = Root().Factory.CreateSsoManualUserManualGroup(id, this, IsReadOnly);

				if (newMember != null)
				{
					newMember.InitStatus(EObjectStatus.Inserted, true);

                    // The parent may be either side of the link, so only the matching reference is
                    // filled in; the other side must be set by the caller.
                    if (ParentObject is SsoManualUser)
                        newMember.SsoManualUser =(SsoManualUser)ParentObject;
                    if (ParentObject is SsoManualGroup)
                        newMember.SsoManualGroup = (SsoManualGroup)ParentObject;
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
