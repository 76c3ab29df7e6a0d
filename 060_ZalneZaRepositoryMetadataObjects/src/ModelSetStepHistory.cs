/*
 * Exposes a read-only history entry for a model set step on top of HistoryBase. Its eight
 * descriptors repeat ModelSetStep's names, indexes 1 to 8 and arguments. Each getter calls
 * OnAccess before reading its slot from RawData, using the same value type that ModelSetStep
 * reads. ModelSetStepHistories produces these entries through the repository factory and hands
 * over its parent, which this class passes unchanged to HistoryBase.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Description of history
    /// </summary>
    public class ModelSetStepHistory : HistoryBase
    {
        /// <summary>
        /// The internal constructor keeps creation inside this assembly, and the parent goes
        /// straight to HistoryBase.
        /// </summary>
        internal ModelSetStepHistory(DataObjectBase parent) : base(parent)
        {
        }

#region Property descriptors

        /// <summary>
        /// A change here must be mirrored in ModelSetStep, whose object reserves 9 raw data slots
        /// for indexes 1 to 8. A shifted index would make a getter read another property's slot.
        /// </summary>
        private static readonly ZalneZa.Repository.Common.PropertyDescriptor OrdinalProperty = new ZalneZa.Repository.Common.PropertyDescriptor("Ordinal", 1, false, 0);
        private static readonly ZalneZa.Repository.Common.PropertyDescriptor IDModelSetProperty = new ZalneZa.Repository.Common.PropertyDescriptor("IDModelSet", 2, false, 0);
        /// <summary>
        /// IDProjectCommand is returned as a bare ObjectId. Unlike ModelSetStep.ProjectCommand, no
        /// lookup through ProjectCommands.GetOrSelect happens here.
        /// </summary>
        private static readonly ZalneZa.Repository.Common.PropertyDescriptor IDProjectCommandProperty = new ZalneZa.Repository.Common.PropertyDescriptor("IDProjectCommand", 3, true, 0);
        private static readonly ZalneZa.Repository.Common.PropertyDescriptor MDXCubeProperty = new ZalneZa.Repository.Common.PropertyDescriptor("MDXCube", 4, true, 255);
        private static readonly ZalneZa.Repository.Common.PropertyDescriptor MDXDimensionProperty = new ZalneZa.Repository.Common.PropertyDescriptor("MDXDimension", 5, true, 255);
        private static readonly ZalneZa.Repository.Common.PropertyDescriptor MDXHierarchyProperty = new ZalneZa.Repository.Common.PropertyDescriptor("MDXHierarchy", 6, true, 255);
        private static readonly ZalneZa.Repository.Common.PropertyDescriptor MDXPropertyProperty = new ZalneZa.Repository.Common.PropertyDescriptor("MDXProperty", 7, true, 2000);
        private static readonly ZalneZa.Repository.Common.PropertyDescriptor MDXElementSourceProperty = new ZalneZa.Repository.Common.PropertyDescriptor("MDXElementSource", 8, true, 0);
#endregion

#region Properties
        /// <summary>
        /// Gets the value of property Ordinal.
        /// </summary>
        public int Ordinal
        {
            get
            {
                // As in every getter here, OnAccess comes first, so any work it does happens
                // before the value is read.
                this.OnAccess();
                return this.RawData.GetValue<int>(OrdinalProperty);
            }
        }

        /// <summary>
        /// Gets the value of property IDModelSet.
        /// </summary>
        public ZalneZa.Common.ObjectId IDModelSet
        {
            get
            {
                this.OnAccess();
                return this.RawData.GetValue<ZalneZa.Common.ObjectId>(IDModelSetProperty);
            }
        }

        /// <summary>
        /// Gets the value of property IDProjectCommand.
        /// </summary>
        public ZalneZa.Common.ObjectId IDProjectCommand
        {
            get
            {
                this.OnAccess();
                return this.RawData.GetValue<ZalneZa.Common.ObjectId>(IDProjectCommandProperty);
            }
        }

        /// <summary>
        /// Gets the value of property MDXCube.
        /// </summary>
        public string MDXCube
        {
            get
            {
                this.OnAccess();
                return this.RawData.GetValue<string>(MDXCubeProperty);
            }
        }

        /// <summary>
        /// Gets the value of property MDXDimension.
        /// </summary>
        public string MDXDimension
        {
            get
            {
                this.OnAccess();
                return this.RawData.GetValue<string>(MDXDimensionProperty);
            }
        }

        /// <summary>
        /// Gets the value of property MDXHierarchy.
        /// </summary>
        public string MDXHierarchy
        {
            get
            {
                this.OnAccess();
                return this.RawData.GetValue<string>(MDXHierarchyProperty);
            }
        }

        /// <summary>
        /// Gets the value of property MDXProperty.
        /// </summary>
        public string MDXProperty
        {
            get
            {
                this.OnAccess();
                return this.RawData.GetValue<string>(MDXPropertyProperty);
            }
        }

        /// <summary>
        /// Gets the value of property MDXElementSource.
        /// </summary>
        public int? MDXElementSource
        {
            get
            {
                this.OnAccess();
                // ModelSetStep.InitializeDefaultValues sets a default only for Ordinal (0) and
                // stores MDXElementSource through SetValue<int?>, so this slot is read as int?
                // here to match.
                return this.RawData.GetValue<int?>(MDXElementSourceProperty);
            }
        }
#endregion
    }
}
