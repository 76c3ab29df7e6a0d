using System;
using System.Collections.Generic;
using System.Data;
using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Represents a collection of <see cref="ReportingReportType"/> objects. A ReportingReportTypes object is associated with a parent object
    /// implementing the IDataObject interface. ReportingReportTypes carry details about <see cref="ReportingReportType"/> objects
    /// in the model which are children of the parent object.
    /// </summary>
    public class ReportingReportTypes: DataCollectionBase<ReportingReportType>
    {
        #region Constructor
        
        /// <summary>
        /// Creates a new ReportingReportTypes instance.
        /// </summary>
        #if (CORESERVER || BUILDSERVER || DDLCONNECTION)
        public
        #else
        protected internal
        #endif
 ReportingReportTypes(DataObjectBase Parent, bool ReadOnly): base(Parent, ReadOnly) {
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
        public ReportingReportTypes RummageTrashcan()
        {
            #if !REPORTING
            CheckTimeStamp();
            #endif
            OnAccess();
            ReportingReportTypes col = new ReportingReportTypes(null, true);
            col.IsTrash = true;
            col.Root(this.Root());
            col.WhereClause = this.WhereClause;
            foreach (KeyValuePair<Guid, ReportingReportType> member in this.TrashCan)
                if (member.Value != null)
                    col.InnerDictionary.Add(member.Value.Identification(), member.Value);

            if (col.Count == 0)
            {
                try
                {
                    col.Refresh(true);
                    foreach (ReportingReportType member in col)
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
        /// Returns a <see cref="ReportingReportType"/> properly casted to the ReportingReportType interface.  If the
        /// member is not found, null is returned. 
        /// </summary>
        /// <param name="memberName">
        /// Name of the ReportingReportType.
        /// </param>
        public ReportingReportType this[string memberName]
        {
            get
            {
                #if !REPORTING
                CheckTimeStamp();
                #endif
                OnAccess();
                ReportingReportType m = Name(memberName);
                if (m == null && this.Root().IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
                }
                return m;
            }
        }

        /// <summary>
        /// Returns whether a <see cref="ReportingReportType"/> by the passed name is present in the collection.
        /// </summary>
        /// <param name="name">
        /// Name of the ReportingReportType.
        /// </param>
        public bool ContainsName(string name)
        {
            return this.Name(name) != null;
        }

        ReportingReportType Name(string membername)
        {
            if (membername == null)
                return null;
            foreach (ReportingReportType m in this)
                if (m != null)
                    if (m.Name != null)
                        if (m.Name.ToUpper().Equals(membername.ToUpper()))
                            return m;
            return null;
        }

        /// <summary>
        /// Returns a <see cref="ReportingReportType"/> properly casted to the
        /// ReportingReportType interface.  If the member is not found, null is returned.
        /// </summary>
        /// <param name="enumKey">
        /// An enum value identifying the ReportingReportType.
        /// </param>
        public ReportingReportType this[EReportingReportType enumKey]
        {
            get
            {
                Guid id = ReportingReportType.GetEnumID(enumKey);
                return base[id];
            }
        }
        #endregion

        #region Metadata Methods

        /// <summary>
        /// Overridden. See <see cref="DataCollectionBase{T}.ObjectType()"/>.
        /// </summary>
        public override string ObjectType() { return "ReportingReportType"; }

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
        /// Creates a new <see cref="ReportingReportType"/> member from the given DataTable row parameter.
        /// </summary>
        /// <param name="dr">
        /// A row of data from the DataTable equivalent of this collection.
        /// </param>
        #if (OBFUSCATE_PROTECTED_MEMBERS && (CORESERVER || BUILDSERVER || DDLCONNECTION))
        public
        #else
        protected internal
        #endif
 override ReportingReportType CreateMember(DataRow dr)
        {
            Guid memberKey = new Guid(dr[IdentificationColumn()].ToString());
            ReportingReportType member = this.Root().Factory.CreateReportingReportType(memberKey, this, this.IsReadOnly);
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
        /// Creates a new <see cref="ReportingReportType"/> instance with a newly generated ID.
        /// </summary>
        public ReportingReportType Add()
        {
            return this.Add(Guid.NewGuid());
        }

        /// <summary>
        /// Creates a new <see cref="ReportingReportType"/> instance and populates it
        /// given the <paramref name="id"/>.
        /// </summary>
        /// <param name="id">
        /// The ID column's value for the new ReportingReportType.
        /// </param>
        public ReportingReportType Add(Guid id)
        {
            OnAccess();
            ReportingReportType addedReportingReportType = null;
            if(!this.IsReadOnly)
            {
                ReportingReportType m = this.Root().Factory.CreateReportingReportType(id, this, this.IsReadOnly);
                if (m != null)
                {
                    m.InitStatus(EObjectStatus.Inserted, true);
                    m.PostInitialize();
                    AddMemberToCollection(m);
                    addedReportingReportType = m;
                }
            }
            else
                throw new CollectionIsReadOnlyException(ObjectType());
            return addedReportingReportType;
        }
        #endregion
    }
}
