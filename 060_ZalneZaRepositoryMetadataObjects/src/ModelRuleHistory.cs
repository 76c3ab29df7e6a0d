/*
 * Exposes one saved ModelRule state as read-only typed values. Every getter first runs the base
 * OnAccess hook, then reads its field from RawData through one of the static descriptors,
 * converting it to the property's CLR type. There are no setters, so history values cannot be
 * changed through this class. Each instance is built with the data object it belongs to, and that
 * object is handed straight to HistoryBase.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
	public partial class ModelRuleHistory : ZalneZa.Repository.Common.HistoryBase
	{
		/// <summary>
		/// The descriptors are private and shared by all instances. The second argument runs from 1
		/// to 10 in declaration order.
		/// </summary>
		private static readonly ZalneZa.Repository.Common.PropertyDescriptor NameProperty = new ZalneZa.Repository.Common.PropertyDescriptor("Name", 1, false, 50);
		private static readonly ZalneZa.Repository.Common.PropertyDescriptor DescriptionProperty = new ZalneZa.Repository.Common.PropertyDescriptor("Description", 2, true, 200);
		private static readonly ZalneZa.Repository.Common.PropertyDescriptor IsAcceleratorProperty = new ZalneZa.Repository.Common.PropertyDescriptor("IsAccelerator", 3, false, 0);
		private static readonly ZalneZa.Repository.Common.PropertyDescriptor IDModelProperty = new ZalneZa.Repository.Common.PropertyDescriptor("IDModel", 4, false, 0);
		private static readonly ZalneZa.Repository.Common.PropertyDescriptor TargetProperty = new ZalneZa.Repository.Common.PropertyDescriptor("Target", 5, true, 255);
		private static readonly ZalneZa.Repository.Common.PropertyDescriptor AleaStyleProperty = new ZalneZa.Repository.Common.PropertyDescriptor("AleaStyle", 6, true, 0);
		private static readonly ZalneZa.Repository.Common.PropertyDescriptor IDProjectCommandProperty = new ZalneZa.Repository.Common.PropertyDescriptor("IDProjectCommand", 7, true, 0);
		private static readonly ZalneZa.Repository.Common.PropertyDescriptor CellTypeProperty = new ZalneZa.Repository.Common.PropertyDescriptor("CellType", 8, true, 5);
		private static readonly ZalneZa.Repository.Common.PropertyDescriptor IDModelRuleGroupProperty = new ZalneZa.Repository.Common.PropertyDescriptor("IDModelRuleGroup", 9, true, 0);
		private static readonly ZalneZa.Repository.Common.PropertyDescriptor FormulaProperty = new ZalneZa.Repository.Common.PropertyDescriptor("Formula", 10, true, 1073741823);
		/// <summary>
		/// The constructor is internal, so only code inside this assembly can create history
		/// entries.
		/// </summary>
		internal ModelRuleHistory(ZalneZa.Repository.Common.DataObjectBase parent) : base(parent)
		{
		}
		public string Name 
		{
			get
			{
				this.OnAccess();
				// OnAccess runs before the read, so whatever the base class does on access happens
				// before RawData is consulted. Every getter below keeps this order.
				return this.RawData.GetValue<System.String>(NameProperty);
			}
		}
		public string Description 
		{
			get
			{
				this.OnAccess();
				return this.RawData.GetValue<System.String>(DescriptionProperty);
			}
		}
		public System.Boolean IsAccelerator 
		{
			get
			{
				this.OnAccess();
				return this.RawData.GetValue<System.Boolean>(IsAcceleratorProperty);
			}
		}
		public ZalneZa.Common.ObjectId IDModel 
		{
			get
			{
				this.OnAccess();
				return this.RawData.GetValue<ZalneZa.Common.ObjectId>(IDModelProperty);
			}
		}
		public string Target 
		{
			get
			{
				this.OnAccess();
				return this.RawData.GetValue<System.String>(TargetProperty);
			}
		}
		/// <summary>
		/// AleaStyle is read as Nullable&lt;bool&gt;, so it can come back as null, while
		/// IsAccelerator is a plain bool.
		/// </summary>
		public System.Nullable<System.Boolean> AleaStyle 
		{
			get
			{
				this.OnAccess();
				return this.RawData.GetValue<System.Nullable<System.Boolean>>(AleaStyleProperty);
			}
		}
		/// <summary>
		/// The three ObjectId getters return bare identifiers; turning them into objects is left to
		/// the caller.
		/// </summary>
		public ZalneZa.Common.ObjectId IDProjectCommand 
		{
			get
			{
				this.OnAccess();
				return this.RawData.GetValue<ZalneZa.Common.ObjectId>(IDProjectCommandProperty);
			}
		}
		public string CellType 
		{
			get
			{
				this.OnAccess();
				return this.RawData.GetValue<System.String>(CellTypeProperty);
			}
		}
		public ZalneZa.Common.ObjectId IDModelRuleGroup 
		{
			get
			{
				this.OnAccess();
				return this.RawData.GetValue<ZalneZa.Common.ObjectId>(IDModelRuleGroupProperty);
			}
		}
		public string Formula 
		{
			get
			{
				this.OnAccess();
				return this.RawData.GetValue<System.String>(FormulaProperty);
			}
		}
	}
}
