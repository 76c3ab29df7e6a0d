using System;
using System.Collections.Generic;
using System.Data;

using ZalneZa.Common.Application;

using AlnoLix.ServerAPI.Xml;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.Caching;
using AlnoLix.ServerAPI.Content;
using AlnoLix.Interface;
using AlnoLix.ServerAPI.ObjTypes;
using AlnoLix.Tools;
namespace AlnoLix.Tree
{
    #region Collection VisualFrameworkTreeNodeAction

    /// <summary>
    /// Typed collection of tree-node actions, whose parent may be a VisualFrameworkTreeNode.
    /// </summary>
    public class VisualFrameworkTreeNodeActions : AlnoLix.Tools.DataCollectionBase<VisualFrameworkTreeNodeAction>
    {
        #region Constructors

        protected internal VisualFrameworkTreeNodeActions(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {}

        #endregion Constructors

        #region public

        #region RummageTrashcan
        /// <summary>
        /// Returns trashed and checked-out actions as a read-only collection, or null when none
        /// exist or loading fails.
        /// </summary>
        public VisualFrameworkTreeNodeActions RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();

            // The trash collection has no parent and rejects Add.
            VisualFrameworkTreeNodeActions visualframeworktreenodeactions = new VisualFrameworkTreeNodeActions(null, true);  // mark as trash'n'readonly
            visualframeworktreenodeactions.IsTrash = true;
            visualframeworktreenodeactions.Root(this.Root());
            visualframeworktreenodeactions.WhereClause = WhereClause;

            // retrieve all trashed and checked out objects from internal inner dictionary (not from database)
            foreach (KeyValuePair<Guid, VisualFrameworkTreeNodeAction> kvP in TrashCan)
            {                
                if (kvP.Value != null) 
                {
                    // Cached TrashCan entries are used before any database read.
                    visualframeworktreenodeactions.InnerDictionary.Add(kvP.Value.Identification(), kvP.Value);
                }
            }


            // no trashed and checked out objects in inner dictionary, so try to get them from database
            if (visualframeworktreenodeactions.Count == 0)
            {
                try
                {
                    // Loaded actions are cached into TrashCan.
                    visualframeworktreenodeactions.Refresh(true);

                    foreach (VisualFrameworkTreeNodeAction obj in visualframeworktreenodeactions)
                    {
                        TrashCan[obj.Identification()] = obj; 
                    }
                }
                catch (Exception internalException)
                {
                    // A failing read is logged and swallowed, so null is returned.
                    ApplicationContext.Log.Error(this.GetType(), internalException, (string)null);
                }
            }

            return ((visualframeworktreenodeactions.Count == 0) ? null : visualframeworktreenodeactions);
        }
        #endregion RummageTrashcan
        #endregion public

        #region private

        #region Abstract Members
        
        /// <summary>
        /// Returns the type of item this collection contains
        /// </summary>
        /// <returns></returns>
        public override string ObjectType()
        {
            return "VisualFrameworkTreeNodeAction";
        }

        /// <summary>
        /// Returns the name of the table column containing the identification of the item.
        /// </summary>
        /// <returns></returns>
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

		/// <summary>
		/// Collection member can be checked out?
		/// </summary>
		internal override bool CheckoutEnabled()
		{
			return true;
		}

        #endregion Abstract Members


        protected internal override VisualFrameworkTreeNodeAction CreateMember(DataRow dr)
        {
            // An ID value that is not a Guid throws FormatException.
            System.Guid id = new System.Guid(dr[this.IdentificationColumn()].ToString());
            VisualFrameworkTreeNodeAction obj = Root().Factory.CreateVisualFrameworkTreeNodeAction(id, this, IsReadOnly);


            // In-memory state of loaded or checked-out members is kept.
            if (obj != null && !obj.IsValid && !obj.IsCheckedout)
            {
                obj.Refresh(dr);
            }

            // A bad StampStatus is swallowed and PostInitialize is skipped.
            try
            {
                EObjectStatus objStatus = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                obj.InitStatus(objStatus, false);
                obj.PostInitialize(); // Note: Intentionally after 'InitState()'!
            }
            catch
            {}

            return obj;
        }

        public VisualFrameworkTreeNodeAction Add()
        {
            Guid id = Guid.NewGuid();  // Add a new guid to the collection
            return this.Add(id);
        }

        /// <summary>
        /// New actions are marked Inserted and linked to the tree node only when the parent is one;
        /// a read-only collection throws.
        /// </summary>
        public VisualFrameworkTreeNodeAction Add(Guid id)
        {
            OnAccess();

            VisualFrameworkTreeNodeAction resultObj = null;
            if (!IsReadOnly)
            {
               	VisualFrameworkTreeNodeAction obj = Root().Factory.CreateVisualFrameworkTreeNodeAction(id, this, this.IsReadOnly);
				
                if (obj != null)
                {
                    // Initialize the status of the collection member as NEW
                    // (This means the collection member does not exists in the database.
                    //  Not identical with isNew()!)
                    obj.InitStatus(EObjectStatus.Inserted, true);
                    // With any other parent type, the new action is left without a tree node link.
                    if (ParentObject is VisualFrameworkTreeNode)
                    {
                        obj.VisualFrameworkTreeNode = (VisualFrameworkTreeNode)ParentObject;
                    }
                    obj.PostInitialize(); // Note: Intentionally after 'InitState()'!

                    AddMemberToCollection(obj);  // Add the collection member to the collection
                    resultObj = obj;  // Set the return value to the new collection member
                }

            }
            else
            {
                throw new CollectionIsReadOnlyException(this.ObjectType());
            }
            return resultObj;
        }
        #endregion private

    }

    #endregion Collection VisualFrameworkTreeNodeAction
}
