namespace ZalneZa.Repository.Metadata.Objects {
    using System;
    using System.Data;
    using ZalneZa.Common;
    using ZalneZa.Common.Xml;
    using ZalneZa.Repository.Common;
    using ZalneZa.Repository.Common.Exceptions;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Contracts;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Resources;
	
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RepositoryCodeGenerator", "3.11.002.00143")]

	public class DashboardWidgetHistory : HistoryBase
	{	
		#region Constructors												

		internal DashboardWidgetHistory (DataObjectBase parent): base(parent)
		{
		}
		
		#endregion		
		#region Properties
		#region IDDashboard

		/// <summary>
		/// The value of the property IDDashboard on the historized version.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("RepositoryCodeGenerator", "3.11.002.00143")]
		public ObjectId IDDashboard
		{
			get 
			{
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.DashboardWidget.Properties.IDDashboard);
			}
		}
		#endregion

		#region WidgetType

		/// <summary>
		/// The value of the property WidgetType on the historized version.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("RepositoryCodeGenerator", "3.11.002.00143")]
		public string WidgetType
		{
			get 
			{
                OnAccess();
                return RawData.GetValue<String>(ObjectDescriptors.DashboardWidget.Properties.WidgetType);
			}
		}
		#endregion

		#region IDCaptionProjectSharedString

		/// <summary>
		/// The value of the property IDCaptionProjectSharedString on the historized version.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("RepositoryCodeGenerator", "3.11.002.00143")]
		public ObjectId IDCaptionProjectSharedString
		{
			get 
			{
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.DashboardWidget.Properties.IDCaptionProjectSharedString);
			}
		}
		#endregion

		#region IDProjectContentConnection

		/// <summary>
		/// The value of the property IDProjectContentConnection on the historized version.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("RepositoryCodeGenerator", "3.11.002.00143")]
		public ObjectId IDProjectContentConnection
		{
			get 
			{
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.DashboardWidget.Properties.IDProjectContentConnection);
			}
		}
		#endregion

		#region IDXMLConfigurationDefinition

		/// <summary>
		/// The value of the property IDXMLConfigurationDefinition on the historized version.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("RepositoryCodeGenerator", "3.11.002.00143")]
		public ObjectId IDXMLConfigurationDefinition
		{
			get 
			{
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.DashboardWidget.Properties.IDXMLConfigurationDefinition);
			}
		}
		#endregion

		#region IDDescProjectSharedString

		/// <summary>
		/// The value of the property IDDescProjectSharedString on the historized version.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("RepositoryCodeGenerator", "3.11.002.00143")]
		public ObjectId IDDescProjectSharedString
		{
			get 
			{
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.DashboardWidget.Properties.IDDescProjectSharedString);
			}
		}
		#endregion

		#region IDXMLParametersDefinition

		/// <summary>
		/// The value of the property IDXMLParametersDefinition on the historized version.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("RepositoryCodeGenerator", "3.11.002.00143")]
		public ObjectId IDXMLParametersDefinition
		{
			get 
			{
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.DashboardWidget.Properties.IDXMLParametersDefinition);
			}
		}
		#endregion

		#region IDProjectContent

		/// <summary>
		/// The value of the property IDProjectContent on the historized version.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("RepositoryCodeGenerator", "3.11.002.00143")]
		public ObjectId IDProjectContent
		{
			get 
			{
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.DashboardWidget.Properties.IDProjectContent);
			}
		}
		#endregion

		#region ProjectContentState

		/// <summary>
		/// The value of the property ProjectContentState on the historized version.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("RepositoryCodeGenerator", "3.11.002.00143")]
		public int ProjectContentState
		{
			get 
			{
                OnAccess();
                return RawData.GetValue<Int32>(ObjectDescriptors.DashboardWidget.Properties.ProjectContentState);
			}
		}
		#endregion

		#region IsProjectContentProtected

		/// <summary>
		/// The value of the property IsProjectContentProtected on the historized version.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("RepositoryCodeGenerator", "3.11.002.00143")]
		public bool IsProjectContentProtected
		{
			get 
			{
                OnAccess();
                return RawData.GetValue<Boolean>(ObjectDescriptors.DashboardWidget.Properties.IsProjectContentProtected);
			}
		}
		#endregion

		#region XMLConfiguration

		/// <summary>
		/// The value of the property XMLConfiguration on the historized version.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("RepositoryCodeGenerator", "3.11.002.00143")]
		public string XMLConfiguration
		{
			get 
			{
                OnAccess();
                return RawData.GetValue<String>(ObjectDescriptors.DashboardWidget.Properties.XMLConfiguration);
			}
		}
		#endregion

		#region XMLParameters

		/// <summary>
		/// The value of the property XMLParameters on the historized version.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("RepositoryCodeGenerator", "3.11.002.00143")]
		public string XMLParameters
		{
			get 
			{
                OnAccess();
                return RawData.GetValue<String>(ObjectDescriptors.DashboardWidget.Properties.XMLParameters);
			}
		}
		#endregion
		#endregion
	}
}
