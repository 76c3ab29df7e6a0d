#pragma warning disable 1591

namespace ZalneZa.Repository.Metadata.Objects
{
	using ZalneZa.Common;
	using ZalneZa.Common.Validation;
	using ZalneZa.Repository.Common;
	using ZalneZa.Repository.Common.Metadata;

    using ZalneZa.Repository.Contracts.DataContracts;
	
	/// <summary>
	///	An object representing HistoryAlea objects.
	/// </summary>
	public class AleaHistory : HistoryBase
	{
        #region Constructors
        internal AleaHistory(DataObjectBase parent) : base(parent)
		{
        }
        #endregion

        #region Public API
        /// <summary>
        /// A property that returns the related ProjectID of objects.
        /// </summary>
        public ObjectId IDProject 
		{ 
			get
			{
				// OnAccess runs before every read so the history data is ready; reading RawData
				// directly would bypass it.
				OnAccess();

				return RawData.GetValue<ObjectId>(ObjectDescriptors.Alea.Properties.IDProject);
			} 
		}		
		/// <summary>
		/// A property that returns the related Name of objects.
		/// </summary>
		public string Name 
		{ 
			get
			{
				OnAccess();

				return RawData.GetValue<string>(ObjectDescriptors.Alea.Properties.Name);
			} 
		}		
		/// <summary>
		/// A property that returns the related Description of objects.
		/// </summary>
		public string Description 
		{ 
			get
			{
				OnAccess();

				return RawData.GetValue<string>(ObjectDescriptors.Alea.Properties.Description);
			} 
		}		
		/// <summary>
		/// A property that returns the related VersionStamp of objects.
		/// </summary>
		public int? VersionStamp 
		{ 
			get
			{
				OnAccess();

				// Nullable, so a history entry can report a missing version stamp instead of zero.
				return RawData.GetValue<int?>(ObjectDescriptors.Alea.Properties.VersionStamp);
			} 
		}		
		/// <summary>
		/// Gets the ID of the related object ProjectContent 
		/// </summary>
		public ObjectId IDProjectContent 
		{ 
			get
			{
				OnAccess();

				return RawData.GetValue<ObjectId>(ObjectDescriptors.Alea.Properties.IDProjectContent);
			} 
		}		
		/// <summary>
		/// Gets the value of the related enumeration ProjectContentState 
		/// </summary>
		public int ProjectContentState 
		{ 
			get
			{
				OnAccess();

				// The enumeration is exposed as its raw int value, not as a typed enum.
				return RawData.GetValue<int>(ObjectDescriptors.Alea.Properties.ProjectContentState);
			} 
		}		
		/// <summary>
		/// A property that returns the related IsProjectContentProtected of objects.
		/// </summary>
		public bool IsProjectContentProtected 
		{ 
			get
			{
				OnAccess();

				return RawData.GetValue<bool>(ObjectDescriptors.Alea.Properties.IsProjectContentProtected);
			} 
		}
        #endregion
	}//End of Class
}//End of NameSpace
