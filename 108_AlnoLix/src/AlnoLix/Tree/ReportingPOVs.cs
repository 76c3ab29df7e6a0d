/*
 * Typed collection of ReportingPOV members under a ReportingFolder. CreateMember turns server rows
 * into members through the root's Factory. Add creates Inserted members linked to the folder's ID.
 * Name lookups compare names case-insensitively. RummageTrashcan recovers deleted members from
 * TrashCan or by reloading them.
 */
using System;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	public class ReportingPOVs : DataCollectionBase<ReportingPOV>
	{
		//Constructor
		protected internal ReportingPOVs(DataObjectBase Parent, bool ReadOnly) : base (Parent, ReadOnly) { }
		
		/// <summary>
		/// Collects non-null TrashCan entries into a read-only, parentless IsTrash collection
		/// sharing Root and WhereClause. Only if none exist is that collection refreshed and its
		/// items written back to TrashCan. Exceptions are logged, and an empty result returns null.
		/// </summary>
		public ReportingPOVs RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
			ReportingPOVs result = new ReportingPOVs(null, true); result.IsTrash = true;
			result.Root(this.Root());
			result.WhereClause = this.WhereClause;
			foreach (System.Collections.Generic.KeyValuePair<Guid, ReportingPOV> kvp in this.TrashCan)
			{
				if (kvp.Value != null)
				{
					result.InnerDictionary.Add(kvp.Value.Identification(), kvp.Value);
				}
			}

			if (result.Count == 0)
			{
				try
				{
					result.Refresh(true);
					foreach (ReportingPOV item in result)
					{
						this.TrashCan[item.Identification()] = item;
					}
				}
				catch (Exception loadexp)
				{
					ZalneZa.Common.Application.ApplicationContext.Log.Error(this.GetType(), loadexp);
				}
			}

			if (result.Count == 0)
			{
				return null;
			}
			else
			{
				return result;
			}
		}
		
		// public property ReportingPOV object
		public ReportingPOV this[string memberName]
		{ 
			get 
			{
				CheckTimeStamp();
				OnAccess();
				ReportingPOV RetVal = Name(memberName);
				// Returns null for an unknown name unless the root's IndexerThrowsException is
				// set, which makes it throw.
				if ((RetVal == null) && (this.Root().IndexerThrowsException))
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
				}
				return RetVal; 
			} 
		}

		public new bool ContainsName(string name)
		{
			return (Name(name) != null);
		}

        /// <summary>
        /// Upper-cases both sides and returns the first matching POV: "Q1" and "q1" are equal here.
        /// Null members and null names are skipped, and a null argument returns null.
        /// </summary>
        private ReportingPOV Name(string membername)
        {
            if (membername == null)
            {
                return null;
            }

            foreach (ReportingPOV tmp in this)
            {
                if (tmp != null)
                {
                    if (tmp.Name != null)
                    {
                        if (tmp.Name.ToUpper().Equals(membername.ToUpper()))
                        {
                            return tmp;
                        }
                    }
                }
            }
            return null;
        }
		
        public override string ObjectType()
        {
            return "ReportingPOV";
        }

        internal override string IdentificationColumn()
        {
            return  "ID";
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
            get
            {
                // A null parent gives null; a parent of another type throws InvalidCastException.
                return (ReportingFolder)ParentObject;
            }
        }

		/// <summary> 
		/// CreateMember 
		/// </summary> 
		/// <param name="dr"> 
		/// dr 
		/// </param> 
		/// <returns></returns> 
		protected internal override ReportingPOV CreateMember(System.Data.DataRow dr)
		{ 
			Guid id = new System.Guid(dr[this.IdentificationColumn()].ToString());
			ReportingPOV tmp = this.Root().Factory.CreateReportingPOV(id, this, this.IsReadOnly);
			if (tmp != null)
			{
				// Only an object that is neither valid nor checked out is refreshed from the row,
				// so cached or checked-out POVs keep their current values.
				if (!tmp.IsValid && ! tmp.IsCheckedout)
				{
					tmp.Refresh(dr); //means not loading on demand -> no call to getmembers !
				}
			}
			// Failures reading StampStatus or initializing status are swallowed, and the POV is
			// returned regardless.
			try
			{
				EObjectStatus status = (EObjectStatus)System.Convert.ToInt32(dr["StampStatus"]);
				tmp.InitStatus(status, false);
				tmp.PostInitialize();
			}
			catch (Exception)
			{ 
			} 
						
			return tmp; 
		}
		
		/// <summary>
		/// Adds a new object to the collection.
		/// </summary>
		/// <returns></returns>
		public ReportingPOV Add()
		{
			return Add(System.Guid.NewGuid());
		}
		
		/// <summary>
		/// Read-only collections throw CollectionIsReadOnlyException. A null from the factory adds
		/// nothing and returns null. Otherwise the POV is marked Inserted, given the folder's ID as
		/// IDReportingFolder, post-initialized and added.
		/// </summary>
		public ReportingPOV Add(System.Guid id)
		{
			this.OnAccess();
			ReportingPOV tmp = null;
			if (!this.IsReadOnly)
			{
				tmp = this.Root().Factory.CreateReportingPOV(id, this, this.IsReadOnly);
				if (tmp != null)
				{
					tmp.InitStatus(EObjectStatus.Inserted, true);
					
					tmp.IDReportingFolder = ParentObject.Identification();
	
					tmp.PostInitialize();
					this.AddMemberToCollection(tmp);
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(this.ObjectType());
			}
			return tmp; 
		} 
	} 
}
