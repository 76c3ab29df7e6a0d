using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Partial code file for the type: <see cref="ReportingFolderBulkData"/>.
    /// </summary>
    public sealed class ReportingFolderBulkData : BulkDataBase
    {
        /// <summary>
        /// Created only on first read of ReportingFolderPrintBulk; it stays null until then, and
        /// PrepareChildData skips it while null.
        /// </summary>
        private ReportingFolderPrintBulk _bulkReportingFolderPrint;

        /// <summary>
        /// Created only on first read of ReportingPOVBulk; it stays null until then, and
        /// PrepareChildData skips it while null.
        /// </summary>
        private ReportingPOVBulk _bulkReportingPOV;

        /// <summary>
        /// Created only on first read of ReportingFolderUserPermissionBulk, so a folder with no
        /// user permissions adds nothing to the batch.
        /// </summary>
        private ReportingFolderUserPermissionBulk _bulkReportingFolderUserPermission;

        /// <summary>
        /// Created only on first read of ReportingFolderRolePermissionBulk, so a folder with no
        /// role permissions adds nothing to the batch.
        /// </summary>
        private ReportingFolderRolePermissionBulk _bulkReportingFolderRolePermission;

        /// <summary>
        /// Created only on first read of ReportingReportBulk; it stays null until then, and
        /// PrepareChildData skips it while null.
        /// </summary>
        private ReportingReportBulk _bulkReportingReport;

        /// <summary>
        /// Subfolders of this folder. The nested ReportingFolderBulkData items prepare their own
        /// children in turn, which is how a whole tree reaches the one batch.
        /// </summary>
        private ReportingFolderBulk _bulkReportingFolder;

        /// <summary>
        /// Created only on first read of ReportingFolderRoleSettingBulk; it stays null until then,
        /// and PrepareChildData skips it while null.
        /// </summary>
        private ReportingFolderRoleSettingBulk _bulkReportingFolderRoleSetting;

        /// <summary>
        /// Created only on first read of ReportingFolderUserSettingBulk; it stays null until then,
        /// and PrepareChildData skips it while null.
        /// </summary>
        private ReportingFolderUserSettingBulk _bulkReportingFolderUserSetting;

        // This file contains custom code sections.

        #region User code (ReportingFolderBulkData)

        /// <summary>
        /// The constructor.
        /// </summary>
        /// <param name="parentIndex">The index of this object in the parent bulk insert context.</param>
        /// <param name="parentGetter">The parent getter delegate.</param>
        internal ReportingFolderBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(18, parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Gets or sets the value of property "ProjectLanguageID". <para/>
        /// This is a mandatory property. <para/>
        /// Link to the current project language. <para/>
        /// </summary>
        /// <value>
        /// The value of the property "ProjectLanguageID".
        /// </value>
        /// <remarks>
        ///	Link to the current project language.
        ///	<para>
        ///	Is mandatory.
        ///	</para>
        ///	<para>
        ///	The type of data retrieved with the getter is: <see cref="Guid"/>.
        ///	If no data is found, the returned value is: <see cref="Guid.Empty"/>.
        ///	</para>
        /// </remarks>
        public ObjectId ProjectLanguageID
        {
            get
            {
                // Read through DataConversion, so a slot that was never set comes back as an empty
                // id instead of throwing.
                return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingFolder.Properties.IDProjectLanguage.OrdinalIndex]);
            }

            set
            {
                // Stores the ObjectId as given; nothing is checked here, so a missing mandatory
                // value shows up only when the batch is saved.
                Data[ObjectDescriptors.ReportingFolder.Properties.IDProjectLanguage.OrdinalIndex] = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of property "Name". <para/>
        /// This is a mandatory property. <para/>
        /// Name of the reporting folder. <para/>
        /// </summary>
        /// <value>
        /// The value of the property "Name".
        /// </value>
        /// <remarks>
        ///	Name of the reporting folder.
        ///	<para>
        ///	Is mandatory.
        ///	</para>
        ///	<para>
        ///	The type of data retrieved with the getter is: <see cref="string"/>.
        ///	</para>
        /// </remarks>
        public string Name
        {
            get
            {
                // A direct cast; a slot that was never set reads as null, because
                // InitializeDefaultValues gives Name no default.
                return (string)Data[ObjectDescriptors.ReportingFolder.Properties.Name.OrdinalIndex];
            }

            set
            {
                Data[ObjectDescriptors.ReportingFolder.Properties.Name.OrdinalIndex] = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of property "Description". <para/>
        /// This is a mandatory property. <para/>
        /// Description of the folder. <para/>
        /// </summary>
        /// <value>
        /// The value of the property "Description".
        /// </value>
        /// <remarks>
        ///	Description of the folder.
        ///	<para>
        ///	Is mandatory.
        ///	</para>
        ///	<para>
        ///	The type of data retrieved with the getter is: <see cref="string"/>.
        ///	</para>
        /// </remarks>
        public string Description
        {
            get
            {
                // A direct cast; a slot that was never set reads as null, because
                // InitializeDefaultValues gives Description no default.
                return (string)Data[ObjectDescriptors.ReportingFolder.Properties.Description.OrdinalIndex];
            }

            set
            {
                Data[ObjectDescriptors.ReportingFolder.Properties.Description.OrdinalIndex] = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of property "IDReportingParentFolder".
        /// </summary>
        /// <value>
        /// The value of the property "IDReportingParentFolder".
        /// </value>
        /// <remarks>
        ///	<para>
        ///	The type of data retrieved with the getter is: <see cref="Guid"/>.
        ///	If no data is found, the returned value is: <see cref="Guid.Empty"/>.
        ///	</para>
        /// </remarks>
        public ObjectId IDReportingParentFolder
        {
            get
            {
                // Optional link; a root folder can leave it unset and then reads an empty id.
                return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingFolder.Properties.IDReportingParentFolder.OrdinalIndex]);
            }

            set
            {
                Data[ObjectDescriptors.ReportingFolder.Properties.IDReportingParentFolder.OrdinalIndex] = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of property "ChildOrder". <para/>
        /// This is a mandatory property. <para/>
        /// Determines the order in which the object will be displayed in a list <para/>
        /// </summary>
        /// <value>
        /// The value of the property "ChildOrder".
        /// </value>
        /// <remarks>
        ///	Determines the order in which the object will be displayed in a list
        ///	<para>
        ///	Is mandatory.
        ///	</para>
        ///	<para>
        ///	The type of data retrieved with the getter is: <see cref="double"/>.
        ///	</para>
        /// </remarks>
        public double ChildOrder
        {
            get
            {
                // An unboxing cast to double. It works on a fresh item only because
                // InitializeDefaultValues stores 0D; a boxed int in this slot would throw
                // InvalidCastException.
                return (double)Data[ObjectDescriptors.ReportingFolder.Properties.ChildOrder.OrdinalIndex];
            }

            set
            {
                // A double lets an item be placed between two neighbours, e.g. 1.5 between 1 and
                // 2, without renumbering them.
                Data[ObjectDescriptors.ReportingFolder.Properties.ChildOrder.OrdinalIndex] = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of property "ProjectNameSharedStringID". <para/>
        /// This is a mandatory property. <para/>
        /// Reference to the translated version of the folder name. <para/>
        /// </summary>
        /// <value>
        /// The value of the property "ProjectNameSharedStringID".
        /// </value>
        /// <remarks>
        ///	Reference to the translated version of the folder name.
        ///	<para>
        ///	Is mandatory.
        ///	</para>
        ///	<para>
        ///	The type of data retrieved with the getter is: <see cref="Guid"/>.
        ///	If no data is found, the returned value is: <see cref="Guid.Empty"/>.
        ///	</para>
        /// </remarks>
        public ObjectId ProjectNameSharedStringID
        {
            get
            {
                return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingFolder.Properties.IDProjectNameSharedString.OrdinalIndex]);
            }

            set
            {
                Data[ObjectDescriptors.ReportingFolder.Properties.IDProjectNameSharedString.OrdinalIndex] = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of property "IDReporting".
        /// </summary>
        /// <value>
        /// The value of the property "IDReporting".
        /// </value>
        /// <remarks>
        ///	<para>
        ///	The type of data retrieved with the getter is: <see cref="Guid"/>.
        ///	If no data is found, the returned value is: <see cref="Guid.Empty"/>.
        ///	</para>
        /// </remarks>
        public ObjectId IDReporting
        {
            get
            {
                return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingFolder.Properties.IDReporting.OrdinalIndex]);
            }

            set
            {
                Data[ObjectDescriptors.ReportingFolder.Properties.IDReporting.OrdinalIndex] = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of property "ReportingPOVAreaBackgroundID". <para/>
        /// This is a mandatory property. <para/>
        /// Link to the background icon for the POV area. <para/>
        /// </summary>
        /// <value>
        /// The value of the property "ReportingPOVAreaBackgroundID".
        /// </value>
        /// <remarks>
        ///	Link to the background icon for the POV area.
        ///	<para>
        ///	Is mandatory.
        ///	</para>
        ///	<para>
        ///	The type of data retrieved with the getter is: <see cref="Guid"/>.
        ///	If no data is found, the returned value is: <see cref="Guid.Empty"/>.
        ///	</para>
        /// </remarks>
        public ObjectId ReportingPOVAreaBackgroundID
        {
            get
            {
                return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingFolder.Properties.IDReportingPOVAreaBackground.OrdinalIndex]);
            }

            set
            {
                Data[ObjectDescriptors.ReportingFolder.Properties.IDReportingPOVAreaBackground.OrdinalIndex] = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of property "IsAdhoc". <para/>
        /// This is a mandatory property. <para/>
        /// False if the dataset is created by a Reporting administrator <para/>
        /// </summary>
        /// <value>
        /// The value of the property "IsAdhoc".
        /// </value>
        /// <remarks>
        ///	False if the dataset is created by a Reporting administrator
        ///	<para>
        ///	Is mandatory.
        ///	</para>
        ///	<para>
        ///	The type of data retrieved with the getter is: <see cref="bool"/>.
        ///	</para>
        /// </remarks>
        public bool IsAdhoc
        {
            get
            {
                // Unboxing to bool needs a stored bool; the default of false set in
                // InitializeDefaultValues keeps a fresh item readable.
                return (bool)Data[ObjectDescriptors.ReportingFolder.Properties.IsAdhoc.OrdinalIndex];
            }

            set
            {
                Data[ObjectDescriptors.ReportingFolder.Properties.IsAdhoc.OrdinalIndex] = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of property "IsListDependent". <para/>
        /// This is a mandatory property. <para/>
        /// If true, only the reports used are loaded when viewing the folder. <para/>
        /// </summary>
        /// <value>
        /// The value of the property "IsListDependent".
        /// </value>
        /// <remarks>
        ///	If true, only the reports used are loaded when viewing the folder.
        ///	<para>
        ///	Is mandatory.
        ///	</para>
        ///	<para>
        ///	The type of data retrieved with the getter is: <see cref="bool"/>.
        ///	</para>
        /// </remarks>
        public bool IsListDependent
        {
            get
            {
                // Unboxing to bool needs a stored bool; the default of false set in
                // InitializeDefaultValues keeps a fresh item readable.
                return (bool)Data[ObjectDescriptors.ReportingFolder.Properties.IsListDependent.OrdinalIndex];
            }

            set
            {
                Data[ObjectDescriptors.ReportingFolder.Properties.IsListDependent.OrdinalIndex] = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of property "IsPrivate". <para/>
        /// This is a mandatory property. <para/>
        /// Specify if the folder is private (true) or its parent (false) <para/>
        /// </summary>
        /// <value>
        /// The value of the property "IsPrivate".
        /// </value>
        /// <remarks>
        ///	Specify if the folder is private (true) or its parent (false)
        ///	<para>
        ///	Is mandatory.
        ///	</para>
        ///	<para>
        ///	The type of data retrieved with the getter is: <see cref="bool"/>.
        ///	</para>
        /// </remarks>
        public bool IsPrivate
        {
            get
            {
                // Unboxing to bool needs a stored bool; the default of false set in
                // InitializeDefaultValues keeps a fresh item readable.
                return (bool)Data[ObjectDescriptors.ReportingFolder.Properties.IsPrivate.OrdinalIndex];
            }

            set
            {
                Data[ObjectDescriptors.ReportingFolder.Properties.IsPrivate.OrdinalIndex] = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of property "IsTemplate". <para/>
        /// This is a mandatory property. <para/>
        /// A folder marked as a template will be cloned in users private folder <para/>
        /// </summary>
        /// <value>
        /// The value of the property "IsTemplate".
        /// </value>
        /// <remarks>
        ///	A folder marked as a template will be cloned in users private folder
        ///	<para>
        ///	Is mandatory.
        ///	</para>
        ///	<para>
        ///	The type of data retrieved with the getter is: <see cref="bool"/>.
        ///	</para>
        /// </remarks>
        public bool IsTemplate
        {
            get
            {
                // Unboxing to bool needs a stored bool; the default of false set in
                // InitializeDefaultValues keeps a fresh item readable.
                return (bool)Data[ObjectDescriptors.ReportingFolder.Properties.IsTemplate.OrdinalIndex];
            }

            set
            {
                Data[ObjectDescriptors.ReportingFolder.Properties.IsTemplate.OrdinalIndex] = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of property "ReportingFolderTypeID". <para/>
        /// This is a mandatory property. <para/>
        /// Typing of the folder/report <para/>
        /// </summary>
        /// <value>
        /// The value of the property "ReportingFolderTypeID".
        /// </value>
        /// <remarks>
        ///	Typing of the folder/report
        ///	<para>
        ///	Is mandatory.
        ///	</para>
        ///	<para>
        ///	The type of data retrieved with the getter is: <see cref="Guid"/>.
        ///	If no data is found, the returned value is: <see cref="Guid.Empty"/>.
        ///	</para>
        /// </remarks>
        public ObjectId ReportingFolderTypeID
        {
            get
            {
                return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingFolder.Properties.IDReportingFolderType.OrdinalIndex]);
            }

            set
            {
                Data[ObjectDescriptors.ReportingFolder.Properties.IDReportingFolderType.OrdinalIndex] = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of property "ProjectContentID". <para/>
        /// This is a mandatory property. <para/>
        /// Point to the version of this folder <para/>
        /// </summary>
        /// <value>
        /// The value of the property "ProjectContentID".
        /// </value>
        /// <remarks>
        ///	Point to the version of this folder
        ///	<para>
        ///	Is mandatory.
        ///	</para>
        ///	<para>
        ///	The type of data retrieved with the getter is: <see cref="Guid"/>.
        ///	If no data is found, the returned value is: <see cref="Guid.Empty"/>.
        ///	</para>
        /// </remarks>
        public ObjectId ProjectContentID
        {
            get
            {
                return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingFolder.Properties.IDProjectContent.OrdinalIndex]);
            }

            set
            {
                Data[ObjectDescriptors.ReportingFolder.Properties.IDProjectContent.OrdinalIndex] = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of property "ProjectContentState". <para/>
        /// This is a mandatory property. <para/>
        /// State of this content <para/>
        /// </summary>
        /// <value>
        /// The value of the property "ProjectContentState".
        /// </value>
        /// <remarks>
        ///	State of this content
        ///	<para>
        ///	Is mandatory.
        ///	</para>
        ///	<para>
        ///	The type of data retrieved with the getter is: <see cref="ProjectContentState"/>.
        ///	</para>
        /// </remarks>
        public ProjectContentState ProjectContentState
        {
            get
            {
                // The slot holds a boxed int, so it is unboxed to int before the enum cast;
                // casting the boxed value straight to the enum would throw.
                return (ProjectContentState)(int)Data[ObjectDescriptors.ReportingFolder.Properties.ProjectContentState.OrdinalIndex];
            }

            set
            {
                // Stored as int, matching the getter and the default of 0 set in
                // InitializeDefaultValues.
                Data[ObjectDescriptors.ReportingFolder.Properties.ProjectContentState.OrdinalIndex] = (int)value;
            }
        }

        /// <summary>
        /// Gets or sets the value of property "ProjectDescSharedStringID".
        /// </summary>
        /// <value>
        /// The value of the property "ProjectDescSharedStringID".
        /// </value>
        /// <remarks>
        ///	<para>
        ///	The type of data retrieved with the getter is: <see cref="Guid"/>.
        ///	If no data is found, the returned value is: <see cref="Guid.Empty"/>.
        ///	</para>
        /// </remarks>
        public ObjectId ProjectDescSharedStringID
        {
            get
            {
                return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingFolder.Properties.IDProjectDescSharedString.OrdinalIndex]);
            }

            set
            {
                Data[ObjectDescriptors.ReportingFolder.Properties.IDProjectDescSharedString.OrdinalIndex] = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of property "IsProjectContentProtected". <para/>
        /// This is a mandatory property. <para/>
        /// If true, this content can not be deleted, moved or copied. <para/>
        /// </summary>
        /// <value>
        /// The value of the property "IsProjectContentProtected".
        /// </value>
        /// <remarks>
        ///	If true, this content can not be deleted, moved or copied.
        ///	<para>
        ///	Is mandatory.
        ///	</para>
        ///	<para>
        ///	The type of data retrieved with the getter is: <see cref="bool"/>.
        ///	</para>
        /// </remarks>
        public bool IsProjectContentProtected
        {
            get
            {
                // Unboxing to bool needs a stored bool; the default of false set in
                // InitializeDefaultValues keeps a fresh item readable.
                return (bool)Data[ObjectDescriptors.ReportingFolder.Properties.IsProjectContentProtected.OrdinalIndex];
            }

            set
            {
                Data[ObjectDescriptors.ReportingFolder.Properties.IsProjectContentProtected.OrdinalIndex] = value;
            }
        }

        /// <summary>
        /// The object type.
        /// </summary>
        /// <value>
        /// The object type.
        /// </value>
        internal override ObjectDescriptor ObjectType
        {
            get
            {
                // Tells the batch which descriptor, and so which table and column order, this
                // item's Data slots follow.
                return ObjectDescriptors.ReportingFolder;
            }
        }

        #endregion

        #region Generated code (default value generated from the Metadata)

        /// <summary>
        /// Initializes the default values for this bulk data item.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
            // The indexes are raw ordinals of the ReportingFolder descriptor; the slot count of 18
            // passed to the constructor must cover them. If the descriptor's properties are
            // reordered, these lines must change with it. Slot 5 takes 0D, a double, so that the
            // cast in the ChildOrder getter succeeds.
            Data[5] = 0D;
            Data[9] = false;
            Data[10] = false;
            Data[11] = false;
            Data[12] = false;
            // Stored as int 0, not as the enum, because the ProjectContentState getter unboxes an
            // int.
            Data[15] = 0;
            Data[17] = false;
        }

        #endregion

        #region Generated code (child object preparation)

        /// <summary>
        /// Prepares all child objects for persistency.
        /// </summary>
        /// <param name="dataList">
        /// The data list containing all the data (the current and all his child inserts).
        /// </param>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
            // Children are added to dataList after this folder, so a parent row comes before the
            // rows that point at it. Null fields mean that no child of that kind was ever
            // requested.
            if (_bulkReportingFolderPrint != null)
            {
                _bulkReportingFolderPrint.PrepareBulkExecution(dataList);
            }

            if (_bulkReportingPOV != null)
            {
                _bulkReportingPOV.PrepareBulkExecution(dataList);
            }

            if (_bulkReportingFolderUserPermission != null)
            {
                _bulkReportingFolderUserPermission.PrepareBulkExecution(dataList);
            }

            if (_bulkReportingFolderRolePermission != null)
            {
                _bulkReportingFolderRolePermission.PrepareBulkExecution(dataList);
            }

            if (_bulkReportingReport != null)
            {
                _bulkReportingReport.PrepareBulkExecution(dataList);
            }

            if (_bulkReportingFolder != null)
            {
                // The recursive step: each subfolder prepares itself and then its own children,
                // which puts the tree in depth-first order.
                _bulkReportingFolder.PrepareBulkExecution(dataList);
            }

            if (_bulkReportingFolderRoleSetting != null)
            {
                _bulkReportingFolderRoleSetting.PrepareBulkExecution(dataList);
            }

            if (_bulkReportingFolderUserSetting != null)
            {
                _bulkReportingFolderUserSetting.PrepareBulkExecution(dataList);
            }
        }

        /// <summary>
        /// Gets access to the list of child bulk inserts for 'Reporting Folder Print' objects.
        /// Return an existing list or initializes a new instance of <see cref="ReportingFolderPrintBulk"/>.
        /// For each item added in the returned list, the bulk insert <paramref name="ParentIndex"/> has to be 1
        /// and <see cref="ParentGetter"/> must be a delegate that returns 'Id' (=<see cref="ObjectId"/>.
        /// </summary>
        /// <value>
        /// The list of child bulk insert for the 'Reporting Folder Print' objects.
        /// </value>
        public ReportingFolderPrintBulk ReportingFolderPrintBulk
        {
            get
            {
                // The child reads this folder's Id through a lambda, at prepare time, so an Id
                // assigned after the child was created is still picked up. The 1 is the position
                // the child uses for the parent link.
                return _bulkReportingFolderPrint ?? (_bulkReportingFolderPrint = new ReportingFolderPrintBulk(1, () => Id));
            }
        }

        /// <summary>
        /// Gets access to the list of child bulk inserts for 'Reporting POV' objects.
        /// Return an existing list or initializes a new instance of <see cref="ReportingPOVBulk"/>.
        /// For each item added in the returned list, the bulk insert <paramref name="ParentIndex"/> has to be 4
        /// and <see cref="ParentGetter"/> must be a delegate that returns 'Id' (=<see cref="ObjectId"/>.
        /// </summary>
        /// <value>
        /// The list of child bulk insert for the 'Reporting POV' objects.
        /// </value>
        public ReportingPOVBulk ReportingPOVBulk
        {
            get
            {
                // Parent position 4, unlike the 1 used by most of the other children here.
                return _bulkReportingPOV ?? (_bulkReportingPOV = new ReportingPOVBulk(4, () => Id));
            }
        }

        /// <summary>
        /// Gets access to the list of child bulk inserts for 'Reporting Folder User Permission' objects.
        /// Return an existing list or initializes a new instance of <see cref="ReportingFolderUserPermissionBulk"/>.
        /// For each item added in the returned list, the bulk insert <paramref name="ParentIndex"/> has to be 1
        /// and <see cref="ParentGetter"/> must be a delegate that returns 'Id' (=<see cref="ObjectId"/>.
        /// </summary>
        /// <value>
        /// The list of child bulk insert for the 'Reporting Folder User Permission' objects.
        /// </value>
        public ReportingFolderUserPermissionBulk ReportingFolderUserPermissionBulk
        {
            get
            {
                return _bulkReportingFolderUserPermission ?? (_bulkReportingFolderUserPermission = new ReportingFolderUserPermissionBulk(1, () => Id));
            }
        }

        /// <summary>
        /// Gets access to the list of child bulk inserts for 'Reporting Folder Role Permission' objects.
        /// Return an existing list or initializes a new instance of <see cref="ReportingFolderRolePermissionBulk"/>.
        /// For each item added in the returned list, the bulk insert <paramref name="ParentIndex"/> has to be 1
        /// and <see cref="ParentGetter"/> must be a delegate that returns 'Id' (=<see cref="ObjectId"/>.
        /// </summary>
        /// <value>
        /// The list of child bulk insert for the 'Reporting Folder Role Permission' objects.
        /// </value>
        public ReportingFolderRolePermissionBulk ReportingFolderRolePermissionBulk
        {
            get
            {
                return _bulkReportingFolderRolePermission ?? (_bulkReportingFolderRolePermission = new ReportingFolderRolePermissionBulk(1, () => Id));
            }
        }

        /// <summary>
        /// Gets access to the list of child bulk inserts for 'Reporting Report' objects.
        /// Return an existing list or initializes a new instance of <see cref="ReportingReportBulk"/>.
        /// For each item added in the returned list, the bulk insert <paramref name="ParentIndex"/> has to be 1
        /// and <see cref="ParentGetter"/> must be a delegate that returns 'Id' (=<see cref="ObjectId"/>.
        /// </summary>
        /// <value>
        /// The list of child bulk insert for the 'Reporting Report' objects.
        /// </value>
        public ReportingReportBulk ReportingReportBulk
        {
            get
            {
                return _bulkReportingReport ?? (_bulkReportingReport = new ReportingReportBulk(1, () => Id));
            }
        }

        /// <summary>
        /// Gets access to the list of child bulk inserts for 'Reporting Folder' objects.
        /// Return an existing list or initializes a new instance of <see cref="ReportingFolderBulk"/>.
        /// For each item added in the returned list, the bulk insert <paramref name="ParentIndex"/> has to be 4
        /// and <see cref="ParentGetter"/> must be a delegate that returns 'Id' (=<see cref="ObjectId"/>.
        /// </summary>
        /// <value>
        /// The list of child bulk insert for the 'Reporting Folder' objects.
        /// </value>
        public ReportingFolderBulk ReportingFolderBulk
        {
            get
            {
                // Position 4 is used for subfolders; in this type that position holds
                // IDReportingParentFolder, so each subfolder's parent link is filled from this
                // folder's Id.
                return _bulkReportingFolder ?? (_bulkReportingFolder = new ReportingFolderBulk(4, () => Id));
            }
        }

        /// <summary>
        /// Gets access to the list of child bulk inserts for 'Reporting Folder Role Setting' objects.
        /// Return an existing list or initializes a new instance of <see cref="ReportingFolderRoleSettingBulk"/>.
        /// For each item added in the returned list, the bulk insert <paramref name="ParentIndex"/> has to be 1
        /// and <see cref="ParentGetter"/> must be a delegate that returns 'Id' (=<see cref="ObjectId"/>.
        /// </summary>
        /// <value>
        /// The list of child bulk insert for the 'Reporting Folder Role Setting' objects.
        /// </value>
        public ReportingFolderRoleSettingBulk ReportingFolderRoleSettingBulk
        {
            get
            {
                return _bulkReportingFolderRoleSetting ?? (_bulkReportingFolderRoleSetting = new ReportingFolderRoleSettingBulk(1, () => Id));
            }
        }

        /// <summary>
        /// Gets access to the list of child bulk inserts for 'Reporting Folder User Setting' objects.
        /// Return an existing list or initializes a new instance of <see cref="ReportingFolderUserSettingBulk"/>.
        /// For each item added in the returned list, the bulk insert <paramref name="ParentIndex"/> has to be 1
        /// and <see cref="ParentGetter"/> must be a delegate that returns 'Id' (=<see cref="ObjectId"/>.
        /// </summary>
        /// <value>
        /// The list of child bulk insert for the 'Reporting Folder User Setting' objects.
        /// </value>
        public ReportingFolderUserSettingBulk ReportingFolderUserSettingBulk
        {
            get
            {
                return _bulkReportingFolderUserSetting ?? (_bulkReportingFolderUserSetting = new ReportingFolderUserSettingBulk(1, () => Id));
            }
        }

        #endregion
    }
}
