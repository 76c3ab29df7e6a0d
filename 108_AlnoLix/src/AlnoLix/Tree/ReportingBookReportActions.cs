/*
 * Holds the ReportingBookReportAction objects of one parent, a ReportingBook or a ReportingReport.
 * CreateMember turns fetched data rows into members using their ID and StampStatus columns; Add
 * creates inserted members linked back to that parent. RummageTrashcan returns a separate
 * read-only view of trashed entries, taken from TrashCan or loaded by a refresh.
 */
using System.Collections.Specialized;
using System;
using System.Collections.Generic;
using System.Data;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using ColInt = System.Collections.Specialized.CollectionsUtil;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
	#region class ReportingBookReportActions
	
	/// <summary>
	/// This class represents a collection of ReportingBookReportAction.
	/// </summary>
	/// <remarks>
	/// </remarks>
	public class ReportingBookReportActions : DataCollectionBase<ReportingBookReportAction>
	{		
		#region private methods

		
		/// <internalonly/>
		public ReportingBookReportActions RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
			
			// A parentless read-only collection holds the trash view, leaving this collection's
			// members untouched.
			ReportingBookReportActions TrashAccess = new ReportingBookReportActions(null, true);

			TrashAccess.IsTrash = true;
			TrashAccess.Root(this.Root());
			TrashAccess.WhereClause = this.WhereClause;

			foreach (KeyValuePair<System.Guid, ReportingBookReportAction> pair in this.TrashCan)
			{
				if (pair.Value != null) 
				{
					TrashAccess.InnerDictionary.Add(pair.Value.Identification(), pair.Value);
				}
			}

			// The store is queried only when TrashCan yields nothing; the loaded objects are
			// cached back into TrashCan.
			if (TrashAccess.Count == 0)
			{
				try 
				{
					TrashAccess.Refresh(true);
					foreach (ReportingBookReportAction obj in TrashAccess) 
					{
						TrashCan[obj.Identification()] = obj;
					}
				} 
				catch (Exception exc) 
				{
					// Refresh failures are only logged, so the caller then receives null.
					ApplicationContext.Log.Error(this.GetType(), exc, null);
				}
			}

			// An empty result comes back as null, not as an empty collection.
			if (TrashAccess.Count == 0) 
			{
				return null;
			}
			else 
			{
				return TrashAccess;
			}
		}
		
		#endregion

		#region implementing abstract methods

		/// <internalonly/>
		public override string ObjectType()
		{
			return "ReportingBookReportAction";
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
	
		#endregion

		#region properties

		
		/// <summary>
		/// The instance property Parent holds the parent object.
		/// </summary>
		/// <remarks>
		/// </remarks>
		internal DataObjectBase Parent
		{
			get 
			{
				return this.ParentObject;
			}
		}

		#endregion

		#region constructor parts

		/// <internalonly/>
		protected internal override ReportingBookReportAction CreateMember(System.Data.DataRow dr)
		{
		
			// A missing or malformed ID throws here, outside the try block below.
			Guid ID = new Guid(dr[IdentificationColumn()].ToString());
			ReportingBookReportAction o = this.Root().Factory.CreateReportingBookReportAction(ID, this, this.IsReadOnly);
			
			// Row values are applied only to objects that are neither valid nor checked out, so
			// those keep their current members.
			if ( o != null && (! o.IsValid) && (! o.IsCheckedout) )
			{
				o.Refresh(dr);
			}

			try
			{
				// Failures reading StampStatus or in InitStatus and PostInitialize are ignored;
				// the object is still returned.
				EObjectStatus Status = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
				o.InitStatus(Status, false);
				o.PostInitialize();
			}
			catch (Exception){}

			return o;
		}
		
		/// <summary>
		/// Adds a new ReportingBookReportAction.
		/// 
		/// Internally, the ID of the ReportingBookReportAction object is set to a unqiue value. 
		/// </summary>
		public ReportingBookReportAction Add()
		{
			return Add(System.Guid.NewGuid());
		}
		/// <summary>
		/// Adds a new ReportingBookReportAction.
		/// 
		/// Internally, the ID of the ReportingBookReportAction object is set to the passed value. 
		/// </summary>
		public ReportingBookReportAction Add(System.Guid id)
		{
			OnAccess();

			ReportingBookReportAction p = null;

			// Read-only collections throw instead; a null from the factory makes Add return null.
			if ( ! IsReadOnly ) 
			{
				ReportingBookReportAction o;
				o = this.Root().Factory.CreateReportingBookReportAction(id, this, IsReadOnly);

				if (o != null ) 
				{
					o.InitStatus(EObjectStatus.Inserted,true);

					// Since the collection may sit under either parent type, the matching
					// back-reference is set; any other parent leaves both unset.
					if (this.ParentObject is ReportingBook) 
					{
						o.ReportingBook = (ReportingBook)this.ParentObject;
					}

					if (this.ParentObject is ReportingReport) 
					{
						o.ReportingReport = (ReportingReport)this.ParentObject;
					}

					o.PostInitialize();
					// The member joins the collection only after its links and PostInitialize are
					// done.
					this.AddMemberToCollection(o);
					p = o;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(this.ObjectType());
			}

			return p;
		}
		

		#endregion

		#region constructor

		/// <internalonly />
		protected internal ReportingBookReportActions(DataObjectBase Parent, bool ReadOnly) 
			: base(Parent, ReadOnly) {}
		#endregion
	}
	#endregion


}
