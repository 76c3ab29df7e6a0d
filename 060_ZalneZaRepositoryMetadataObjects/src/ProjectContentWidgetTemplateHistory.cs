using System;

using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{
	#region ProjectContentWidgetTemplateHistory
	
	/// <summary>
	/// Helps to access the history version of the metadata object instance which was passed in.
	/// </summary>
	public class ProjectContentWidgetTemplateHistory : HistoryBase
	{
		#region Constructors

		internal ProjectContentWidgetTemplateHistory(DataObjectBase parent)
			: base(parent)
		{
		}

		#endregion

		#region Property Getters

		/// <summary>
		/// Gets the identifier of the parent project content connection
		/// </summary>
		public ObjectId IDProjectContentConnection
		{
			get
			{
				// Every getter calls OnAccess before reading RawData, so any preparation done by
				// the base class happens before the value is read.
				OnAccess();
				// RawData.GetValue<ObjectId> reads the history array and throws if that data is
				// not loaded or the stored type is not ObjectId; a null or DBNull entry returns
				// default.
				return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectContentWidgetTemplate.Properties.IDProjectContentConnection);
			}
		}

		/// <summary>
		/// Gets the WidgetType property
		/// </summary>
		public String WidgetType
		{
			get
			{
				OnAccess();
				// A stored string of null or DBNull comes back as null, not as an empty string.
				return RawData.GetValue<String>(ObjectDescriptors.ProjectContentWidgetTemplate.Properties.WidgetType);
			}
		}

		/// <summary>
		/// Gets the identifier of the caption shared string related to this property
		/// </summary>
		public ObjectId IDCaptionProjectSharedString
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectContentWidgetTemplate.Properties.IDCaptionProjectSharedString);
			}
		}

		/// <summary>
		/// Gets the identifier of the description shared string related to this property
		/// </summary>
		public ObjectId IDDescProjectSharedString
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectContentWidgetTemplate.Properties.IDDescProjectSharedString);
			}
		}

		/// <summary>
		/// Gets the identifier of the xml configuration definition of this widget type. This has to be specified for the
		/// widget type you want to use
		/// </summary>
		public ObjectId IDXMLConfigurationDefinition
		{
			get
			{
				// The history value can differ from the value the current object holds for this
				// definition id.
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectContentWidgetTemplate.Properties.IDXMLConfigurationDefinition);
			}
		}

		/// <summary>
		/// Gets the Properties property
		/// </summary>
		public String Properties
		{
			get
			{
				OnAccess();
				// The property descriptors come from
				// ObjectDescriptors.ProjectContentWidgetTemplate, so they index the same array
				// layout as the current object.
				return RawData.GetValue<String>(ObjectDescriptors.ProjectContentWidgetTemplate.Properties.Properties);
			}
		}

		/// <summary>
		/// Gets the XMLConfiguration property
		/// </summary>
		public String XMLConfiguration
		{
			get
			{
				OnAccess();
				return RawData.GetValue<String>(ObjectDescriptors.ProjectContentWidgetTemplate.Properties.XMLConfiguration);
			}
		}

		#endregion
	}
	#endregion ProjectContentWidgetTemplateHistory
}
