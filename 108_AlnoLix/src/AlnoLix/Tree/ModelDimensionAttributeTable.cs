/*
 * Stores one link between a model dimension and a model attribute table, together with an ordinal,
 * and maps it to and from a DataRow through the DataObjectBase hooks. RefreshMember reads the four
 * columns named in DataMembers into private fields, and UpdateMember writes them back by column
 * name. ModelDimension and ModelAttributeTable turn the stored Guids into objects, trying the
 * root's cache first and then loading a collection filtered by ID. Two child collections, steps
 * and member attribute values, are created the first time they are read. RefreshCollections,
 * FreeUnchangedLazyProperties and UpdateWithChildCollections act on a child collection only after
 * it has been created.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using ZalneZa.Common;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
    public class ModelDimensionAttributeTable : DataObjectBase
    {
        /// <summary>
        /// CLASSNAME and OBJECT_TYPE hold the same text here, and ObjectType() and ObjectName()
        /// return an equal literal, so changing one of these strings alone leaves them out of step.
        /// </summary>
        internal const String CLASSNAME = "ModelDimensionAttributeTable";
        internal const String OBJECT_TYPE = "ModelDimensionAttributeTable";

        /// <summary>
        /// IsSsoMember returns this constant, so the answer is fixed at compile time for every
        /// instance.
        /// </summary>
        internal const Boolean OBJECTGROUP_SSO = false; //NOSONAR: parameterized dynamic codegeneration

        /// <summary>
        /// These column names are shared by DataMembers, RefreshMember, UpdateMember and
        /// IdentificationColumn, so renaming one changes the column that all of them read and
        /// write.
        /// </summary>
        internal const String MEMBER_ID = "ID";
        internal const String MEMBER_IDMODELDIMENSION = "IDModelDimension";
        internal const String MEMBER_IDMODELATTRIBUTETABLE = "IDModelAttributeTable";
        internal const String MEMBER_ORDINAL = "Ordinal";

        /// <summary>
        /// Holds the ObjectId that Oid builds from m_ID; it stays null until Oid is read for the
        /// first time.
        /// </summary>
        private ObjectId _id;
        private Guid m_ID;
        private Guid m_IDModelDimension;
        private Guid m_IDModelAttributeTable;
        private Int32 m_Ordinal;
                /// <summary>
                /// Both child collections stay null until their getters create them, and each
                /// lifecycle override checks for null first, so a collection that was never read is
                /// never refreshed, unloaded or saved.
                /// </summary>
                private ModelDimensionAttributeTableSteps m_ModelDimensionAttributeTableSteps;
                private ModelMemberAttributeValues m_ModelMemberAttributeValues;
        
        /// <summary>
        /// The static Property_ accessors make the private column-name constants readable from
        /// outside the assembly; for example, Property_Ordinal yields "Ordinal".
        /// </summary>
        public static String Property_ID
        {
            get
            {
                return MEMBER_ID;
            }
        }

        public static String Property_IDModelDimension
        {
            get
            {
                return MEMBER_IDMODELDIMENSION;
            }
        }

        public static String Property_IDModelAttributeTable
        {
            get
            {
                return MEMBER_IDMODELATTRIBUTETABLE;
            }
        }

        public static String Property_Ordinal
        {
            get
            {
                return MEMBER_ORDINAL;
            }
        }

        /// <summary>
        /// Builds a new StringCollection on every call, so a caller can change the result without
        /// affecting later calls; the order is ID, dimension ID, attribute table ID, Ordinal.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            StringCollection result = new StringCollection();

            result.Add(MEMBER_ID);
            result.Add(MEMBER_IDMODELDIMENSION);
            result.Add(MEMBER_IDMODELATTRIBUTETABLE);
            result.Add(MEMBER_ORDINAL);
            return result;

        }

        protected internal ModelDimensionAttributeTable(DataCollectionBase<ModelDimensionAttributeTable> Parent, Boolean ReadOnly) : base(Parent, ReadOnly)
        {
        }

        /// <summary>
        /// Returns the unique ID of the object.
        /// </summary>
        /// <returns>the unique ID of the object</returns>
        public override Guid Identification() 
        {
            return m_ID;
        }

        /// <summary>
        /// Sets the unique ID of the object.
        /// </summary>
        internal override void Identification(Guid ID)
        {
            m_ID = ID;
        }

        /// <summary>
        /// Names the key column, which is the same column that RefreshMember reads into m_ID.
        /// </summary>
        internal override String IdentificationColumn()
        {
           return MEMBER_ID;
        }

        internal override Boolean IsSsoMember()
        {
           return OBJECTGROUP_SSO;
        }

        internal override Boolean MultipleParentType()
        {
           return true;
        }

        /// <summary>
        /// Returns the property name used as object name.
        /// </summary>
        public override String IdentificationName()
        {
            // No property acts as a display name here, and MakeNameUnique also returns false, so
            // the name is never checked or adjusted.
            return "";
        }

        /// <summary>
        /// Object type of the class as used in data objects and collections.
        /// </summary>       
        public override String ObjectType()
        {
            return "ModelDimensionAttributeTable";
        }

        /// <summary>
        /// Object type of the class as used in data objects and collections.
        /// </summary>       
        public static String ObjectName()
        {
            return "ModelDimensionAttributeTable";
        }

        /// <summary>
        /// An object with an empty ID has no rows to reload, so the method returns early; otherwise
        /// it forces a refresh only of child collections that already exist, and collections not
        /// yet created are loaded fresh when first read.
        /// </summary>
        protected override void RefreshCollections()
        {
            if (ID == Guid.Empty) 
            {
                return; 
            }
            if (m_ModelDimensionAttributeTableSteps != null) 
            {
                m_ModelDimensionAttributeTableSteps.ForceRefresh();
            }
            if (m_ModelMemberAttributeValues != null) 
            {
                m_ModelMemberAttributeValues.ForceRefresh();
            }
        }

        protected override Boolean MakeNameUnique()
        {
            return false;
        }

        /// <summary>
        /// Resets the link fields and drops both child collection references, so the next getter
        /// call rebuilds them; m_ID and the cached _id are left as they are.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();

            m_IDModelDimension = System.Guid.Empty;
            m_IDModelAttributeTable = System.Guid.Empty;
            m_Ordinal = 0;
            m_ModelDimensionAttributeTableSteps = null;
            m_ModelMemberAttributeValues = null;
        }

        internal override Boolean SupportLazyLoading()
        {
            return false;
        }

        /// <summary>
        /// Every column is read unconditionally; Convert.ToInt32 throws InvalidCastException if
        /// Ordinal holds DBNull, so that column must always carry a value.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDModelDimension = DWConvertion.ToGuid(dr[MEMBER_IDMODELDIMENSION].ToString());
            m_IDModelAttributeTable = DWConvertion.ToGuid(dr[MEMBER_IDMODELATTRIBUTETABLE].ToString());
            m_Ordinal = Convert.ToInt32(dr[MEMBER_ORDINAL]);
        }

        /// <summary>
        /// Each value is placed at the index of its named column in dt; if dt lacks one of these
        /// columns, IndexOf returns -1 and the array assignment throws IndexOutOfRangeException.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDMODELDIMENSION)] = m_IDModelDimension;
            arr[dt.Columns.IndexOf(MEMBER_IDMODELATTRIBUTETABLE)] = m_IDModelAttributeTable;
            arr[dt.Columns.IndexOf(MEMBER_ORDINAL)] = m_Ordinal;
        }

        protected override void UpdateMemberFinished()
        {
        }

        protected override void LoadLazy(DataRow dr, Boolean refresh) 
        {
            Boolean dummy = IsValid; 
        } 

        /// <summary>
        /// Does nothing when recursive is false; otherwise it passes true down, so each existing
        /// child collection also unloads recursively.
        /// </summary>
        protected override void FreeUnchangedLazyProperties(Boolean recursive)
        {
            if (recursive)
            {
                if (m_ModelDimensionAttributeTableSteps != null) 
                {
                    m_ModelDimensionAttributeTableSteps.UnloadLazyProperties(true);
                }
                if (m_ModelMemberAttributeValues != null) 
                {
                    m_ModelMemberAttributeValues.UnloadLazyProperties(true);
                }
            }
        }

        /// <summary>
        /// An invalid object returns true without saving anything. A valid one first saves itself,
        /// but only if it is checked out or new, and then its children, stopping at the first
        /// false. For example, an unchanged loaded object skips Update but, when recursive is true,
        /// still saves both child collections.
        /// </summary>
        internal override Boolean UpdateWithChildCollections(Boolean recursive, Boolean throwException)
        {

            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (! Update(throwException)) 
                    { 
                        return false; 
                    }
                }
                // Member attribute values are saved before steps; if they fail, the steps are not
                // attempted.
                if (recursive && m_ModelMemberAttributeValues != null && ! m_ModelMemberAttributeValues.UpdateChilds(recursive, throwException))
                {
                    return false;
                }
                if (recursive && m_ModelDimensionAttributeTableSteps != null && ! m_ModelDimensionAttributeTableSteps.UpdateChilds(recursive, throwException))
                {
                    return false;
                }
            }
            return true; 
        }

        public Guid ID             
        {            
            get             
            {             
                return m_ID;
            }
        }

        /// <summary>
        /// Built once from m_ID on the first read and then reused; a later call to
        /// Identification(Guid) does not rebuild it.
        /// </summary>
        public ObjectId Oid
        {
            get
            {
                if (_id == null)
                {
                    _id = new ObjectId(m_ID);
                }
                return _id;
            }
        }

        /// <summary>
        /// Asks the factory for a new histories collection on every read; the result is not cached
        /// in a field.
        /// </summary>
        public ModelDimensionAttributeTableHistories History
        {
            get
            {
                ModelDimensionAttributeTableHistories histories = Root().Factory.CreateModelDimensionAttributeTableHistories(Root(), this);
                return histories; 
            }
        }

        /// <summary>
        /// The internal setter writes the field directly, with no CanChange check and no
        /// SetChanged, so the object is not marked changed.
        /// </summary>
        public Guid ModelDimensionID
        {
            get
            {
                return m_IDModelDimension;
            }
            internal set
            { 
                m_IDModelDimension = value; 
            }
        }

        /// <summary>
        /// An object is returned from the root cache only if it has the expected type; any other
        /// entry, or a cache miss, falls through to a database load, and an empty Guid throws
        /// EmptyMemberPropertyException.
        /// </summary>
        public ModelDimension ModelDimension
        {
            get
            {
                if (m_IDModelDimension != Guid.Empty)
                {
                    ITreeBase tmp = Root().Cache.GetObject(m_IDModelDimension);
                    if (tmp is ModelDimension)
                    {
                        return (ModelDimension)tmp; 
                    }

                    ModelDimensions objs = Root().Factory.CreateModelDimensions(null, IsReadOnly);
                    // The filter uses the upper-case string form of the Guid, so a stored ID of
                    // a1b2… becomes ID='A1B2…'; the loaded collection is then indexed by the Guid
                    // itself.
                    objs.Init(WC_PREFIX + "ID='" + m_IDModelDimension.ToString().ToUpper() + "'");
                    return objs[m_IDModelDimension];
                }
                throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ModelDimension");
            }
            set
            {
                // When the root allows it, OnAccess runs first so that the member's stored state
                // is loaded before the new value replaces it.
                if ( Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                // If CanChange returns false, the setter ends without any change and without
                // throwing.
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (Root() == value.Root())
                        {
                            m_IDModelDimension = value.Identification(); 
                        }
                        else
                        {
                            // Links across different roots are rejected, and the exception reports
                            // the CosID of both roots; SetChanged is reached only when a same-root
                            // value has been stored.
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        throw new DWCoreEmptyArgumentException("ModelDimension");
                    }
                    SetChanged(); 
                }
            }
        }

        public Guid ModelAttributeTableID
        {
            get
            {
                return m_IDModelAttributeTable;
            }
            internal set
            { 
                m_IDModelAttributeTable = value; 
            }
        }

        public ModelAttributeTable ModelAttributeTable
        {
            get
            {
                if (m_IDModelAttributeTable != Guid.Empty)
                {
                    ITreeBase tmp = Root().Cache.GetObject(m_IDModelAttributeTable);
                    if (tmp is ModelAttributeTable)
                    {
                        return (ModelAttributeTable)tmp; 
                    }

                    ModelAttributeTables objs = Root().Factory.CreateModelAttributeTables(null, IsReadOnly);
                    objs.Init(WC_PREFIX + "ID='" + m_IDModelAttributeTable.ToString().ToUpper() + "'");
                    return objs[m_IDModelAttributeTable];
                }
                throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ModelAttributeTable");
            }
            set
            {
                if ( Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (Root() == value.Root())
                        {
                            m_IDModelAttributeTable = value.Identification(); 
                        }
                        else
                        {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        throw new DWCoreEmptyArgumentException("ModelAttributeTable");
                    }
                    SetChanged(); 
                }
            }
        }

        /// <summary>
        /// The getter calls OnAccess before returning the field, while the setter calls it only
        /// when AllowSetterToRefreshMember is set.
        /// </summary>
        public Int32 Ordinal
        {
            get
            {
                OnAccess();
                return m_Ordinal;
            }
            set
            {
                if ( Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    m_Ordinal = value; 
                    SetChanged(); 
                }
            }
        }

        /// <summary>
        /// Returns null while the object's ID is empty; otherwise it creates the collection once,
        /// and later reads return the same instance until Clear drops it.
        /// </summary>
        public ModelDimensionAttributeTableSteps ModelDimensionAttributeTableSteps
        {
            get
            {
                if (m_ModelDimensionAttributeTableSteps == null && Identification() != Guid.Empty)
                {
                    m_ModelDimensionAttributeTableSteps = Root().Factory.CreateModelDimensionAttributeTableSteps(this, IsReadOnly);
                    // Filters on the IDModelDimensionAttributTable column, spelled as it is here,
                    // using the upper-case ID; the second Init argument is false for a new object.
                    m_ModelDimensionAttributeTableSteps.Init(WC_PREFIX + "IDModelDimensionAttributTable='" + Identification().ToString().ToUpper() + "'", !IsNew);
                }
                return m_ModelDimensionAttributeTableSteps;
            }
        }

        /// <summary>
        /// Built in the same way as the steps collection, with the same column filter, so both
        /// children select by this object's ID.
        /// </summary>
        public ModelMemberAttributeValues ModelMemberAttributeValues
        {
            get
            {
                if (m_ModelMemberAttributeValues == null && Identification() != Guid.Empty)
                {
                    m_ModelMemberAttributeValues = Root().Factory.CreateModelMemberAttributeValues(this, IsReadOnly);
                    m_ModelMemberAttributeValues.Init(WC_PREFIX + "IDModelDimensionAttributTable='" + Identification().ToString().ToUpper() + "'", !IsNew);
                }
                return m_ModelMemberAttributeValues;
            }
        }
    }
}
