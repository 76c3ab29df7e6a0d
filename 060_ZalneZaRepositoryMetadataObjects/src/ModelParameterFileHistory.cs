using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Container for history data for each <see cref="ModelParameterFile"/>
	/// </summary>
	public class ModelParameterFileHistory : HistoryBase
	{
		#region .. Property descriptors .. only string and simple data types
		/// <summary>
		/// These indexes and lengths must match the ones in ModelParameterFile, because both read
		/// the same row layout.
		/// </summary>
		private static readonly PropertyDescriptor
			IDModelProperty = new PropertyDescriptor("IDModel", 1, false, 0),
			NameProperty = new PropertyDescriptor("Name", 2, false, 50),
			DescriptionProperty = new PropertyDescriptor("Description", 3, true, 200),
			IDProjectCommandProperty = new PropertyDescriptor("IDProjectCommand", 4, true, 0),
			UseExternalFileProperty = new PropertyDescriptor("UseExternalFile", 5, false, 0),
			ExternalFilenameProperty = new PropertyDescriptor("ExternalFilename", 6, true, 255);
		#endregion

		internal ModelParameterFileHistory(DataObjectBase parent)
			: base(parent)
		{
		}

		#region .. Properties ..

		#region .. IDModel ..
		/// <summary>
		/// OnAccess runs before each read so the history row is available.
		/// </summary>
		public ObjectId IDModel { get { OnAccess(); return RawData.GetValue<ObjectId>(IDModelProperty); } }
		#endregion
		#region .. Name ..
		/// <summary>
		/// Gets the value of Name
		/// </summary>
		public string Name
		{
			get
			{
				// Every getter calls OnAccess before reading RawData. A new property must do the
				// same, or its history row may not be loaded.
				OnAccess();
				return RawData.GetValue<string>(NameProperty);
			}
		}
		#endregion
		#region .. Description ..
		/// <summary>
		/// Gets the value of Description
		/// </summary>
		public string Description
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(DescriptionProperty);
			}
		}
		#endregion
		#region .. IDProjectCommand ..
		/// <summary>
		/// Gets the value of ProjectCommand
		/// </summary>
		public ObjectId IDProjectCommand
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(IDProjectCommandProperty);
			}
		}
		#endregion
		#region .. UseExternalFile ..
		/// <summary>
		/// Gets the value of UseExternalFile
		/// </summary>
		public bool UseExternalFile
		{
			get
			{
				OnAccess();
				return RawData.GetValue<bool>(UseExternalFileProperty);
			}
		}
		#endregion
		#region .. ExternalFilename ..
		/// <summary>
		/// Gets the value of ExternalFilename
		/// </summary>
		public string ExternalFilename
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(ExternalFilenameProperty);
			}
		}
		#endregion
		#endregion
	}
}
