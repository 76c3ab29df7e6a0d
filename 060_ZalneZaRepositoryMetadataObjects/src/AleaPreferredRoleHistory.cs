#pragma warning disable 1591

namespace ZalneZa.Repository.Metadata.Objects
{
	using ZalneZa.Common;
	using ZalneZa.Common.Validation;
	using ZalneZa.Repository.Common;
	using ZalneZa.Repository.Common.Metadata;

    using ZalneZa.Repository.Contracts.DataContracts;
	
	/// <summary>
	///	An object representing HistoryAleaPreferredRole objects.
	/// </summary>
	public class AleaPreferredRoleHistory : HistoryBase
	{
        #region Constructors
        internal AleaPreferredRoleHistory(DataObjectBase parent) : base(parent)
		{
        }
        #endregion

        #region Public API
        /// <summary>
		/// A property that returns the related IDProjectOrModel of objects.
		/// </summary>
		public ObjectId IDProjectOrModel 
		{ 
			get
			{
				// Each getter calls OnAccess first so the history row is ready before RawData is
				// read.
				OnAccess();

				// Read through the preferred-role descriptor, so the property indices must match
				// that object type.
				return RawData.GetValue<ObjectId>(ObjectDescriptors.AleaPreferredRole.Properties.IDProjectOrModel);
			} 
		}		
		/// <summary>
		/// A property that returns the related IDAuthorizationObject of objects.
		/// </summary>
		public ObjectId IDAuthorizationObject 
		{ 
			get
			{
				OnAccess();

				return RawData.GetValue<ObjectId>(ObjectDescriptors.AleaPreferredRole.Properties.IDAuthorizationObject);
			} 
		}		
		/// <summary>
		/// A property that returns the related IDRole of objects.
		/// </summary>
		public ObjectId IDRole 
		{ 
			get
			{
				OnAccess();

				return RawData.GetValue<ObjectId>(ObjectDescriptors.AleaPreferredRole.Properties.IDRole);
			} 
		}
        #endregion
	}//End of Class
}//End of NameSpace
