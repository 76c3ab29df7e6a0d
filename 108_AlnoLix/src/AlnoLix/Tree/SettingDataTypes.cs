using System;
using System.Collections.Generic;
using System.ServiceModel;
using ZalneZa.Common;
using ZalneZa.Common.Exceptions;
using ZalneZa.Common.Application;
using ZalneZa.Common.Application.Runtime;
using ZalneZa.Common.Application.Settings;
using ZalneZa.Common.Data;
using ZalneZa.Common.Data.Interfaces;
using AlnoLix.ServerAPI;
using AlnoLix.AcCo;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.Database.Query;
using AlnoLix.ServerAPI.Database.Entities;
using AlnoLix.Tools;
using AlnoLix.Security;
using System.Drawing.Imaging;

using AlnoLix.Tree;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Collection of SettingDataType. You can use this class to find and return collection of SettingDataType.
    /// </summary>

    public class SettingDataTypes : DataCollectionBase<SettingDataType>
    {

        #region ctor

        /// <summary>
        /// Constructor
        /// <param name="Parent">The parent data object of this collection (otherwise null)</param>
        /// <param name="ReadOnly">True: only give readonly access</param>
        /// </summary>
        protected internal SettingDataTypes(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {
        }

        #endregion

        #region Trashcan

        /// <summary>
        /// Returns all SettingDataTypes with IsTrash = true, taken from the trashcan or otherwise selected from the server (null if there are none).
        /// Example:
        /// SettingDataTypes tos = theTreeObjects.RummageTrashcan()
        /// </summary>
        public SettingDataTypes RummageTrashcan()
        {
            this.CheckTimeStamp();
            this.OnAccess();

            SettingDataTypes collNew = new SettingDataTypes(null, true);
            collNew.IsTrash = true;
            collNew.Root(this.Root());

            collNew.WhereClause = WhereClause;

            foreach (KeyValuePair<Guid, SettingDataType> kv in TrashCan)
            {
                if (kv.Value != null)
                {
                    collNew.InnerDictionary.Add(kv.Value.Identification(), kv.Value);
                }
            }

            if (collNew.Count == 0)
            {
                // no trash objects selected yet
                try
                {
                    // Refresh uses the copied where clause and the trash flag, and what it finds
                    // is cached in TrashCan.
                    collNew.Refresh(true);
                    foreach (SettingDataType to in collNew)
                    {
                        TrashCan[to.Identification()] = to;
                    }
                }
                catch (Exception e)
                {
                    // Errors are logged only; the method then returns null.
                    ApplicationContext.Log.Error(this.GetType(), e);
                }
            }
            if (collNew.Count == 0) return null;
            return collNew;
        }

        #endregion

        #region Indexer

        /// <summary>
        /// Returns the SettingDataType that is stored in this collection with the specified name.
        /// If IndexerThrowsException of the root is false no exception will be thrown. If it is true an exception will be thrown when nothing was found
        /// </summary>
        public SettingDataType this[string memberName]
        {
            get
            {
                this.CheckTimeStamp();
                this.OnAccess();
                SettingDataType theObject = this.Name(memberName);
                // A missing name returns null unless the root is set to throw.
                if (theObject == null && this.Root().IndexerThrowsException) throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), memberName);
                return theObject;
            }
        }

        /// <summary>
        /// Return true if an object with this name exists in the collection
        /// </summary>
        public bool ContainsName(string name)
        {
            return (Name(name) != null);
        }

        /// <summary>
        /// Finds the SettingDataType with specified name in the collection otherwise returns null.
        /// </summary>
        private SettingDataType Name(string membername)
        {
            // A null name never matches, even an element whose Name is null.
            if (membername == null) return null;
            foreach (SettingDataType element in this)
            {
                if (element != null)
                {
                    // The comparison ignores case through ToUpper under the current culture; the
                    // first match in enumeration order wins when names differ only in case.
                    if (element.Name != null && element.Name.ToUpper().Equals(membername.ToUpper())) return element;
                }
            }
            return null;
        }

        /// <summary>
        /// Indexer method
        /// </summary>
        public SettingDataType this[ESettingDataType enumKey]
        {
            get
            {
                // The enum value is mapped to its GUID through its attribute; a value without the
                // attribute yields Guid.Empty for the lookup.
                Guid id = SettingDataType.GetEnumID(enumKey);
                return base[id];
            }
        }

        #endregion

        #region Working with collections

        #region Abstract implementations

        public override string ObjectType()
        {
            return "SettingDataType";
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
            return false;
        }

        /// <summary>
        /// Is called by refresh to create and refresh the objects in collection
        /// </summary>
        protected internal override SettingDataType CreateMember(System.Data.DataRow dr)
        {
            System.Guid id = new System.Guid(dr[this.IdentificationColumn()].ToString());
            SettingDataType objNew =
                this.Root().Factory.CreateSettingDataType(id, this, IsReadOnly);
            if (objNew != null && !objNew.IsValid && !objNew.IsCheckedout)
                objNew.Refresh(dr);
            try
            {
                // Setting data types have no StampStatus column, so every loaded member starts as
                // Normal.
                EObjectStatus status = EObjectStatus.Normal;
                objNew.InitStatus(status, false);
                objNew.PostInitialize();
            }
            catch (Exception e)
            {
                // no status here (ok). eg for asynchronous calls
            }
            return objNew;
        }


        /// <summary>
        /// Add a new SettingDataType to the collection.
        /// </summary>
        public SettingDataType Add()
        {
            return this.Add(Guid.NewGuid());
        }


        /// <summary>
        /// Add a new SettingDataType to the collection.
        /// </summary>
        public SettingDataType Add(System.Guid id)
        {
            this.OnAccess();
            SettingDataType newMember = null;
            if (!this.IsReadOnly)
            {
                // A read-only collection throws instead of adding.
                SettingDataType obj = this.Root().Factory.CreateSettingDataType(id, this, IsReadOnly);
                if (obj != null)
                {
                    obj.InitStatus(EObjectStatus.Inserted, true);
                    obj.PostInitialize();
                    this.AddMemberToCollection(obj);
                    newMember = obj;
                }
            }
            else
                throw new CollectionIsReadOnlyException(this.ObjectType());
            return newMember;
        }

        #endregion

        #endregion

    }

}
