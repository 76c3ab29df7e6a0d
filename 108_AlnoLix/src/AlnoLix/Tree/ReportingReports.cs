namespace AlnoLix.Tree
{
	using System;
	using System.Data;
	using System.Collections.Generic;
	using AlnoLix.Tools;
	using ZalneZa.Common.Application;
	using AlnoLix.ServerAPI.Database;


	/// <summary>
	///  ReportingReports<BR/>
	///  Represents a collection of ReportingReport objects 
	/// </summary>
	public class ReportingReports : DataCollectionBase<ReportingReport>
	{
		protected internal ReportingReports(DataObjectBase Parent, bool ReadOnly) : base (Parent, ReadOnly)
		{
		}

		/// <summary>
		/// Get the <see cref="ReportingReport">ReportingReports</see> information from the 
		/// trashcan view instead of the normal live views. If there is already a loaded, valid 
		/// trashcan version of these classes, that data is loaded into the returned 
		/// <see cref="ReportingReport">ReportingReports</see> otherwise data is taken from the 
		/// appropriate trashcan view.
		/// </summary>
		public ReportingReports RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
			// use a new collection object that points to the appropriate
			// trashcan view. This new collection never reads, hence it is always ReadOnly
	
			ReportingReports members = new ReportingReports(null, true);
			members.IsTrash = true;
			members.Root(this.Root());
			// the WHERE clause of the live view and the appropriate trashcan view are similar
			members.WhereClause = this.WhereClause;
	
			// copy all objects present in the trashcancollection of this class into the new
			// collection. Only references are copied and added manually to the collection
			//
			foreach (KeyValuePair<Guid, ReportingReport> entry in this.TrashCan)
			{
				// Null entries in TrashCan are skipped; a duplicate ID would make Add throw.
				if (entry.Value != null)
					members.InnerDictionary.Add(entry.Value.Identification(), entry.Value);
			}
			// if no objects were in the trashcan collection previously
			// refresh all new objects from the database
			if (members.Count == 0)
			{
				// Database errors are logged and swallowed, so a failed load ends up returning
				// null like an empty trash can.
				try
				{
					members.Refresh(true);
					// refill the trashcan collection with all new objects. Objects which 
					// are already in the trashcan collection will be overwritten by the objects
					foreach (ReportingReport member in members)
					{
						// Indexer assignment overwrites existing keys instead of throwing on
						// duplicates.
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
		public ReportingReport this[string memberName]
		{
			get
			{
				this.CheckTimeStamp();
				this.OnAccess();
				ReportingReport member = Name(memberName);
				if ((member == null) && (this.Root().IndexerThrowsException))
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
				return member;
			}
		}
		public bool ContainsName(string name)
		{
			ReportingReport ret = this.Name(name);
			return (!(ret == null));
		}
		private ReportingReport Name(string membername)
		{
			if (membername == null) return null;
			foreach (ReportingReport o in this)
			{
				// Names are compared case-insensitively through ToUpper, and the first match wins.
				if ((o != null) && (o.Name != null) && (o.Name.ToUpper().Equals(membername.ToUpper()))) return o;
			}

			return null;
		}

		public override string ObjectType()
		{
			return "ReportingReport";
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
		protected internal override ReportingReport CreateMember(System.Data.DataRow dr)
		{
			// create new memberinstance by calling the factory
			Guid newID = new Guid(dr[IdentificationColumn()].ToString());

			// The report type must be known at creation time, so the row must contain
			// IDReportingReportType.
			ReportingReport ret = this.Root().Factory.CreateReportingReport(newID, new Guid(dr["IDReportingReportType"].ToString()), this, this.IsReadOnly);
			// if the member is already valid, its properties are NOT
			// reloaded from the database. So we have to refresh it.
			if ((ret != null) && (!ret.IsValid) && (!ret.IsCheckedout))
				ret.Refresh(dr);
			try
			{
				// A missing or invalid StampStatus skips both the status and PostInitialize
				// without raising an error.
				EObjectStatus eObjectStatus = (EObjectStatus) Convert.ToInt32(dr["StampStatus"]);
				ret.InitStatus(eObjectStatus, false);                      // live object
				ret.PostInitialize();
			}
			catch (System.Exception)
			{
			}
			return ret;
		}
		public ReportingReport Add(Guid idIDReportingReportType)
		{
			return Add(Guid.NewGuid(), idIDReportingReportType);
		}
		public ReportingReport Add(Guid id, Guid idIDReportingReportType)
		{
			this.OnAccess();
			ReportingReport retReportingReport = null;
			if (!this.IsReadOnly)
			{
				ReportingReport member = this.Root().Factory.CreateReportingReport(id, idIDReportingReportType, this, this.IsReadOnly);
				if (member != null)
				{
					member.InitStatus(EObjectStatus.Inserted, true);
                    member.ReportingReportTypeID = idIDReportingReportType;
				    // A new report gets its type and parent folder from this collection before
				    // PostInitialize runs.
				    member.IDReportingParentFolder = this.ParentObject.Identification();
					member.PostInitialize();
					AddMemberToCollection(member);

					retReportingReport = member;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(ObjectType());
			}

			return retReportingReport;
		}
	}
}
