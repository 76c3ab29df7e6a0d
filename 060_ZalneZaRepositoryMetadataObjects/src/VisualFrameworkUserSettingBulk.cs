/*
 * Collection of user setting rows under one parent. AddData builds each row from the collection's
 * parent index and getter, appends it, and returns it for the caller to fill.
 */
using System;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
	public sealed class VisualFrameworkUserSettingBulk : BulkCollection
	{
		#region Public Methods

		public VisualFrameworkUserSettingBulkData AddData()
		{
			VisualFrameworkUserSettingBulkData data = new VisualFrameworkUserSettingBulkData(ParentIndex, ParentGetter);
			Append(data);
			return data;
		}
		#endregion

		#region Methods

		// Constructors
		internal VisualFrameworkUserSettingBulk(System.Int32 parentIndex,
			Func<ZalneZa.Common.ObjectId> parentGetter
) : base(parentIndex, parentGetter)
		{
		}

		#region Internal Methods
		#endregion
		#endregion
	}
}
