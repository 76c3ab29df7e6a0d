/*
 * Manages the collection of model rule groups. It builds members from database rows, adds new
 * groups under either a model or another rule group, looks groups up by name without regard to
 * case, and returns trash entries through a separate read-only collection. CreateMember turns each
 * DataRow into a factory-built group whose status comes from the StampStatus column. Add creates a
 * group with Inserted status and links it to its model and, when nested, to its parent group.
 * RummageTrashcan serves the entries cached in TrashCan and queries the store only when that cache
 * is empty.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Xml.XPath;
using AlnoLix;
using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using ZalneZa.Common;

namespace AlnoLix.Tree
{
	public class ModelRuleGroups : DataCollectionBase<ModelRuleGroup>
	{
		protected internal ModelRuleGroups (DataObjectBase Parent, bool ReadOnly) : base (Parent, ReadOnly)
		{
		}

		/// <summary>
		/// Returns a read-only, parentless collection with IsTrash set that shares this
		/// collection's root and WhereClause. When nothing is found it returns null rather than an
		/// empty collection, so callers must test for null before using Count or iterating.
		/// </summary>
		public ModelRuleGroups RummageTrashcan()
		{
            this.CheckTimeStamp();
            OnAccess();
            ModelRuleGroups pResults = new ModelRuleGroups(null, true);
            pResults.IsTrash = true;
            pResults.Root(this.Root());
            pResults.WhereClause = this.WhereClause;

            foreach (KeyValuePair<Guid, ModelRuleGroup> pair in this.TrashCan)
            {
                if (pair.Value != null)
                    pResults.InnerDictionary.Add(pair.Value.Identification(), pair.Value);
            }

            // The store is queried only when TrashCan held no non-null entries. Loaded groups are
            // written back into TrashCan by ID so the next call is served from the cache. A failed
            // load is logged and not rethrown, and the method then returns null.
            if (pResults.Count == 0)
            {
                try
                {
                    pResults.Refresh(true);
                    foreach (ModelRuleGroup oTemp in pResults)
                    {
                        this.TrashCan[oTemp.Identification()] = oTemp;
                    }
                }
                catch (Exception ex)
                {
                    ZalneZa.Common.Application.ApplicationContext.Log.Error(this.GetType(), ex);
                }
            }

            if (pResults.Count == 0)
                return null;
            else
                return (pResults);
        }

		/// <summary>
		/// For an unknown name this returns null, unless the root's IndexerThrowsException is set,
		/// in which case it throws MemberDoesNotExistOrIsNotAccessibleException instead.
		/// </summary>
		public ModelRuleGroup this[string memberName]
		{
			get
			{
				this.CheckTimeStamp();
				this.OnAccess();
				ModelRuleGroup  pResult = this.Name(memberName);
				if (pResult == null)
				{
					if (this.Root().IndexerThrowsException)
						throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), memberName);
				}
				return pResult;
			}
		}

		public bool ContainsName(string name)
		{
			return (this.Name(name) != null);
		}

		/// <summary>
		/// Does a linear scan comparing upper-cased names with the current culture, so "rules"
		/// matches "Rules". It skips null members and null names, returns the first match when
		/// names repeat, and returns null for a null name.
		/// </summary>
		private ModelRuleGroup Name(string membername)
		{
			if (membername == null)
				return null;

			foreach (ModelRuleGroup member in this)
			{
				if (member != null && member.Name != null && member.Name.ToUpper().Equals(membername.ToUpper()))
					return member;
			}

			return null;
		}

        public override string  ObjectType()
        {
            return "ModelRuleGroup";
        }
        internal override string IdentificationColumn()
        {
            return "ID";
        }
		internal override bool IsSsoMember() { return false; }
		internal override bool MultipleParentType() {return true;}
        internal override bool CheckoutEnabled()
        {
            return true;
        }

		internal DataObjectBase Parent
		{
			get { return this.ParentObject; }
		}

        protected internal override ModelRuleGroup CreateMember (DataRow dr)
		{
			// The ID column is read through its string form, so it must hold GUID text or a Guid;
			// any other value makes the Guid constructor throw FormatException.
			Guid pID = new Guid(dr[this.IdentificationColumn()].ToString());
			ModelRuleGroup pModelRuleGroup = this.Root().Factory.CreateModelRuleGroup(pID, this, this.IsReadOnly);
			// Row values are applied only to a group that is neither valid yet nor checked out, so
			// data already loaded or being edited is not overwritten.
			if (pModelRuleGroup != null && !pModelRuleGroup.IsValid && !pModelRuleGroup.IsCheckedout)
				pModelRuleGroup.Refresh(dr);
        		
			// Any exception in this block is discarded, for example a missing or DBNull
			// StampStatus, and the member is still returned. In that case InitStatus or
			// PostInitialize may not have run for it.
			try
			{
				AlnoLix.ServerAPI.Database.EObjectStatus Status = (AlnoLix.ServerAPI.Database.EObjectStatus)(Convert.ToInt32(dr["StampStatus"]));
				pModelRuleGroup.InitStatus(Status, false);
                
				pModelRuleGroup.PostInitialize();
			}
			catch (Exception)
			{
			}
	
			return pModelRuleGroup;
		}
		
        public ModelRuleGroup Add()
		{
			return Add(Guid.NewGuid());
		}

		public ModelRuleGroup Add(Guid id)
		{
			this.OnAccess();
			ModelRuleGroup pResult = null;
			
			if (!this.IsReadOnly)
			{
				ModelRuleGroup pModelRuleGroup = this.Root().Factory.CreateModelRuleGroup(id, this, this.IsReadOnly);

				if (pModelRuleGroup != null)
				{
					pModelRuleGroup.InitStatus(EObjectStatus.Inserted, true);
                    // Because the check compares exact runtime types, a parent of the same type
                    // means this is a nested group. A nested group takes the parent group's
                    // IDModel and records the parent as IDParentRuleGroup. Any other parent is
                    // treated as the model itself, and its ID becomes IDModel.
                    if (pModelRuleGroup.GetType() == this.ParentObject.GetType()) 
                    {
						pModelRuleGroup.IDModel = ((ModelRuleGroup)this.ParentObject).IDModel;
					}else {
						pModelRuleGroup.IDModel = this.ParentObject.Identification();
					}
				if (pModelRuleGroup.GetType() == this.ParentObject.GetType()) {pModelRuleGroup.IDParentRuleGroup = this.ParentObject.Identification();}
                                    
					pModelRuleGroup.PostInitialize();
					this.AddMemberToCollection(pModelRuleGroup);
					pResult = pModelRuleGroup;
				}
			}
			else
				throw new CollectionIsReadOnlyException(this.ObjectType());

			return pResult;
		}
	}
}
