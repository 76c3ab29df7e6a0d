using System;

using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;


namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Records are created through the factory, with the link object as their parent.
	/// </summary>
	public class ModelCubeDimensionHistories : HistoryCollectionBase<ModelCubeDimensionHistory>
	{
        protected override ModelCubeDimensionHistory CreateHistory()
        {
            return this.Repository.Factory.CreateModelCubeDimensionHistory(this.Repository, this.Parent);
        }
	}

	/// <summary>
	/// Summary description for ModelCubeDimension object.
	/// </summary>
	public class ModelCubeDimensionHistory : HistoryBase
	{
		/// <summary>
		/// C.t.
		/// </summary>
		/// <param name="parent"></param>
		internal ModelCubeDimensionHistory( DataObjectBase parent ) : base( parent )
		{
		}

		#region Properties

		/// <summary>
		/// Indexes must match those of ModelCubeDimension, because history rows are read with the
		/// same column layout.
		/// </summary>
		private static readonly PropertyDescriptor IDModelCubeProperty = new PropertyDescriptor("IDModelCube", 1);
		private static readonly PropertyDescriptor IDModelDimensionProperty = new PropertyDescriptor("IDModelDimension", 2);
		private static readonly PropertyDescriptor OrdinalProperty = new PropertyDescriptor("Ordinal", 3);
		private static readonly PropertyDescriptor IsMeasureProperty = new PropertyDescriptor("IsMeasure", 4);
		private static readonly PropertyDescriptor OmitForCellNotesProperty = new PropertyDescriptor("OmitForCellNotes", 5);


		#endregion

		#region Domain Specific Properties

		/// <summary>
		/// Gets the recorded value of the property.
		/// </summary>
		public ObjectId IDModelCube
		{
			get
			{
				// OnAccess runs before every read so that the record is loaded on demand before
				// its raw data is used.
				OnAccess();
				return RawData.GetValue<ObjectId>(IDModelCubeProperty);
			}
		}

		/// <summary>
		/// Gets the recorded value of the property.
		/// </summary>
		public ObjectId IDModelDimension
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(IDModelDimensionProperty);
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

		/// <summary>
		/// Gets the recorded value of the property.
		/// </summary>
		public Boolean IsMeasure
		{
			get
			{
				OnAccess();
				return RawData.GetValue<Boolean>(IsMeasureProperty);
			}
		}

		/// <summary>
		/// Gets the recorded value of the property.
		/// </summary>
		public Boolean OmitForCellNotes
		{
			get
			{
				OnAccess();
				return RawData.GetValue<Boolean>(OmitForCellNotesProperty);
			}
		}

		#endregion
	}
}
