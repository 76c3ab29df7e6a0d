#region Using Directives


using ZalneZa.Repository.Common;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Contracts.DataContracts;

#endregion

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Represents a single read-only ModelRuleGroupHistory history object.
	/// </summary>
	public class ModelRuleGroupHistory : HistoryBase
	{
		/// <summary>
		/// A history row is bound to the object whose history it records.
		/// </summary>
		internal ModelRuleGroupHistory(DataObjectBase parent) : base(parent) {}

		/// <summary>
		/// The IDModel property of the ModelRuleGroupHistory object.
		/// The ObjectId of the Model object to which this ModelRuleGroupHistory object belongs.
		/// </summary>
		public ObjectId IDModel
		{
			// Each getter calls OnAccess before reading raw data, so values are in place before
			// they are returned.
			get { OnAccess(); return RawData.GetValue<ObjectId>(IDModelProperty); }
		}

		/// <summary>
		/// The Name property of the ModelRuleGroupHistory object.
		/// </summary>
		public string Name
		{
			get { OnAccess(); return RawData.GetValue<string>(NameProperty); }
		}

		/// <summary>
		/// The Description property of the ModelRuleGroupHistory object.
		/// </summary>
		public string Description
		{
			get { OnAccess(); return RawData.GetValue<string>(DescriptionProperty); }
		}

		/// <summary>
		/// The Ordinal property of the ModelRuleGroupHistory object.
		/// </summary>
		public int? Ordinal
		{
			get { OnAccess(); return RawData.GetValue<int?>(OrdinalProperty); }
		}

		/// <summary>
		/// The IDParentRuleGroup property of the ModelRuleGroupHistory object.
		/// The ObjectId of the ModelRuleGroup object to which this ModelRuleGroupHistory object belongs.
		/// </summary>
		public ObjectId IDParentRuleGroup
		{
			get { OnAccess(); return RawData.GetValue<ObjectId>(IDParentRuleGroupProperty); }
		}

		#region PropertyDescriptors

		/// <summary>
		/// The property descriptor for the IDModel property of the ModelRuleGroupHistory object.
		/// </summary>
		private static readonly PropertyDescriptor IDModelProperty = new PropertyDescriptor("IDModel", 1, false, 0);

		/// <summary>
		/// The property descriptor for the Name property of the ModelRuleGroupHistory object.
		/// </summary>
		private static readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 2, false, 50);

		/// <summary>
		/// The property descriptor for the Description property of the ModelRuleGroupHistory object.
		/// </summary>
		private static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 3, true, 200);

		/// <summary>
		/// The property descriptor for the Ordinal property of the ModelRuleGroupHistory object.
		/// </summary>
		private static readonly PropertyDescriptor OrdinalProperty = new PropertyDescriptor("Ordinal", 4, true, 0);

		/// <summary>
		/// The property descriptor for the IDParentRuleGroup property of the ModelRuleGroupHistory object.
		/// </summary>
		private static readonly PropertyDescriptor IDParentRuleGroupProperty = new PropertyDescriptor("IDParentRuleGroup", 5, true, 0);

		#endregion
	}
}
