using System;
using System.Collections.Generic;
using System.Data;
using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Metadata;
using AlnoLix.ServerAPI.MetaObject;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Represents a collection of <see cref="ReportingScriptEvent"/> objects. A ReportingScriptEvents object is associated with a parent object
    /// implementing the IDataObject interface. ReportingScriptEvents carry details about <see cref="ReportingScriptEvent"/> objects
    /// in the model which are children of the parent object.
    /// </summary>
    public class ReportingScriptEvents: DataCollectionBase<ReportingScriptEvent>
    {
        #region Constructor
        
        /// <summary>
        /// Creates a new ReportingScriptEvents instance.
        /// </summary>
        #if (CORESERVER || BUILDSERVER || DDLCONNECTION)
        public
        #else
        protected internal
        #endif
 ReportingScriptEvents(DataObjectBase Parent, bool ReadOnly): base(Parent, ReadOnly) {
        }
        #endregion

        #region RummageTrashcan
        /// <summary>
        /// If the executed query resulted in a member count of zero (this can both be due to no members existing
        /// in the collection OR not existing any such members within the currently selected time scope), the
        /// RummageTrashcan method is invoked. Trashcan functionality seeks to locate objects selected by a
        /// particular collection of the persistence framework. If any objects are found, a shadow collection
        /// is created implementing similar functionality as the parent object. This operation should only called
        /// when member count is zero.
        /// </summary>
        public ReportingScriptEvents RummageTrashcan()
        {
            #if !REPORTING
            CheckTimeStamp();
            #endif
            OnAccess();
            ReportingScriptEvents col = new ReportingScriptEvents(null, true);
            col.IsTrash = true;
            col.Root(this.Root());
            col.WhereClause = this.WhereClause;
            foreach (KeyValuePair<Guid, ReportingScriptEvent> member in this.TrashCan)
                if (member.Value != null)
                    col.InnerDictionary.Add(member.Value.Identification(), member.Value);

            if (col.Count == 0)
            {
                try
                {
                    col.Refresh(true);
                    foreach (ReportingScriptEvent member in col)
                        this.TrashCan[member.Identification()] = member;
                }
                catch (Exception ex)
                {
                    ApplicationContext.Log.Error(this.GetType(), ex);
                }
            }
            if (col.Count == 0)
                return null;
            return col;
        }
        #endregion

        #region Indexer
        /// <summary>
        /// Returns a <see cref="ReportingScriptEvent"/> properly casted to the ReportingScriptEvent interface.  If the
        /// member is not found, null is returned. 
        /// </summary>
        /// <param name="memberName">
        /// Name of the ReportingScriptEvent.
        /// </param>
        public ReportingScriptEvent this[string memberName]
        {
            get
            {
                #if !REPORTING
                CheckTimeStamp();
                #endif
                OnAccess();
                ReportingScriptEvent m = Name(memberName);
                if (m == null && this.Root().IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
                }
                return m;
            }
        }

        /// <summary>
        /// Returns whether a <see cref="ReportingScriptEvent"/> by the passed name is present in the collection.
        /// </summary>
        /// <param name="name">
        /// Name of the ReportingScriptEvent.
        /// </param>
        public bool ContainsName(string name)
        {
            return this.Name(name) != null;
        }

        ReportingScriptEvent Name(string membername)
        {
            if (membername == null)
                return null;
            foreach (ReportingScriptEvent m in this)
                if (m != null)
                    if (m.Name != null)
                        if (m.Name.ToUpper().Equals(membername.ToUpper()))
                            return m;
            return null;
        }

        /// <summary>
        /// Returns a <see cref="ReportingScriptEvent"/> properly casted to the
        /// ReportingScriptEvent interface.  If the member is not found, null is returned.
        /// </summary>
        /// <param name="enumKey">
        /// An enum value identifying the ReportingScriptEvent.
        /// </param>
        public ReportingScriptEvent this[EReportingScriptEvent enumKey]
        {
            get
            {
                Guid id = ReportingScriptEvent.GetEnumID(enumKey);
                return base[id];
            }
        }
        #endregion

        #region Metadata Methods

        /// <summary>
        /// Overridden. See <see cref="DataCollectionBase{T}.ObjectType()"/>.
        /// </summary>
        public override string ObjectType() { return "ReportingScriptEvent"; }

        /// <summary>
        /// Overridden. See <see cref="DataCollectionBase{T}.IdentificationColumn()"/>.
        /// </summary>
        #if OBFUSCATE_PRIVATE_MEMBERS
        public
        #endif
        internal override string IdentificationColumn() { return "ID"; }

        /// <summary>
        /// Overridden. See <see cref="DataCollectionBase{T}.IsSsoMember()"/>.
        /// </summary>
        #if OBFUSCATE_PRIVATE_MEMBERS
        public
        #endif
        internal override bool IsSsoMember() { return false; }

        /// <summary>
        /// Overridden. See <see cref="DataCollectionBase{T}.MultipleParentType()"/>.
        /// </summary>
        #if OBFUSCATE_PRIVATE_MEMBERS
        public
        #endif
        internal override bool MultipleParentType() { return true; }

        /// <summary>
        /// Overridden. See <see cref="DataCollectionBase{T}.CheckoutEnabled()"/>.
        /// </summary>
        #if OBFUSCATE_PRIVATE_MEMBERS
        public
        #endif
        internal override bool CheckoutEnabled() { return false; }

        #endregion

        #region CreateMember
        /// <summary>
        /// Creates a new <see cref="ReportingScriptEvent"/> member from the given DataTable row parameter.
        /// </summary>
        /// <param name="dr">
        /// A row of data from the DataTable equivalent of this collection.
        /// </param>
        #if (OBFUSCATE_PROTECTED_MEMBERS && (CORESERVER || BUILDSERVER || DDLCONNECTION))
        public
        #else
        protected internal
        #endif
 override ReportingScriptEvent CreateMember(DataRow dr)
        {
            Guid memberKey = new Guid(dr[IdentificationColumn()].ToString());
            ReportingScriptEvent member = this.Root().Factory.CreateReportingScriptEvent(memberKey, this, this.IsReadOnly);
            if (member != null)
                if (!member.IsValid && !member.IsCheckedout)
                    member.Refresh(dr);
            try
            {
                EObjectStatus status = EObjectStatus.Normal;
                member.InitStatus(status, false);
                member.PostInitialize();
            }
            catch (Exception)
            {
            }
            return member;
        }
        #endregion

        #region Add
        /// <summary>
        /// Creates a new <see cref="ReportingScriptEvent"/> instance with a newly generated ID.
        /// </summary>
        public ReportingScriptEvent Add()
        {
            return this.Add(Guid.NewGuid());
        }

        /// <summary>
        /// Creates a new <see cref="ReportingScriptEvent"/> instance and populates it
        /// given the <paramref name="id"/>.
        /// </summary>
        /// <param name="id">
        /// The ID column's value for the new ReportingScriptEvent.
        /// </param>
        public ReportingScriptEvent Add(Guid id)
        {
            OnAccess();
            ReportingScriptEvent addedReportingScriptEvent = null;
            if(!this.IsReadOnly)
            {
                ReportingScriptEvent m = this.Root().Factory.CreateReportingScriptEvent(id, this, this.IsReadOnly);
                if (m != null)
                {
                    m.InitStatus(EObjectStatus.Inserted, true);
                    m.PostInitialize();
                    AddMemberToCollection(m);
                    addedReportingScriptEvent = m;
                }
            }
            else
                throw new CollectionIsReadOnlyException(ObjectType());
            return addedReportingScriptEvent;
        }
        #endregion
    }
}
