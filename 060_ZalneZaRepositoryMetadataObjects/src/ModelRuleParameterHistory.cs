/*
 * Read-only view of one saved ModelRuleParameter state. Each getter runs the base OnAccess hook,
 * then reads the rule id, the SQL list id or the ordinal from RawData by descriptor.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
	public partial class ModelRuleParameterHistory : ZalneZa.Repository.Common.HistoryBase
	{
		/// <summary>
		/// These descriptors repeat the names and numbers used in ModelRuleParameter, so both types
		/// address the same three fields.
		/// </summary>
		private static readonly ZalneZa.Repository.Common.PropertyDescriptor IDModelRuleProperty = new ZalneZa.Repository.Common.PropertyDescriptor("IDModelRule", 1, false, 0);
		private static readonly ZalneZa.Repository.Common.PropertyDescriptor IDModelSQLListProperty = new ZalneZa.Repository.Common.PropertyDescriptor("IDModelSQLList", 2, false, 0);
		private static readonly ZalneZa.Repository.Common.PropertyDescriptor OrdinalProperty = new ZalneZa.Repository.Common.PropertyDescriptor("Ordinal", 3, false, 0);
		internal ModelRuleParameterHistory(ZalneZa.Repository.Common.DataObjectBase parent) : base(parent)
		{
		}
		public ZalneZa.Common.ObjectId IDModelRule 
		{
			get
			{
				this.OnAccess();
				return this.RawData.GetValue<ZalneZa.Common.ObjectId>(IDModelRuleProperty);
			}
		}
		public ZalneZa.Common.ObjectId IDModelSQLList 
		{
			get
			{
				this.OnAccess();
				return this.RawData.GetValue<ZalneZa.Common.ObjectId>(IDModelSQLListProperty);
			}
		}
		public System.Int32 Ordinal 
		{
			get
			{
				this.OnAccess();
				return this.RawData.GetValue<System.Int32>(OrdinalProperty);
			}
		}
	}
}
