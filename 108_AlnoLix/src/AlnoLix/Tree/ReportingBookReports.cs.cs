/*
 * Collection of ReportingBookReport objects owned by either a ReportingBook or a ReportingReport.
 * CreateMember builds members from database rows through the root's factory. Add creates new
 * members marked Inserted and links them to whichever parent type owns the collection.
 * RummageTrashcan gathers the members held in TrashCan into a separate read-only set.
 */
using System;
using Microsoft.Win32;
using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;

using ZalneZa.Common.Application;

using ApplicationData = AlnoLix.Tree;
using AlnoLix.Tree;


namespace AlnoLix.Tree
{
	public class ReportingBookReports : DataCollectionBase<ReportingBookReport>
	{
		
		protected internal ReportingBookReports(DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}
		
		/// <summary>
		/// Returns a read-only set flagged IsTrash, filled first from TrashCan and, if that gives
		/// nothing, by refreshing from storage with the same WhereClause. Returns null when both
		/// routes come up empty.
		/// </summary>
		public ReportingBookReports RummageTrashcan()
		{
			this.CheckTimeStamp();
			this.OnAccess();
			ReportingBookReports TrashSet = new ReportingBookReports(null, true);
			TrashSet.IsTrash = true;
			TrashSet.Root(this.Root());
			TrashSet.WhereClause = WhereClause;
			
			foreach (System.Collections.Generic.KeyValuePair<Guid, ReportingBookReport> D in TrashCan)
			{
				if (D.Value != null)
				{
					TrashSet.InnerDictionary.Add(D.Value.Identification(), D.Value);
				}
			}
			if (TrashSet.Count == 0)
			{
				try
				{
					// Rows loaded here are written back into TrashCan so a later call can answer
					// from it. An exception is logged and leaves the set empty, which then yields
					// null.
					TrashSet.Refresh(true);
					foreach (ReportingBookReport O in TrashSet)
					{
						TrashCan[O.Identification()] = O;
					}	
				}
				catch (Exception e)
				{
					ApplicationContext.Log.Error(GetType(), e, null);
				}
			}
			if (TrashSet.Count == 0)
			{
				return null;
			}
			return TrashSet;
		}
		
		public override string ObjectType()
		{
			return "ReportingBookReport";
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
		
		internal DataObjectBase Parent
		{
			get
			{
				return ParentObject;
			}
		}
		protected internal override ReportingBookReport CreateMember(System.Data.DataRow dr)
		{
			// The ID and IDReportingBookReportType columns must hold Guid text. Refresh runs only
			// for a member that is neither valid nor checked out, so a checked-out member keeps
			// its local values.
			Guid ID = new Guid(dr[IdentificationColumn()].ToString());
			ReportingBookReport Member = this.Root().Factory.CreateReportingBookReport(ID ,new Guid(dr["IDReportingBookReportType"].ToString()), this, this.IsReadOnly);
			if(Member != null && !Member.IsValid && !Member.IsCheckedout)
			{
		   	    Member.Refresh(dr);
			}
			try
			{
				EObjectStatus Status = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
			    Member.InitStatus(Status, false);
				Member.PostInitialize();
			}
			catch(Exception)
			{
			}
			return Member;
		}
		/// <summary>
		/// Assigns a fresh Guid as the new member's identity.
		/// </summary>
		public ReportingBookReport Add(Guid idIDReportingBookReportType)
		{
			return this.Add(Guid.NewGuid(), idIDReportingBookReportType);
		}
		public ReportingBookReport Add(Guid id,Guid idIDReportingBookReportType)
		{
			this.OnAccess();
			ReportingBookReport Member = null;
			// A read-only collection throws CollectionIsReadOnlyException. A null from the factory
			// returns null without adding anything.
			if (!IsReadOnly)
			{
				ReportingBookReport O = this.Root().Factory.CreateReportingBookReport(id, idIDReportingBookReportType, this, this.IsReadOnly);
				if (O != null)
				{
					O.InitStatus(EObjectStatus.Inserted, true);
					O.ReportingBookReportTypeID = idIDReportingBookReportType;
					
					if(ParentObject is ReportingBook)
					{
						O.ReportingBook=(ReportingBook) ParentObject;
					}
					if(ParentObject is ReportingReport)
					{
						O.ReportingReport=(ReportingReport) ParentObject;
					}
					
					O.PostInitialize();
					AddMemberToCollection(O);
					Member = O;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(this.ObjectType());
			}
			return Member;
		}

		
    }
}
