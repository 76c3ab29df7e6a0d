/*
 * Holds the ModelMemberAttributeValue objects of one owner, keyed by Guid, and builds them from
 * data rows or from scratch. CreateMember gets each object from the root factory and fills it from
 * the row only when it is neither valid nor checked out. It then applies the row's StampStatus
 * when that column exists. Add creates an object marked Inserted and links it to the owner when
 * the owner is a ModelMember or a ModelDimensionAttributeTable. RummageTrashcan returns a separate
 * read-only collection of trashed entries, taken from the TrashCan dictionary or, if that is
 * empty, loaded.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.SqlTypes;
using ZalneZa.Common.Application;
using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
	/// <summary>
	/// The collection is keyed by each member's Identification, and its IdentificationColumn and
	/// IsSsoMember answers come from the member class's constants.
	/// </summary>
	public class ModelMemberAttributeValues : DataCollectionBase<ModelMemberAttributeValue>
	{
        protected internal ModelMemberAttributeValues(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}

        /// <summary>
        /// Copies the non-null TrashCan entries into a new read-only collection marked IsTrash,
        /// with the same root and WhereClause. If none are found, it runs Refresh(true) and stores
        /// each loaded item back into TrashCan, so the next call finds them without loading.
        /// </summary>
        public ModelMemberAttributeValues RummageTrashcan()
        {
            CheckTimeStamp();
            
            OnAccess();

            ModelMemberAttributeValues modelmemberattributevalues = new ModelMemberAttributeValues(null, true);
            modelmemberattributevalues.IsTrash = true;
            modelmemberattributevalues.Root(this.Root());
            modelmemberattributevalues.WhereClause = WhereClause;
            foreach(KeyValuePair<Guid, ModelMemberAttributeValue> pair in TrashCan)
            {
                if (pair.Value != null)
                {
                    modelmemberattributevalues.InnerDictionary.Add(pair.Value.Identification(), pair.Value);
                }
            }
            if (modelmemberattributevalues.Count == 0)
            {
                try
                {
                    modelmemberattributevalues.Refresh(true);
                    foreach (ModelMemberAttributeValue modelmemberattributevalues_loc in modelmemberattributevalues)
                    {
                        TrashCan[modelmemberattributevalues_loc.Identification()] = modelmemberattributevalues_loc;
                    }
                }
                catch(Exception ex)
                {
                    // A failed load is logged and swallowed; the count check below then turns it
                    // into a null result.
                    ApplicationContext.Log.Error(GetType(), ex, null);
                }
            }
            // Callers get null rather than an empty collection when nothing is in the trash.
            if (modelmemberattributevalues.Count == 0)
            {
                return null;
            }

            return modelmemberattributevalues;
	    } 
		

									
        public override string ObjectType()
        {
            return ModelMemberAttributeValue.OBJECT_TYPE;
        }




        internal override string IdentificationColumn()
        {
            return ModelMemberAttributeValue.MEMBER_ID;
        }

		internal override bool IsSsoMember()
		{
            return ModelMemberAttributeValue.OBJECTGROUP_SSO;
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
            get { return ParentObject;  }
        }

        /// <summary>
        /// new Guid(string) throws FormatException if the ID column does not hold Guid text. A
        /// member that is already valid or checked out is not refreshed, so its in-memory values
        /// survive and are not overwritten by the row.
        /// </summary>
        protected internal override ModelMemberAttributeValue CreateMember(DataRow dr)
        {
            Guid ID = new Guid(dr[this.IdentificationColumn()].ToString());
            ModelMemberAttributeValue member = this.Root().Factory.CreateModelMemberAttributeValue(ID, this, IsReadOnly);

            if (member != null)
            {
                if (!member.IsValid && !member.IsCheckedout)
                {
                    member.Refresh(dr);
                }
                // When the StampStatus column is missing, the exception skips both InitStatus and
                // PostInitialize for this member.
                try
                {
                    EObjectStatus status = (EObjectStatus)System.Convert.ToInt32(dr["StampStatus"]);
                    member.InitStatus(status, false);
                    member.PostInitialize();
                }
                catch (Exception)
                {
                    //Column does not exist yet, ignore it
                }
            }

            return member;
        }

        /// <summary>
        /// Creates the member under a new random Guid.
        /// </summary>
        public ModelMemberAttributeValue Add()
        {
            return this.Add(Guid.NewGuid());
        }

        /// <summary>
        /// A read-only collection throws CollectionIsReadOnlyException, and a null from the factory
        /// yields null. Otherwise the status is set to Inserted before the owner is assigned
        /// through the public setters, which run CanChange and SetChanged.
        /// </summary>
        public ModelMemberAttributeValue Add(Guid id)
        {
            OnAccess();

            ModelMemberAttributeValue result = null;

            if (!IsReadOnly)
            {
                ModelMemberAttributeValue modelmemberattributevalue = this.Root().Factory.CreateModelMemberAttributeValue(id, this, IsReadOnly);
                if (modelmemberattributevalue != null)
                {
                    modelmemberattributevalue.InitStatus(EObjectStatus.Inserted, true);
                    // At most one of these two checks matches. ModelAttribute is never set here,
                    // so its getter throws EmptyMemberPropertyException until a caller assigns it.
                    if (ParentObject is ModelMember)
                    {
                        modelmemberattributevalue.ModelMember = (ModelMember)ParentObject;
                    }
                    if (ParentObject is ModelDimensionAttributeTable)
                    {
                        modelmemberattributevalue.ModelDimensionAttributeTable = (ModelDimensionAttributeTable)ParentObject;
                    }

                    modelmemberattributevalue.PostInitialize();
                    // The member joins the collection only after PostInitialize has run.
                    AddMemberToCollection(modelmemberattributevalue);
                    result = modelmemberattributevalue;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(ModelMemberAttributeValue.OBJECT_TYPE);
            }
            
            return result;
        }
	}
}
