using System;

using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;


namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// History records are created through the factory, with the cube as their parent.
	/// </summary>
	public class ModelCubeHistories : HistoryCollectionBase<ModelCubeHistory>
	{
        protected override ModelCubeHistory CreateHistory()
        {
            return this.Repository.Factory.CreateModelCubeHistory(this.Repository, this.Parent);
        }
	}

	/// <summary>
	/// Summary description for ModelCube object.
	/// </summary>
	public class ModelCubeHistory : HistoryBase
	{
		/// <summary>
		/// C.t.
		/// </summary>
		/// <param name="parent"></param>
		internal ModelCubeHistory( DataObjectBase parent ) : base( parent )
		{
		}

		#region Properties

		/// <summary>
		/// The maxSize limits and the lazy flag on Description must match the live ModelCube
		/// definition, or history rows will not line up with its column layout.
		/// </summary>
		private static readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 1, maxSize:8);
		/// <summary>
		/// Description is lazy-loaded, so reading it can trigger another fetch after OnAccess.
		/// </summary>
		private static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 2, lazyLoaded:true, maxSize:200);
		private static readonly PropertyDescriptor UseZeroOutProperty = new PropertyDescriptor("UseZeroOut", 3);
		private static readonly PropertyDescriptor UseAleaProtocolProperty = new PropertyDescriptor("UseAleaProtocol", 4);
		private static readonly PropertyDescriptor UseAleaTableRightProperty = new PropertyDescriptor("UseAleaTableRight", 5);
		private static readonly PropertyDescriptor IsAleaDACProperty = new PropertyDescriptor("IsAleaDAC", 6);
		private static readonly PropertyDescriptor IDModelProperty = new PropertyDescriptor("IDModel", 7);
		private static readonly PropertyDescriptor FactFillProperty = new PropertyDescriptor("FactFill", 8);


		#endregion

		#region Domain Specific Properties

		/// <summary>
		/// Gets the recorded value of the property.
		/// </summary>
		public string Name
		{
			get
			{
				// Every getter calls OnAccess first so the record data is loaded before RawData is
				// read.
				OnAccess();
				return RawData.GetValue<String>(NameProperty);
			}
		}

		/// <summary>
		/// Gets the recorded value of the property.
		/// </summary>
		public string Description
		{
			get
			{
				OnAccess();
				return RawData.GetValue<String>(DescriptionProperty);
			}
		}

		/// <summary>
		/// Gets the recorded value of the property.
		/// </summary>
		public Boolean UseZeroOut
		{
			get
			{
				OnAccess();
				return RawData.GetValue<Boolean>(UseZeroOutProperty);
			}
		}

		/// <summary>
		/// Gets the recorded value of the property.
		/// </summary>
		public Boolean UseAleaProtocol
		{
			get
			{
				OnAccess();
				return RawData.GetValue<Boolean>(UseAleaProtocolProperty);
			}
		}

		/// <summary>
		/// Gets the recorded value of the property.
		/// </summary>
		public Boolean UseAleaTableRight
		{
			get
			{
				OnAccess();
				return RawData.GetValue<Boolean>(UseAleaTableRightProperty);
			}
		}

		/// <summary>
		/// Gets the recorded value of the property.
		/// </summary>
		public Boolean IsAleaDAC
		{
			get
			{
				OnAccess();
				return RawData.GetValue<Boolean>(IsAleaDACProperty);
			}
		}

		/// <summary>
		/// Gets the recorded value of the property.
		/// </summary>
		public ObjectId IDModel
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(IDModelProperty);
			}
		}

		/// <summary>
		/// Gets the recorded value of the property.
		/// </summary>
		public Boolean FactFill
		{
			get
			{
				OnAccess();
				return RawData.GetValue<Boolean>(FactFillProperty);
			}
		}
		#endregion
	}
}
