/*
 * Gives read-only access to one recorded version of a project or model user setting. Every getter
 * first calls OnAccess and then reads its slot from RawData through a private property descriptor.
 * The descriptors copy the names and ordinals 1 to 7 of the live object's descriptors, so they
 * read the same row layout. No setters exist, so a history entry cannot be changed through this
 * type.
 */
using System;
using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>History Class for ZalneZa.Repository.Metadata.Objects.ApplicationPlanningUserSetting object.</summary>
	public class ApplicationPlanningUserSettingHistory : HistoryBase
	{
		/// <summary>
		/// The constructor is internal, so entries are created by the repository factory for a
		/// given parent object.
		/// </summary>
		internal ApplicationPlanningUserSettingHistory(DataObjectBase parent) : base(parent) { }			
		/// <summary>
		/// Editable property IDProjectOrModel
		/// </summary>
		public ObjectId IDProjectOrModel
		{
			// Each getter calls OnAccess before reading RawData. Any new getter should keep that
			// same order.
			get { OnAccess(); return RawData.GetValue<ObjectId>(IDProjectOrModelProperty); }
		} 
		/// <summary>
		/// Authorization Object ID.
		/// </summary>
		public ObjectId IDAuthorizationObject
		{
			get { OnAccess(); return RawData.GetValue<ObjectId>(IDAuthorizationObjectProperty); }
		} 
		/// <summary>
		/// Setting ID.
		/// </summary>
		public ObjectId IDSetting
		{
			get { OnAccess(); return RawData.GetValue<ObjectId>(IDSettingProperty); }
		} 
		/// <summary>Setting value.</summary>
		public string Value
		{
			get { OnAccess(); return RawData.GetValue<string>(ValueProperty); }
		} 
		/// <summary>
		/// ProjectContent ID
		/// </summary>
		public ObjectId IDProjectContent
		{
			get { OnAccess(); return RawData.GetValue<ObjectId>(IDProjectContentProperty); }
		} 
		/// <summary>Repository content state of the Setting Value</summary>
		public int ProjectContentState
		{
			// Unlike the live object, this returns the raw stored int and does not cast it to
			// ProjectContentState.
			get { OnAccess(); return RawData.GetValue<int>(ProjectContentStateProperty); }
		} 
		/// <summary>Content is protected or not.</summary>
		public bool IsProjectContentProtected
		{
			get { OnAccess(); return RawData.GetValue<bool>(IsProjectContentProtectedProperty); }
		} 
		/// <summary>Private data members for properties (identifiers and ordinal positions)</summary>
		private static readonly PropertyDescriptor IDProjectOrModelProperty = new PropertyDescriptor("IDProjectOrModel", 1, false, 0);
		/// <summary>
		/// These private descriptors mirror the public ones on ApplicationPlanningUserSetting. If a
		/// name or ordinal changes there, it must change here too, or history reads will use the
		/// wrong slot.
		/// </summary>
		private static readonly PropertyDescriptor IDAuthorizationObjectProperty = new PropertyDescriptor("IDAuthorizationObject", 2, true, 0);
		private static readonly PropertyDescriptor IDSettingProperty = new PropertyDescriptor("IDSetting", 3, false, 0);
		private static readonly PropertyDescriptor ValueProperty = new PropertyDescriptor("Value", 4, true, 2000);
		private static readonly PropertyDescriptor IDProjectContentProperty = new PropertyDescriptor("IDProjectContent", 5, true, 0);
		private static readonly PropertyDescriptor ProjectContentStateProperty = new PropertyDescriptor("ProjectContentState", 6, false, 0);
		private static readonly PropertyDescriptor IsProjectContentProtectedProperty = new PropertyDescriptor("IsProjectContentProtected", 7, false, 0);
	}
		
} 
