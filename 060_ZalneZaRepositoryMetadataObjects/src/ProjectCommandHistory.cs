/*
 * Provides read-only historical versions of a ProjectCommand and the collection that yields them.
 * Every getter first calls OnAccess and then reads one value from RawData through a private
 * descriptor. The first six descriptors repeat the name, index and nullability of the
 * ProjectCommand ones; CommandStatement is read from index 7. ProjectCommandHistories builds each
 * entry through the repository factory, passing its Parent.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
	public class ProjectCommandHistory : HistoryBase
	{
		#region PropertyDescriptors

        /// <summary>
        /// IDProject is the non-nullable reference to the owning project in each version.
        /// </summary>
        private static readonly ZalneZa.Repository.Common.PropertyDescriptor IDProjectProperty = new ZalneZa.Repository.Common.PropertyDescriptor("IDProject", 1, false, 0);
        private static readonly ZalneZa.Repository.Common.PropertyDescriptor NameProperty = new ZalneZa.Repository.Common.PropertyDescriptor("Name", 2, false, 50);
        private static readonly ZalneZa.Repository.Common.PropertyDescriptor DescriptionProperty = new ZalneZa.Repository.Common.PropertyDescriptor("Description", 3, true, 200);
        private static readonly ZalneZa.Repository.Common.PropertyDescriptor HasResultProperty = new ZalneZa.Repository.Common.PropertyDescriptor("HasResult", 4, false, 0);
        /// <summary>
        /// The two provider ids are nullable, so a version may hold no source or target provider.
        /// </summary>
        private static readonly ZalneZa.Repository.Common.PropertyDescriptor IDSourceDatabaseProviderProperty = new ZalneZa.Repository.Common.PropertyDescriptor("IDSourceDatabaseProvider", 5, true, 0);
        private static readonly ZalneZa.Repository.Common.PropertyDescriptor IDTargetDatabaseProviderProperty = new ZalneZa.Repository.Common.PropertyDescriptor("IDTargetDatabaseProvider", 6, true, 0);        
		/// <summary>
		/// In a history record, CommandStatement is read from index 7, the slot right after the six
		/// descriptors above.
		/// </summary>
		private static readonly ZalneZa.Repository.Common.PropertyDescriptor CommandStatementProperty = new ZalneZa.Repository.Common.PropertyDescriptor("CommandStatement", 7, true, 1073741823);
		#endregion

        /// <summary>
        /// The parent is the command whose versions this record describes.
        /// </summary>
        internal ProjectCommandHistory(DataObjectBase parent) : base(parent) {}

		#region Instance Properties

        /// <summary>
        /// Gets the IDProject of the version.
        /// </summary>
        public ZalneZa.Common.ObjectId IDProject
        {
            get
            {
                // OnAccess runs before each read, so the base class's access step always comes
                // before RawData is touched.
                OnAccess();
                return RawData.GetValue<ZalneZa.Common.ObjectId>(IDProjectProperty);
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
        /// Gets the HasResult of the version.
        /// </summary>
        public bool HasResult
        {
            get
            {
                OnAccess();
                // HasResult is read as a bool from its non-nullable slot at index 4.
                return RawData.GetValue<bool>(HasResultProperty);
            }
        }

		/// <summary>
		/// Gets the IDSourceDatabaseProvider of the version.
		/// </summary>
		public ZalneZa.Common.ObjectId IDSourceDatabaseProvider
		{
			get
			{
				// Gives the source provider id stored in that version, which may be null.
				OnAccess();
				return RawData.GetValue<ZalneZa.Common.ObjectId>(IDSourceDatabaseProviderProperty);
			}
		}

		/// <summary>
		/// Gets the IDTargetDatabaseProvider of the version.
		/// </summary>
		public ZalneZa.Common.ObjectId IDTargetDatabaseProvider
		{
			get
			{
				// Gives the target provider id stored in that version, which may be null.
				OnAccess();
				return RawData.GetValue<ZalneZa.Common.ObjectId>(IDTargetDatabaseProviderProperty);
			}
		}

        /// <summary>
        /// Gets the CommandStatement of the version.
        /// </summary>
        public string CommandStatement
        {
            get
            {
                // Returns the stored statement text of that version as read, with no change.
                OnAccess();
                return RawData.GetValue<string>(CommandStatementProperty);
            }
        }
		#endregion
	}

	/// <summary>
	/// Provides ProjectCommands historical data.
	/// </summary>
	public class ProjectCommandHistories : HistoryCollectionBase<ProjectCommandHistory>
	{
		/// <summary>
		/// Creates an item of historical data.
		/// </summary>
        protected override ProjectCommandHistory CreateHistory()
		{
			// Each call asks the factory for a new history item for the same repository and parent
			// command.
			return Repository.Factory.CreateProjectCommandHistory(Repository, Parent);
		}
	}
}
