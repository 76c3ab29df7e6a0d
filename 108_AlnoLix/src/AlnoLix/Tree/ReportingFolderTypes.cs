/*
 * Holds the reporting folder types of a parent and finds members by Guid, by case-insensitive name
 * or by enum key. CreateMember builds members from data rows; it reuses factory instances and
 * copies row data only into ones that are neither valid nor checked out. Add creates new members
 * marked as inserted. RummageTrashcan returns a separate read-only collection of deleted members,
 * taken from the in-memory trash can or, when that is empty, from the database. The name indexer
 * and RummageTrashcan call CheckTimeStamp and OnAccess first; ContainsName and the enum indexer do
 * not.
 */
using System;
using System.Data;
using System.Data.Common;

using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Collection of ReportingFolderTypes class
	/// </summary>
	public class ReportingFolderTypes : DataCollectionBase<ReportingFolderType>
	{

		protected internal ReportingFolderTypes(DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}

		/// <summary>
		/// The result is a new read-only collection flagged as trash, sharing this root and where
		/// clause. Non-null entries from TrashCan are copied in first. Only if none exist is the
		/// database read, and those results are stored back into TrashCan by key. A failed read is
		/// logged, not thrown, and an empty result yields null rather than an empty collection.
		/// </summary>
		public ReportingFolderTypes RummageTrashcan()
		{	
			CheckTimeStamp();
			this.OnAccess();

			ReportingFolderTypes reportingfoldertypes = new ReportingFolderTypes(null, true);  
			reportingfoldertypes.IsTrash = true;
			reportingfoldertypes.Root(this.Root());
			reportingfoldertypes.WhereClause = this.WhereClause;
			foreach( ReportingFolderType dwo in this.TrashCan.Values )
			{
				if( dwo != null ) // transfer in the ref set
				{
                    reportingfoldertypes.InnerDictionary.Add(dwo.Identification(), dwo);
				}
			}

			if( reportingfoldertypes.Count == 0 )
			{
				try
				{
					reportingfoldertypes.Refresh(true);
					foreach( ReportingFolderType dwo in reportingfoldertypes )
					{
						// fill back into trashcan
						this.TrashCan[dwo.Identification()] = dwo;
					}
				}
				catch(Exception e)
				{ApplicationContext.Log.Error(this.GetType(), e, null);}
			}
			if( reportingfoldertypes.Count == 0 )
			{
				return null;
			}
			return reportingfoldertypes;
		}

		/// <summary>
		/// Returns null for an unknown name unless the root's IndexerThrowsException is set, in
		/// which case it throws.
		/// </summary>
		public ReportingFolderType this[string memberName]
		{
			get
			{
				CheckTimeStamp();
				this.OnAccess();
				ReportingFolderType ret = Name(memberName);
				if( ret == null && this.Root().IndexerThrowsException )
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
				}
				return ret;
			}
		}

		public bool ContainsName(string name)
		{
			return !( this.Name(name) == null );
		}

		/// <summary>
		/// Linear scan comparing upper-cased names, so "Sales" matches a member named "SALES". A
		/// null name or a member with a null Name never matches, and the first match wins if names
		/// repeat.
		/// </summary>
		private ReportingFolderType Name(string membername)
		{
			if (membername == null) return null;
			foreach (ReportingFolderType dw in this)
			{
				if ((dw != null) && (dw.Name != null) && dw.Name.ToUpper().Equals(membername.ToUpper()))
				{
					return dw;
				}
			}
			return null;
		}

		/// <summary>
		/// GetEnumID maps the enum value to a fixed Guid, and the lookup then goes through the base
		/// Guid indexer.
		/// </summary>
		public ReportingFolderType this[EReportingFolderType enumKey]
		{
			get 
			{
                System.Guid enumid = ReportingFolderType.GetEnumID(enumKey);
				return base[enumid];
			}
		}

		/// <summary>
		/// class name
		/// </summary>
		/// <returns>returns class name</returns>
		public override string ObjectType() 
		{
			return "ReportingFolderType";
		}
	
		// group implementation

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

		// group collection

		internal override bool CheckoutEnabled()
		{
			return false;
		}

		/// <summary>
		/// new Guid throws if the ID column is not a Guid string. The factory may hand back an
		/// existing instance, and a checked-out one keeps its edits because the row is copied only
		/// into members that are neither valid nor checked out.
		/// </summary>
		protected internal override ReportingFolderType CreateMember(System.Data.DataRow dr)
		{
			System.Guid newid = new System.Guid(dr[IdentificationColumn()].ToString());
			ReportingFolderType reportingfoldertype = Root().Factory.CreateReportingFolderType(newid, this, this.IsReadOnly);
			if( reportingfoldertype != null )
			{
				if( !reportingfoldertype.IsValid && !reportingfoldertype.IsCheckedout)
				{
					reportingfoldertype.Refresh(dr);
				} 
			}
			// Any exception from InitStatus or PostInitialize is swallowed. If the factory
			// returned null, the resulting exception is caught here and null is returned.
			try
			{
				EObjectStatus status = EObjectStatus.Normal;
				reportingfoldertype.InitStatus(status, false);
				reportingfoldertype.PostInitialize();
			}
			catch(Exception)
			{}
			return reportingfoldertype;
		}
	
		public ReportingFolderType Add()
		{
			// Creates the member under a freshly generated Guid.
			return Add(System.Guid.NewGuid());
		}

		/// <summary>
		/// A read-only collection throws. Otherwise the new member is marked Inserted, initialised
		/// and added; null is returned only if the factory gives back null.
		/// </summary>
		public ReportingFolderType Add(System.Guid id)
		{
			this.OnAccess();
			ReportingFolderType newmember = null;
			if( !this.IsReadOnly )
			{
				ReportingFolderType reportingfoldertype = Root().Factory.CreateReportingFolderType(id, this, this.IsReadOnly);
				if( reportingfoldertype != null )
				{
					reportingfoldertype.InitStatus(EObjectStatus.Inserted, true);
					reportingfoldertype.PostInitialize();
					this.AddMemberToCollection(reportingfoldertype);
					newmember = reportingfoldertype;
				}
			} 
			else 
			{
				throw new CollectionIsReadOnlyException(this.ObjectType());
			}
			return newmember;
		}
	}
}
