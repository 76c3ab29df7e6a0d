using System.Linq.Expressions;
using System.Data;
using ZalneZa.Repository.Common;
using Common = ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;

using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.Metadata.ContentPackages;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Resources;

using T = ZalneZa.Repository.Metadata.Objects;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// ProjectCalculationHistory object implementation
	/// </summary>
	public class ProjectCalculationHistory : HistoryBase
	{
		#region Construction
		
		/// <summary>
		/// Internal constructor - can only be created by repository application and metadata
		/// </summary>
		internal ProjectCalculationHistory(DataObjectBase parent) : base(parent)
		{
		}
		
		#endregion
		
		#region Properties
		
		/// <summary>
		/// Gets IDProjectAlias property value
		/// </summary>
		public ObjectId IDProjectAlias
		{
			// Every getter calls OnAccess before reading, so the history row is ready first;
			// reading RawData directly would skip that step.
			get 
			{
				OnAccess(); 
				// History fields use the ProjectCalculation property descriptors, so a history row
				// has the same layout as the live object.
				return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectCalculation.Properties.IDProjectAlias);
			}
		}
		
		/// <summary>
		/// Gets Name property value
		/// </summary>
		public string Name
		{
			get 
			{
				OnAccess(); 
				return RawData.GetValue<string>(ObjectDescriptors.ProjectCalculation.Properties.Name);
			}
		}
		
		/// <summary>
		/// Gets Description property value
		/// </summary>
		public string Description
		{
			get 
			{
				OnAccess(); 
				return RawData.GetValue<string>(ObjectDescriptors.ProjectCalculation.Properties.Description);
			}
		}
		
		/// <summary>
		/// Gets IDXMLDefinition property value
		/// </summary>
		public ObjectId IDXMLDefinition
		{
			get 
			{
				OnAccess(); 
				return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectCalculation.Properties.IDXMLDefinition);
			}
		}
		
		/// <summary>
		/// Gets OwnerID property value
		/// </summary>
		public string OwnerID
		{
			get 
			{
				OnAccess(); 
				return RawData.GetValue<string>(ObjectDescriptors.ProjectCalculation.Properties.OwnerID);
			}
		}
		
		/// <summary>
		/// Gets IDProject property value
		/// </summary>
		public ObjectId IDProject
		{
			get 
			{
				OnAccess(); 
				return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectCalculation.Properties.IDProject);
			}
		}
		
		/// <summary>
		/// Gets OldName property value
		/// </summary>
		public string OldName
		{
			get 
			{
				OnAccess(); 
				return RawData.GetValue<string>(ObjectDescriptors.ProjectCalculation.Properties.OldName);
			}
		}
		
		/// <summary>
		/// Gets IDProjectContent property value
		/// </summary>
		public ObjectId IDProjectContent
		{
			get 
			{
				OnAccess(); 
				return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectCalculation.Properties.IDProjectContent);
			}
		}
		
		/// <summary>
		/// Gets ProjectContentState property value
		/// </summary>
		public int ProjectContentState
		{
			get 
			{
				OnAccess(); 
				// Returned as a raw int, unlike ProjectCalculation, which casts it to the
				// ProjectContentState enum.
				return RawData.GetValue<int>(ObjectDescriptors.ProjectCalculation.Properties.ProjectContentState);
			}
		}
		
		/// <summary>
		/// Gets IsProjectContentProtected property value
		/// </summary>
		public bool IsProjectContentProtected
		{
			get 
			{
				OnAccess(); 
				return RawData.GetValue<bool>(ObjectDescriptors.ProjectCalculation.Properties.IsProjectContentProtected);
			}
		}
		
		/// <summary>
		/// Gets XML property value
		/// </summary>
		public string XML
		{
			get 
			{
				OnAccess(); 
				return RawData.GetValue<string>(ObjectDescriptors.ProjectCalculation.Properties.XML);
			}
		}
		
		#endregion
	}
}
