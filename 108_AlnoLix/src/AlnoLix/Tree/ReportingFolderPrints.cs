namespace AlnoLix.Tree
{
	using System;
	using System.Data;
	using System.Collections.Generic;
	using AlnoLix.Tools;
	using ZalneZa.Common.Application;
	using AlnoLix.Tree.Util;
	using AlnoLix.ServerAPI.Database;
	using AlnoLix.Tools.Collections;
	using AlnoLix.Tools.Drawers;


	/// <summary>
	///  ReportingFolderPrints<BR/>
	///  Represents a collection of ReportingFolderPrint objects 
	/// </summary>
	public class ReportingFolderPrints : DataCollectionBase<ReportingFolderPrint>
	{
		protected internal ReportingFolderPrints(DataObjectBase Parent, bool ReadOnly) : base (Parent, ReadOnly)
		{
		}

		/// <summary>
		/// Get the <see cref="ReportingFolderPrint">ReportingFolderPrints</see> information from the 
		/// trashcan view instead of the normal live views. If there is already a loaded, valid 
		/// trashcan version of these classes, that data is loaded into the returned 
		/// <see cref="ReportingFolderPrint">ReportingFolderPrints</see> otherwise data is taken from the 
		/// appropriate trashcan view.
		/// </summary>
		public ReportingFolderPrints RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
			// use a new collection object that points to the appropriate
			// trashcan view. This new collection never reads, hence it is always ReadOnly
	
			ReportingFolderPrints members = new ReportingFolderPrints(null, true);
			members.IsTrash = true;
			members.Root(this.Root());
			// the WHERE clause of the live view and the appropriate trashcan view are similar
			members.WhereClause = this.WhereClause;
	
			// copy all objects present in the trashcancollection of this class into the new
			// collection. Only references are copied and added manually to the collection
			//
			foreach (KeyValuePair<Guid, ReportingFolderPrint> entry in this.TrashCan)
			{
				// Null entries are skipped, and a duplicate ID would make Add throw.
				if (entry.Value != null)
					members.InnerDictionary.Add(entry.Value.Identification(), entry.Value);
			}
			// if no objects were in the trashcan collection previously
			// refresh all new objects from the database
			if (members.Count == 0)
			{
				try
				{
					// A failed load is logged and swallowed, so the caller gets null just as for
					// an empty trash can.
					members.Refresh(true);
					// refill the trashcan collection with all new objects. Objects which 
					// are already in the trashcan collection will be overwritten by the objects
					foreach (ReportingFolderPrint member in members)
					{
						TrashCan[member.Identification()] = member;
					}
				}
				catch (Exception e)
				{
					ApplicationContext.Log.Error(this.GetType(), e);
				}
			}
			// if no objects were retrieved from the database 
			// return null instead of the new collection
			if (members.Count == 0)
				return null;
			// objects were retrieved from the database return the new
			// collection
			return members;
		}
		public ReportingFolderPrint this[string memberName]
		{
			get
			{
				this.CheckTimeStamp();
				this.OnAccess();
				ReportingFolderPrint member = Name(memberName);
				if ((member == null) && (this.Root().IndexerThrowsException))
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
				return member;
			}
		}
		public bool ContainsName(string name)
		{
			ReportingFolderPrint ret = this.Name(name);
			return (!(ret == null));
		}
		private ReportingFolderPrint Name(string membername)
		{
			if (membername == null) return null;
			foreach (ReportingFolderPrint o in this)
			{
				// Names are matched case-insensitively, and the first match wins.
				if ((o != null) && (o.Name != null) && (o.Name.ToUpper().Equals(membername.ToUpper()))) return o;
			}

			return null;
		}

		public override string ObjectType()
		{
			return "ReportingFolderPrint";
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
		internal override bool CheckoutEnabled()
		{
			return true;
		}
		internal ReportingFolder Parent
		{
			get { return (ReportingFolder) this.ParentObject; }
		}
		protected internal override ReportingFolderPrint CreateMember(System.Data.DataRow dr)
		{
			// create new memberinstance by calling the factory
			Guid newID = new Guid(dr[IdentificationColumn()].ToString());

			ReportingFolderPrint ret = this.Root().Factory.CreateReportingFolderPrint(newID, this, this.IsReadOnly);
			// if the member is already valid, its properties are NOT
			// reloaded from the database. So we have to refresh it.
			if ((ret != null) && (!ret.IsValid) && (!ret.IsCheckedout))
				ret.Refresh(dr);
			try
			{
				// If StampStatus is missing or invalid, status initialization and PostInitialize
				// are skipped silently.
				EObjectStatus eObjectStatus = (EObjectStatus) Convert.ToInt32(dr["StampStatus"]);
				ret.InitStatus(eObjectStatus, false);                      // live object
				ret.PostInitialize();
			}
			catch (System.Exception)
			{
			}
			return ret;
		}
		public ReportingFolderPrint Add()
		{
			return Add(Guid.NewGuid());
		}
		public ReportingFolderPrint Add(Guid id)
		{
			this.OnAccess();
			ReportingFolderPrint retReportingFolderPrint = null;
			if (!this.IsReadOnly)
			{
				ReportingFolderPrint member = this.Root().Factory.CreateReportingFolderPrint(id, this, this.IsReadOnly);
				if (member != null)
				{
					member.InitStatus(EObjectStatus.Inserted, true);
					// A new print job is attached to this collection's parent folder before
					// PostInitialize.
					member.IDReportingFolder = this.ParentObject.Identification();
					member.PostInitialize();
					AddMemberToCollection(member);

					retReportingFolderPrint = member;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(ObjectType());
			}

			return retReportingFolderPrint;
		}
	}
}
