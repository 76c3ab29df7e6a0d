/*
 * Holds the reportings of a project as a keyed collection that can also be searched by name.
 * Members are created through the root's factory using both their ID and a type GUID, either from
 * a data row in CreateMember or as new inserted members in Add. RummageTrashcan gathers deleted
 * reportings into a separate read-only collection, reading the trash cache first and querying only
 * when it is empty.
 */
using System;
using System.Data;
using System.Collections.Generic;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.XmlStructures;
using AlnoLix.Tools;
using ZalneZa.Common.Localization;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{    
    public class Reportings : DataCollectionBase<Reporting>
    {

        protected internal Reportings(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {
        }

        /// <summary>
        /// Returns null when there is no trash; loaded items are written back into TrashCan so
        /// later calls need no query.
        /// </summary>
        public Reportings RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();
            
            Reportings ac = new Reportings(null, true);
            ac.IsTrash = true;
            ac.Root(Root());
            ac.WhereClause = WhereClause;
            foreach (KeyValuePair<Guid, Reporting> pair in TrashCan)
            {
                if (pair.Value != null)
                {
                    ac.InnerDictionary.Add(pair.Value.Identification(), pair.Value);
                }
            }

            if (ac.Count == 0)
            {
                try
                {
                    ac.Refresh(true);
                    foreach (Reporting item in ac)
                    {
                        TrashCan[item.Identification()] = item;
                    }
                }
                catch (Exception ex)
                {
                    ApplicationContext.Log.Error(GetType(), ex, null);
                }
            }

            if (ac.Count == 0)
            {
                return null;
            }
            return ac;
        }

        /// <summary>
        /// Name lookup ignores case by comparing upper-cased strings, so "sales" finds "Sales".
        /// When nothing matches, it returns null, unless the root's IndexerThrowsException is set,
        /// in which case it throws.
        /// </summary>
        public Reporting this[string memberName]
        {
            get
            {
                CheckTimeStamp();

                OnAccess();

                Reporting retVal = Name(memberName);
                
                if (retVal == null && Root().IndexerThrowsException){
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
                }
                
                return retVal;
            }
        }

        /// <summary>
        /// Uses the same case-insensitive scan as the indexer but skips its timestamp check and
        /// OnAccess call.
        /// </summary>
        public bool ContainsName(string name)
        {
            return (Name(name) != null);
        }


        /// <summary>
        /// Linear scan that returns the first member whose non-null name matches; a null search
        /// name returns null without scanning.
        /// </summary>
        private Reporting Name(string membername)
        {
            if (membername == null)
                return null;
            foreach (Reporting item in this)
            {
                if (item != null)
                    if (((item.Name != null) && (item.Name.ToUpper().Equals(membername.ToUpper()))))
                        return item;
            }
            return null;
        }

        public override string ObjectType()
        {
            return "Reporting";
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

        /// <summary>
        /// Casts the parent to Project; a parent of another type throws on read.
        /// </summary>
        internal Project Parent
        {
            get
            {
                return (Project)ParentObject;
            }
        }

        /// <summary>
        /// The row's Type column is read as a GUID and passed to the factory together with the ID,
        /// so the row must carry both.
        /// </summary>
        protected internal override Reporting CreateMember(DataRow dr)
        {
            Guid ID = new Guid(dr[this.IdentificationColumn()].ToString());
            Reporting retVal = this.Root().Factory.CreateReporting(ID, new Guid(dr["Type"].ToString()), this, IsReadOnly);

            if ((retVal != null) && (!retVal.IsValid) && (!retVal.IsCheckedout))
            {
                retVal.Refresh(dr);
            }
            try
            {
                EObjectStatus status = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                retVal.InitStatus(status, false);
                retVal.PostInitialize();
            }
            catch (Exception)
            {
            }
            return retVal;
        }

        public Reporting Add(System.Guid idType)
        {
            return Add(Guid.NewGuid(), idType);
        }

        /// <summary>
        /// Sets the type and the owning project's ID on the new member before PostInitialize; a
        /// read-only collection throws instead of adding. The parent object must be present, since
        /// its ID is read.
        /// </summary>
        public Reporting Add(System.Guid id, System.Guid idType)
        {
            OnAccess();
            Reporting retVal = null;
            if (!IsReadOnly)
            {
                Reporting item = this.Root().Factory.CreateReporting(id, idType, this, IsReadOnly);
                if (item != null)
                {
                    item.InitStatus(EObjectStatus.Inserted, true);
        item.TypeID = idType;
                    item.IDProject = ParentObject.Identification();
                    item.PostInitialize();
                    AddMemberToCollection(item);
                    retVal = item;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(ObjectType());
            }
            return retVal;
        }
    }
}
