using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Container for history data for each <see cref="ModelMemberRelation"/>
	/// </summary>
	public class ModelMemberRelationHistory : HistoryBase
	{
		#region .. Property descriptors .. only string and simple data types
		/// <summary>
		/// These indexes must match the ones in ModelMemberRelation, because both read the same row
		/// layout.
		/// </summary>
		private static readonly PropertyDescriptor
			ParentMemberProperty = new PropertyDescriptor("ParentMember", 1, false, 0),
			ChildMemberProperty = new PropertyDescriptor("ChildMember", 2, false, 0),
			WeightProperty = new PropertyDescriptor("Weight", 3, false, 0),
			OrdinalProperty = new PropertyDescriptor("Ordinal", 4, false, 0);
		#endregion

		internal ModelMemberRelationHistory(DataObjectBase parent)
			: base(parent)
		{
		}

		#region .. Properties ..

		#region .. ParentMember ..
		/// <summary>
		/// Gets the value of ParentMember
		/// </summary>
		public ObjectId ParentMember
		{
			get
			{
				// OnAccess runs before every read so the history row can be loaded before RawData
				// is touched.
				OnAccess();
				return RawData.GetValue<ObjectId>(ParentMemberProperty);
			}
		}
		#endregion
		#region .. ChildMember ..
		/// <summary>
		/// Gets the value of ChildMember
		/// </summary>
		public ObjectId ChildMember
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(ChildMemberProperty);
			}
		}
		#endregion
		#region .. Weight ..
		/// <summary>
		/// Gets the value of Weight
		/// </summary>
		public double Weight
		{
			get
			{
				OnAccess();
				return RawData.GetValue<double>(WeightProperty);
			}
		}
		#endregion
		#region .. Ordinal ..
		/// <summary>
		/// Gets the value of Ordinal
		/// </summary>
		public int Ordinal
		{
			get
			{
				OnAccess();
				return RawData.GetValue<int>(OrdinalProperty);
			}
		}
		#endregion
		#endregion
	}
}
