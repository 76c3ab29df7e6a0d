/*
 * Exposes a read-only snapshot of a model set's stored values as a history entry built on
 * HistoryBase. Eleven static descriptors give each value a name and a slot index from 1 to 11.
 * Every property getter first calls OnAccess, then reads its slot from RawData through the
 * matching descriptor, using a fixed value type. There are no setters, so an entry can only be
 * read, and its data is whatever HistoryBase holds for the parent passed to the constructor.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    using ZalneZa.Repository.Metadata.Exceptions;
    using Contracts = ZalneZa.Repository.Contracts;
    using Objects = ZalneZa.Repository.Metadata.Objects;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;
    using ZalneZa.Repository.Common;
    using ZalneZa.Repository.Common.Exceptions;
    using MetadataExceptions = ZalneZa.Repository.Metadata.Exceptions;
    public class ModelSetHistory: HistoryBase
    {
        /// <summary>
        /// The internal constructor keeps creation of these entries inside this assembly, and the
        /// parent object is handed straight to HistoryBase without any check here.
        /// </summary>
        internal ModelSetHistory(DataObjectBase parent) : base(parent) {}

#region Property descriptors
        /// <summary>
        /// Each descriptor is keyed by its index, so indexes 1 to 11 must stay unique and in step
        /// with the stored layout. The type each getter passes to GetValue must agree with what
        /// that slot holds, for example bool for UseSQLList and ObjectId for IDModelSQLList.
        /// </summary>
        private static readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 1, false, 50);
        private static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 2, true, 200);
        private static readonly PropertyDescriptor UseSQLListProperty = new PropertyDescriptor("UseSQLList", 3, false, 0);
        /// <summary>
        /// IDModelSQLList and IDModelDimension are returned as bare ObjectId values, so callers get
        /// only the identifier and must resolve the referenced object themselves.
        /// </summary>
        private static readonly PropertyDescriptor IDModelSQLListProperty = new PropertyDescriptor("IDModelSQLList", 4, true, 0);
        private static readonly PropertyDescriptor OrdinalProperty = new PropertyDescriptor("Ordinal", 5, false, 0);
        private static readonly PropertyDescriptor UseOfflineProperty = new PropertyDescriptor("UseOffline", 6, false, 0);
        /// <summary>
        /// IDModelDimension mirrors the value that ModelSets.Add copies from the collection's
        /// parent object Id when a model set is created.
        /// </summary>
        private static readonly PropertyDescriptor IDModelDimensionProperty = new PropertyDescriptor("IDModelDimension", 7, false, 0);
        private static readonly PropertyDescriptor FlatEntryProperty = new PropertyDescriptor("FlatEntry", 8, false, 0);
        private static readonly PropertyDescriptor IsNavigationProperty = new PropertyDescriptor("IsNavigation", 9, false, 0);
        private static readonly PropertyDescriptor IsRecursiveProperty = new PropertyDescriptor("IsRecursive", 10, false, 0);
        private static readonly PropertyDescriptor RecursiveMemberProperty = new PropertyDescriptor("RecursiveMember", 11, true, 71);
#endregion

#region Properties
        /// <summary>
        /// Gets the value of property Name.
        /// </summary>
        public string Name
        {
            get
            {
                // OnAccess runs before the slot is read in every getter of this class, so reading
                // RawData directly would bypass it.
                this.OnAccess();
                return this.RawData.GetValue<string>(NameProperty);
            }
        }

        /// <summary>
        /// Gets the value of property Description.
        /// </summary>
        public string Description
        {
            get
            {
                this.OnAccess();
                return this.RawData.GetValue<string>(DescriptionProperty);
            }
        }

        /// <summary>
        /// Gets the value of property UseSQLList.
        /// </summary>
        public bool UseSQLList
        {
            get
            {
                this.OnAccess();
                return this.RawData.GetValue<bool>(UseSQLListProperty);
            }
        }

        /// <summary>
        /// Gets the value of property IDModelSQLList.
        /// </summary>
        public ZalneZa.Common.ObjectId IDModelSQLList
        {
            get
            {
                this.OnAccess();
                return this.RawData.GetValue<ZalneZa.Common.ObjectId>(IDModelSQLListProperty);
            }
        }

        /// <summary>
        /// Gets the value of property Ordinal.
        /// </summary>
        public int Ordinal
        {
            get
            {
                this.OnAccess();
                // Ordinal is read as a non-nullable int, so the slot at index 5 is expected to
                // hold an int value.
                return this.RawData.GetValue<int>(OrdinalProperty);
            }
        }

        /// <summary>
        /// Gets the value of property UseOffline.
        /// </summary>
        public bool UseOffline
        {
            get
            {
                this.OnAccess();
                return this.RawData.GetValue<bool>(UseOfflineProperty);
            }
        }

        /// <summary>
        /// Gets the value of property IDModelDimension.
        /// </summary>
        public ZalneZa.Common.ObjectId IDModelDimension
        {
            get
            {
                this.OnAccess();
                return this.RawData.GetValue<ZalneZa.Common.ObjectId>(IDModelDimensionProperty);
            }
        }

        /// <summary>
        /// Gets the value of property FlatEntry.
        /// </summary>
        public bool FlatEntry
        {
            get
            {
                this.OnAccess();
                return this.RawData.GetValue<bool>(FlatEntryProperty);
            }
        }

        /// <summary>
        /// Gets the value of property IsNavigation.
        /// </summary>
        public bool IsNavigation
        {
            get
            {
                this.OnAccess();
                return this.RawData.GetValue<bool>(IsNavigationProperty);
            }
        }

        /// <summary>
        /// Gets the value of property IsRecursive.
        /// </summary>
        public bool IsRecursive
        {
            get
            {
                this.OnAccess();
                return this.RawData.GetValue<bool>(IsRecursiveProperty);
            }
        }

        /// <summary>
        /// Gets the value of property RecursiveMember.
        /// </summary>
        public string RecursiveMember
        {
            get
            {
                this.OnAccess();
                return this.RawData.GetValue<string>(RecursiveMemberProperty);
            }
        }
#endregion
    }
}
