namespace ZalneZa.Repository.Metadata.Objects
{
	using ZalneZa.Common;
	using ZalneZa.Repository.Common;
	using ZalneZa.Repository.Contracts.DataContracts;

	/// <summary>
	/// Represents a single object of type ModelCubeStepHistory.
	/// <remarks>Represents an object history information.</remarks>
	/// </summary>
	public class ModelCubeStepHistory : HistoryBase
	{
		#region Internal members

		#region Public members
					
		#region Ordinal property
		/// <summary>
		/// Gets the Ordinal property value.
		/// </summary>
		public int Ordinal
		{
			// Every getter calls OnAccess before reading the raw data.
			get { OnAccess(); return RawData.GetValue<int>(OrdinalProperty); }
		}
		#endregion

		#region IDModelCube property
		/// <summary>
		/// Gets the IDModelCube property value.
		/// </summary>
		/// <remarks>
		/// Unique ID of the ModelCube.
		/// </remarks>
		public ObjectId IDModelCube
		{
			get { OnAccess(); return RawData.GetValue<ObjectId>(IDModelCubeProperty); }
		}
		#endregion

		#region IDProjectCommand property
		/// <summary>
		/// Gets the IDProjectCommand property value.
		/// </summary>
		public ObjectId IDProjectCommand
		{
			get { OnAccess(); return RawData.GetValue<ObjectId>(IDProjectCommandProperty); }
		}
		#endregion

		#region MDXElementColumnSource property
		/// <summary>
		/// Gets the MDXElementColumnSource property value.
		/// </summary>
		public string MDXElementColumnSource
		{
			get { OnAccess(); return RawData.GetValue<string>(MDXElementColumnSourceProperty); }
		}
		#endregion

		#region MDXElementRowSource property
		/// <summary>
		/// Gets the MDXElementRowSource property value.
		/// </summary>
		public string MDXElementRowSource
		{
			get { OnAccess(); return RawData.GetValue<string>(MDXElementRowSourceProperty); }
		}
		#endregion

		#region MDXSlicerMap property
		/// <summary>
		/// Gets the MDXSlicerMap property value.
		/// </summary>
		public string MDXSlicerMap
		{
			get { OnAccess(); return RawData.GetValue<string>(MDXSlicerMapProperty); }
		}
		#endregion
		
		#region Internal members
		#region Properties

		/// <summary>
		/// These descriptors repeat the names and indexes of those in ModelCubeStep; the raw data
		/// is read by index, so the two lists must stay in step.
		/// </summary>
		static readonly PropertyDescriptor OrdinalProperty = new PropertyDescriptor("Ordinal", 1, false, 0);
					
		static readonly PropertyDescriptor IDModelCubeProperty = new PropertyDescriptor("IDModelCube", 2, false, 0);
					
		static readonly PropertyDescriptor IDProjectCommandProperty = new PropertyDescriptor("IDProjectCommand", 3, true, 0);
					
		static readonly PropertyDescriptor MDXElementColumnSourceProperty = new PropertyDescriptor("MDXElementColumnSource", 4, true, 255);
					
		static readonly PropertyDescriptor MDXElementRowSourceProperty = new PropertyDescriptor("MDXElementRowSource", 5, true, 255);
					
		/// <summary>
		/// The MDXSlicerMap limit is 2000, against 255 for the two element sources.
		/// </summary>
		static readonly PropertyDescriptor MDXSlicerMapProperty = new PropertyDescriptor("MDXSlicerMap", 6, true, 2000);

		#endregion

		/// <summary>
		/// Each history entry is created for a given parent step.
		/// </summary>
		internal ModelCubeStepHistory(DataObjectBase parent) : base(parent)
		{
		}
		
		#endregion
		#endregion
		#endregion
	}
}
