/*
 * Provides read-only historical versions of a ModelView and the collection that yields them. Each
 * getter calls OnAccess and then reads RawData through a private descriptor whose name and index
 * match the one on ModelView. ModelViewHistories builds each entry through the repository factory,
 * passing its Parent.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
	public class ModelViewHistory : HistoryBase
	{
		#region PropertyDescriptors

        /// <summary>
        /// These private copies carry the same names, indexes, nullability flags and lengths as the
        /// public descriptors on ModelView.
        /// </summary>
        private static readonly ZalneZa.Repository.Common.PropertyDescriptor IDModelProperty = new ZalneZa.Repository.Common.PropertyDescriptor("IDModel", 1, false, 0);
        private static readonly ZalneZa.Repository.Common.PropertyDescriptor NameProperty = new ZalneZa.Repository.Common.PropertyDescriptor("Name", 2, false, 50);
        private static readonly ZalneZa.Repository.Common.PropertyDescriptor DescriptionProperty = new ZalneZa.Repository.Common.PropertyDescriptor("Description", 3, true, 200);
        private static readonly ZalneZa.Repository.Common.PropertyDescriptor IDProjectCommandProperty = new ZalneZa.Repository.Common.PropertyDescriptor("IDProjectCommand", 4, true, 0);
		#endregion

        /// <summary>
        /// The parent is the object whose versions this record describes.
        /// </summary>
        internal ModelViewHistory(DataObjectBase parent) : base(parent) {}

		#region Instance Properties

        /// <summary>
        /// Gets the IDModel of the version.
        /// </summary>
        public ZalneZa.Common.ObjectId IDModel
        {
            get
            {
                // OnAccess runs before each read, so every getter goes through the base class's
                // access step before touching RawData.
                OnAccess();
                return RawData.GetValue<ZalneZa.Common.ObjectId>(IDModelProperty);
            }
        }

        /// <summary>
        /// Gets the Name of the version.
        /// </summary>
        public string Name
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(NameProperty);
            }
        }

        /// <summary>
        /// Gets the Description of the version.
        /// </summary>
        public string Description
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(DescriptionProperty);
            }
        }

        /// <summary>
        /// Gets the IDProjectCommand of the version.
        /// </summary>
        public ZalneZa.Common.ObjectId IDProjectCommand
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ZalneZa.Common.ObjectId>(IDProjectCommandProperty);
            }
        }
		#endregion
	}

	/// <summary>
	/// Provides ModelViews historical data.
	/// </summary>
	public class ModelViewHistories : HistoryCollectionBase<ModelViewHistory>
	{
		/// <summary>
		/// Creates an item of historical data.
		/// </summary>
        protected override ModelViewHistory CreateHistory()
		{
			// Each call asks the factory for a new history item for the same repository and
			// parent.
			return Repository.Factory.CreateModelViewHistory(Repository, Parent);
		}
	}
}
