/*
 * Collection of VisualFrameworkMenuAction objects built on DataCollectionBase. CreateMember turns
 * a data row into a member through the root's factory and then applies the row's stamp status. Add
 * makes a new member marked Inserted, links it to the parent menu when there is one, and adds it
 * to the collection. RummageTrashcan builds a separate read-only trash view, taken first from the
 * TrashCan dictionary and otherwise from a refresh.
 */
namespace AlnoLix.Tree
{
    public class VisualFrameworkMenuActions : DataCollectionBase<VisualFrameworkMenuAction>
    {

        protected internal VisualFrameworkMenuActions(DataObjectBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }

        /// <summary>
        /// Builds a new read-only collection flagged IsTrash that shares this collection's root and
        /// where clause. It is filled from TrashCan, keyed by each object's Identification. Only
        /// when that copy ends up empty does it query through Refresh(true) and write each loaded
        /// object back into TrashCan. For example, a TrashCan holding only null values gives an
        /// empty copy, which triggers the refresh path.
        /// </summary>
        public VisualFrameworkMenuActions RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();
            VisualFrameworkMenuActions myCollection = new VisualFrameworkMenuActions(null, true);
            myCollection.IsTrash = true;
            myCollection.Root(Root());
            myCollection.WhereClause = WhereClause;
            foreach (System.Collections.Generic.KeyValuePair<System.Guid, VisualFrameworkMenuAction> pair in TrashCan)
            {
                if (pair.Value != null)
                {
                    // Null entries in TrashCan are skipped, so only live objects reach the copy.
                    myCollection.InnerDictionary.Add(pair.Value.Identification(), pair.Value);
                }
            }
            if (myCollection.Count == 0)
                try
                {
                    // A failing refresh is logged and not rethrown; the empty copy then makes the
                    // method return null.
                    myCollection.Refresh(true);
                    foreach (VisualFrameworkMenuAction obj in myCollection)
                    {
                        TrashCan[obj.Identification()] = obj;
                    }
                }
                catch (System.Exception e) { ZalneZa.Common.Application.ApplicationContext.Log.Error(GetType(), e); }
            // Callers get null rather than an empty collection and must test for it.
            if (myCollection.Count == 0) return null;
            else return myCollection;
        }

        public override string ObjectType()
        {
            return VisualFrameworkMenuAction.OBJECT_TYPE;
        }

        internal override string IdentificationColumn()
        {
            return VisualFrameworkMenuAction.MEMBER_ID;
        }

        internal override bool IsSsoMember()
        {
            return VisualFrameworkMenuAction.OBJECTGROUP_SSO;
        }

        /// <summary>
        /// Reports that members can have parents of more than one type; Add therefore checks the
        /// parent's type before setting the menu link.
        /// </summary>
        internal override bool MultipleParentType()
        {
            return true;
        }

        internal override bool CheckoutEnabled()
        {
            return true;
        }

        /// <summary>
        /// The identification column must hold GUID text, because the Guid string constructor
        /// throws FormatException otherwise. The factory result is refreshed from the row only when
        /// it is not valid and not checked out, so a checked-out object keeps its in-memory values.
        /// </summary>
        protected internal override VisualFrameworkMenuAction CreateMember(System.Data.DataRow dr)
        {
            System.Guid ID = new global::System.Guid(dr[IdentificationColumn()].ToString());
            VisualFrameworkMenuAction myVisualFrameworkMenuAction = Root().Factory.CreateVisualFrameworkMenuAction(ID, this, IsReadOnly);
            if (myVisualFrameworkMenuAction != null && (!myVisualFrameworkMenuAction.IsValid) && (!myVisualFrameworkMenuAction.IsCheckedout))
            {
                myVisualFrameworkMenuAction.Refresh(dr);
            }
            // Reads StampStatus as an integer EObjectStatus. Any exception here is ignored, such
            // as a missing column, a non-numeric value or a null member. In that case the member
            // is returned without InitStatus and PostInitialize.
            try
            {
                AlnoLix.ServerAPI.Database.EObjectStatus stampStatus = (AlnoLix.ServerAPI.Database.EObjectStatus)System.Convert.ToInt32(dr["StampStatus"]);
                myVisualFrameworkMenuAction.InitStatus(stampStatus, false);
                myVisualFrameworkMenuAction.PostInitialize();
            }
            catch (System.Exception) { }
            return myVisualFrameworkMenuAction;
        }

        /// <summary>
        /// Uses a fresh random Guid as the new member's identification.
        /// </summary>
        public VisualFrameworkMenuAction Add()
        {
            return Add(System.Guid.NewGuid());
        }

        /// <summary>
        /// Sets Inserted status before linking the menu and calling PostInitialize, and only then
        /// adds the member. A null factory result returns null and adds nothing; a read-only
        /// collection throws CollectionIsReadOnlyException with the object type.
        /// </summary>
        public VisualFrameworkMenuAction Add(System.Guid id)
        {
            OnAccess();
            VisualFrameworkMenuAction Child = null;
            if (!IsReadOnly)
            {
                VisualFrameworkMenuAction myVisualFrameworkMenuAction = Root().Factory.CreateVisualFrameworkMenuAction(id, this, IsReadOnly);
                if (myVisualFrameworkMenuAction != null)
                {
                    myVisualFrameworkMenuAction.InitStatus(AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, true);
                    if (ParentObject is AlnoLix.Tree.VisualFrameworkMenu)
                        myVisualFrameworkMenuAction.VisualFrameworkMenu = (AlnoLix.Tree.VisualFrameworkMenu)ParentObject;
                    myVisualFrameworkMenuAction.PostInitialize();
                    AddMemberToCollection(myVisualFrameworkMenuAction);
                    Child = myVisualFrameworkMenuAction;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(ObjectType());
            }
            return Child;
        }

    }
}
