using System;
using System.Linq;

using ZalneZa.Repository.Resources;

using ZalneZa.Common;
using ZalneZa.Common.Validation;

using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;

using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

using ZalneZa.Repository.Metadata.Exceptions;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Represents individual row of H-type objects originating from ProjectContentConnectionSetting.
	/// </summary>
    public class ProjectContentConnectionSettingHistory : HistoryBase
    {
		/// <summary>
		/// Initializes a new instance of the <see cref="ProjectContentConnectionSettingHistory"/> class.
		/// </summary>
		/// <param name="parent">The parent object of this collection.</param>
		internal ProjectContentConnectionSettingHistory(DataObjectBase parent) : base(parent) { }
		/// <summary>
        /// Gets the IDProjectContentConnection property of this object.
        /// </summary>
        /// <value>DataType: guid</value>
        public ObjectId IDProjectContentConnection { get { OnAccess(); return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectContentConnectionSetting.Properties.IDProjectContentConnection); }}
		/// <summary>
        /// Gets the IDRoleOrAuthorization property of this object.
        /// </summary>
        /// <value>DataType: guid</value>
        public ObjectId IDRoleOrAuthorization { get { OnAccess(); return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectContentConnectionSetting.Properties.IDRoleOrAuthorization); }}
		/// <summary>
        /// Gets the AutoConnect property of this object.
        /// </summary>
        /// <value>DataType: boolean</value>
        public Boolean AutoConnect { get { OnAccess(); return RawData.GetValue<Boolean>(ObjectDescriptors.ProjectContentConnectionSetting.Properties.AutoConnect); }}
		/// <summary>
        /// Gets the LanguageID property of this object.
        /// </summary>
        /// <value>DataType: integer, AllowsNulls: false</value>
        public Int32 LanguageID { get { OnAccess(); return RawData.GetValue<Int32>(ObjectDescriptors.ProjectContentConnectionSetting.Properties.LanguageID); }}
		/// <summary>
        /// Gets the ChildOrder property of this object.
        /// </summary>
        /// <value>DataType: double</value>
        public Double ChildOrder { get { OnAccess(); return RawData.GetValue<Double>(ObjectDescriptors.ProjectContentConnectionSetting.Properties.ChildOrder); }}
		/// <summary>
        /// Gets the UserName property of this object.
        /// </summary>
        /// <value>DataType: string, ValueMaxLength: 500, ValueMinLength: 0</value>
        public String UserName { get { OnAccess(); return RawData.GetValue<String>(ObjectDescriptors.ProjectContentConnectionSetting.Properties.UserName); }}
		/// <summary>
        /// Gets the Password property of this object.
        /// </summary>
        /// <value>DataType: string, ValueMaxLength: 500, ValueMinLength: 0</value>
        public String Password { get { OnAccess(); return RawData.GetValue<String>(ObjectDescriptors.ProjectContentConnectionSetting.Properties.Password); }}
		/// <summary>
        /// Gets the IDDatabaseAuthenticationType property of this object.
        /// </summary>
        /// <value>DataType: guid</value>
        public ObjectId IDDatabaseAuthenticationType { get { OnAccess(); return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectContentConnectionSetting.Properties.IDDatabaseAuthenticationType); }}
		/// <summary>
        /// Gets the IDXMLConfigurationDefinition property of this object.
        /// </summary>
        /// <value>DataType: guid</value>
        public ObjectId IDXMLConfigurationDefinition { get { OnAccess(); return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectContentConnectionSetting.Properties.IDXMLConfigurationDefinition); }}
		/// <summary>
        /// Gets the IDProjectContent property of this object.
        /// </summary>
        /// <value>DataType: guid</value>
        public ObjectId IDProjectContent { get { OnAccess(); return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectContentConnectionSetting.Properties.IDProjectContent); }}
		/// <summary>
        /// Gets the ProjectContentState property of this object.
        /// </summary>
        /// <value>DataType: integer</value>
        public Int32 ProjectContentState { get { OnAccess(); return RawData.GetValue<Int32>(ObjectDescriptors.ProjectContentConnectionSetting.Properties.ProjectContentState); }}
		/// <summary>
        /// Gets the IsProjectContentProtected property of this object.
        /// </summary>
        /// <value>DataType: boolean</value>
        public Boolean IsProjectContentProtected { get { OnAccess(); return RawData.GetValue<Boolean>(ObjectDescriptors.ProjectContentConnectionSetting.Properties.IsProjectContentProtected); }}
		/// <summary>
        /// Gets the XMLConfiguration property of this object.
        /// </summary>
        /// <value>DataType: string, ValueMaxLength: 32000, ValueMinLength: 0</value>
        public String XMLConfiguration { get { OnAccess(); return RawData.GetValue<String>(ObjectDescriptors.ProjectContentConnectionSetting.Properties.XMLConfiguration); }}
	}
}
