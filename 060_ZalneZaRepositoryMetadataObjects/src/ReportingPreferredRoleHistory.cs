/*
 * Exposes a read-only historical snapshot of a ReportingPreferredRole: its three id values are
 * read from this entry's RawData using the ReportingPreferredRole descriptor's properties,
 * mirroring the live object's Reporting, authorization object and role links. Each getter calls
 * OnAccess before reading, and no property has a setter.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Represents historical data for ReportingPreferredRole object.
	/// </summary>
	public class ReportingPreferredRoleHistory : HistoryBase
	{
		internal ReportingPreferredRoleHistory(DataObjectBase parent) : base(parent)
		{
		}

		/// <summary>
		/// Holds the Reporting id that the live object also uses as its parent link.
		/// </summary>
		public ZalneZa.Common.ObjectId IDProjectOrModel
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ZalneZa.Common.ObjectId>(ObjectDescriptors.ReportingPreferredRole.Properties.IDProjectOrModel);
			}
			
		}
		//***********************************************************************************/

		public ZalneZa.Common.ObjectId IDAuthorizationObject
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ZalneZa.Common.ObjectId>(ObjectDescriptors.ReportingPreferredRole.Properties.IDAuthorizationObject);
			}
			
		}
		//***********************************************************************************/

		public ZalneZa.Common.ObjectId IDRole
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ZalneZa.Common.ObjectId>(ObjectDescriptors.ReportingPreferredRole.Properties.IDRole);
			}
			
		}
		//***********************************************************************************/


	}
	
}
