/*
 * A read-only snapshot of one stored state of an application planning role setting. Each getter
 * first calls OnAccess and then reads its column from the inherited RawData through a private
 * descriptor. The columns are role, setting, value, project content, content state and the
 * protection flag. The class has no setters, so history entries are only read. Instances are
 * created internally with the object whose history they belong to.
 */
using System;
using ZalneZa.Repository.Common;
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects{
	public class ApplicationPlanningRoleSettingHistory: HistoryBase {
		/// <summary>
		/// The numbers 1 to 6 are the column positions that RawData.GetValue uses to find each
		/// field. Keep them unique and in step with the stored history row.
		/// </summary>
		private static readonly PropertyDescriptor IDRoleProperty = new PropertyDescriptor("IDRole", 1, false,  0);
		private static readonly PropertyDescriptor IDSettingProperty = new PropertyDescriptor("IDSetting", 2, false,  0);
		private static readonly PropertyDescriptor ValueProperty = new PropertyDescriptor("Value", 3, true,  2000);
		private static readonly PropertyDescriptor IDProjectContentProperty = new PropertyDescriptor("IDProjectContent", 4, true,  0);
		private static readonly PropertyDescriptor ProjectContentStateProperty = new PropertyDescriptor("ProjectContentState", 5, false,  0);
		private static readonly PropertyDescriptor IsProjectContentProtectedProperty = new PropertyDescriptor("IsProjectContentProtected", 6, false,  0);

		#region constructor and dispose implementation
		internal ApplicationPlanningRoleSettingHistory(DataObjectBase parent):
			base(parent) {
		}
		#endregion constructor implementation

		public ObjectId IDRole{ 
			get {
				// OnAccess runs before every read, so any work it does happens before RawData is
				// used.
				OnAccess();
				return RawData.GetValue<ObjectId>(IDRoleProperty);
			}
		}
						
		public ObjectId IDSetting{ 
			get {
				OnAccess();
				return RawData.GetValue<ObjectId>(IDSettingProperty);
			}
		}
						
		public string Value{ 
			get {
				OnAccess();
				return RawData.GetValue<string>(ValueProperty);
			}
		}
						
		public ObjectId IDProjectContent{ 
			get {
				OnAccess();
				return RawData.GetValue<ObjectId>(IDProjectContentProperty);
			}
		}
						
		public Int32 ProjectContentState{ 
			get {
				OnAccess();
				return RawData.GetValue<Int32>(ProjectContentStateProperty);
			}
		}
						
		public Boolean IsProjectContentProtected{ 
			get {
				OnAccess();
				return RawData.GetValue<Boolean>(IsProjectContentProtectedProperty);
			}
		}
						
	}
}
