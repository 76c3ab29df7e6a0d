/*
 * Wraps one dashboard widget layout record as typed properties over the indexed Data array
 * inherited from BulkDataBase. Each property reads or writes the slot at the OrdinalIndex given by
 * the DashboardWidgetLayout descriptor. ObjectId slots are converted through
 * DataConversion.ToObjectId, and the other slots are unboxed with direct casts.
 * InitializeDefaultValues seeds several slots by literal index, and PrepareChildData adds nothing
 * because the record has no child collections.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using static ZalneZa.Repository.Common.Metadata.ObjectDescriptors;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Dashboard widget layout definition within a dashboard
    /// </summary>
    public sealed class DashboardWidgetLayoutBulkData : BulkDataBase
    {
        /// <summary>
        /// Passes 17, the parent index and the parent id getter straight to BulkDataBase; the
        /// constructor sets no state of its own.
        /// </summary>
        internal DashboardWidgetLayoutBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(17, parentIndex, parentGetter)
        {
        }

	    /// <summary>
        /// Refers to the dashboard layout in which this widget is being located.
        /// </summary>
        public ObjectId DashboardLayoutID
        {
            // The setter stores the ObjectId as given, and the getter runs the raw slot value
            // through DataConversion.ToObjectId instead of casting it.
            get { return DataConversion.ToObjectId(Data[DashboardWidgetLayout.ObjectType.Properties.IDDashboardLayout.OrdinalIndex]); }
            set { Data[DashboardWidgetLayout.ObjectType.Properties.IDDashboardLayout.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Refers to the the widget being located in a dashboard.
        /// </summary>
        public ObjectId DashboardWidgetID
        {
            get { return DataConversion.ToObjectId(Data[DashboardWidgetLayout.ObjectType.Properties.IDDashboardWidget.OrdinalIndex]); }
            set { Data[DashboardWidgetLayout.ObjectType.Properties.IDDashboardWidget.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Left coordinate of the Widget located in the Dasboard.
        /// </summary>
        public int Left
        {
            // Unboxing with (int) throws if the slot is null or holds a boxed value of another
            // type, such as a long, so the slot must be filled by the setter or a default before
            // this getter is read.
            get { return (int) Data[DashboardWidgetLayout.ObjectType.Properties.Left.OrdinalIndex]; }
            set { Data[DashboardWidgetLayout.ObjectType.Properties.Left.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Top coordinate of the Widget located in the Dasboard.
        /// </summary>
        public int Top
        {
            get { return (int) Data[DashboardWidgetLayout.ObjectType.Properties.Top.OrdinalIndex]; }
            set { Data[DashboardWidgetLayout.ObjectType.Properties.Top.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Width of the Widget located in the Dasboard.
        /// </summary>
        public int Width
        {
            get { return (int) Data[DashboardWidgetLayout.ObjectType.Properties.Width.OrdinalIndex]; }
            set { Data[DashboardWidgetLayout.ObjectType.Properties.Width.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Height of the Widget located in the Dasboard.
        /// </summary>
        public int Height
        {
            get { return (int) Data[DashboardWidgetLayout.ObjectType.Properties.Height.OrdinalIndex]; }
            set { Data[DashboardWidgetLayout.ObjectType.Properties.Height.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Contains information on whether the widget should be stretched horizontally.
        /// </summary>
        public bool FillHorizontally
        {
            // As with the int coordinates, the (bool) unboxing throws on a null slot, so the slot
            // must hold a bool before this getter is read.
            get { return (bool) Data[DashboardWidgetLayout.ObjectType.Properties.FillHorizontally.OrdinalIndex]; }
            set { Data[DashboardWidgetLayout.ObjectType.Properties.FillHorizontally.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Contains information on whether the widget should be stretched vertically.
        /// </summary>
        public bool FillVertically
        {
            get { return (bool) Data[DashboardWidgetLayout.ObjectType.Properties.FillVertically.OrdinalIndex]; }
            set { Data[DashboardWidgetLayout.ObjectType.Properties.FillVertically.OrdinalIndex] = value; }
        }

        public ObjectId ProjectContentID
        {
            get { return DataConversion.ToObjectId(Data[DashboardWidgetLayout.ObjectType.Properties.IDProjectContent.OrdinalIndex]); }
            set { Data[DashboardWidgetLayout.ObjectType.Properties.IDProjectContent.OrdinalIndex] = value; }
        }

        public ProjectContentState ProjectContentState
        {
            // The enum is stored as a boxed int: the setter casts to int, and the getter unboxes
            // an int and then casts it to ProjectContentState. For example, a state whose
            // underlying value is 2 is stored as 2 and read back as the same member.
            get { return (ProjectContentState) (int) Data[DashboardWidgetLayout.ObjectType.Properties.ProjectContentState.OrdinalIndex]; }
            set { Data[DashboardWidgetLayout.ObjectType.Properties.ProjectContentState.OrdinalIndex] = (int) value; }
        }

        public bool IsProjectContentProtected
        {
            get { return (bool) Data[DashboardWidgetLayout.ObjectType.Properties.IsProjectContentProtected.OrdinalIndex]; }
            set { Data[DashboardWidgetLayout.ObjectType.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
        }

        public int? Margins
        {
            // The nullable cast returns null for an empty slot instead of throwing, so Margins may
            // be left unset; the same holds for Collapsed and ShowTitle.
            get { return (int?) Data[DashboardWidgetLayout.ObjectType.Properties.Margins.OrdinalIndex]; }
            set { Data[DashboardWidgetLayout.ObjectType.Properties.Margins.OrdinalIndex] = value; }
        }

        public ObjectId DashboardCollapsingDirectionTypeID
        {
            get { return DataConversion.ToObjectId(Data[DashboardWidgetLayout.ObjectType.Properties.IDDashboardCollapseDirection.OrdinalIndex]); }
            set { Data[DashboardWidgetLayout.ObjectType.Properties.IDDashboardCollapseDirection.OrdinalIndex] = value; }
        }

        public bool? Collapsed
        {
            get { return (bool?) Data[DashboardWidgetLayout.ObjectType.Properties.Collapsed.OrdinalIndex]; }
            set { Data[DashboardWidgetLayout.ObjectType.Properties.Collapsed.OrdinalIndex] = value; }
        }

        public bool? ShowTitle
        {
            get { return (bool?) Data[DashboardWidgetLayout.ObjectType.Properties.ShowTitle.OrdinalIndex]; }
            set { Data[DashboardWidgetLayout.ObjectType.Properties.ShowTitle.OrdinalIndex] = value; }
        }
        
        public string Properties
        {
            // Casting to string gives null when the slot is empty; the text is stored and returned
            // unchanged.
            get { return (string) Data[DashboardWidgetLayout.ObjectType.Properties.Properties.OrdinalIndex]; }
            set { Data[DashboardWidgetLayout.ObjectType.Properties.Properties.OrdinalIndex] = value; }
        }
        #region BulkDataBase implementation

        internal override ObjectDescriptor ObjectType
        {
            // Returns the DashboardWidgetLayout descriptor from ObjectDescriptors, which
            // identifies the kind of object this record's Data describes.
            get { return ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DashboardWidgetLayout; }
        }

        #endregion

        #region ObjectDataBase implementation

        protected override void InitializeDefaultValues()
        {
            // Defaults are written by literal index, not through the descriptor's OrdinalIndex
            // values, so they must be kept in step with the descriptor's property order by hand.
            // Slots 0 to 2, 9 and 12 upward are left unset here, so any getter over them that
            // unboxes a non-nullable type needs a value assigned first.
            Data[3] = 0;
            Data[4] = 0;
            Data[5] = 0;
            Data[6] = 0;
            Data[7] = false;
            Data[8] = false;
            Data[10] = 0;
            Data[11] = false;
        }

        /// <summary>
        /// No child collections hang off a widget layout, so nothing is added to dataList for bulk
        /// execution.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
        }
        #endregion
    }
}
