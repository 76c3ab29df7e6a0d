using System;

using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;


namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Records are created through the factory, with the rule link as their parent.
	/// </summary>
	public class ModelCubeRuleHistories : HistoryCollectionBase<ModelCubeRuleHistory>
	{
        protected override ModelCubeRuleHistory CreateHistory()
        {
            return this.Repository.Factory.CreateModelCubeRuleHistory(this.Repository, this.Parent);
        }
	}

	/// <summary>
	/// Summary description for ModelCubeRule object.
	/// </summary>
	public class ModelCubeRuleHistory : HistoryBase
	{
		/// <summary>
		/// C.t.
		/// </summary>
		/// <param name="parent"></param>
		internal ModelCubeRuleHistory( DataObjectBase parent ) : base( parent )
		{
		}

		#region Properties

		/// <summary>
		/// Indexes must match ModelCubeRule so history rows are read with the same layout.
		/// </summary>
		private static readonly PropertyDescriptor IDModelCubeProperty = new PropertyDescriptor("IDModelCube", 1);
		private static readonly PropertyDescriptor IDModelRuleProperty = new PropertyDescriptor("IDModelRule", 2);
		private static readonly PropertyDescriptor OrdinalProperty = new PropertyDescriptor("Ordinal", 3);


		#endregion

		#region Domain Specific Properties

		/// <summary>
		/// Gets the recorded value of the property.
		/// </summary>
		public ObjectId IDModelCube
		{
			get
			{
				// OnAccess loads the record on demand before its raw data is read.
				OnAccess();
				return RawData.GetValue<ObjectId>(IDModelCubeProperty);
			}
		}

		/// <summary>
		/// Gets the recorded value of the property.
		/// </summary>
		public ObjectId IDModelRule
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(IDModelRuleProperty);
			}
		}

		/// <summary>
		/// Gets the recorded value of the property.
		/// </summary>
		public Int32 Ordinal
		{
			get
			{
				OnAccess();
				return RawData.GetValue<Int32>(OrdinalProperty);
			}
		}

		#endregion
	}
}
