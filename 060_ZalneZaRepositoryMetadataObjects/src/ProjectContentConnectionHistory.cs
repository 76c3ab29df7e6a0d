/*
 * Gives a read-only view of a ProjectContentConnection record's earlier states: the collection
 * class builds each history entry through the repository factory, and each entry reads its values
 * from RawData. Every property has only a getter, keyed by the ProjectContentConnection property
 * descriptors, so an entry reads fields with the same descriptors the live connection uses. Each
 * getter calls OnAccess before reading RawData.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using System;

namespace ZalneZa.Repository.Metadata.Objects
{
    //
    // Version History
    //


	public class ProjectContentConnectionHistories : HistoryCollectionBase<ProjectContentConnectionHistory>
	{
		/// <summary>
		/// The base history collection gets its entries from this override, so the factory, not the
		/// collection, decides the concrete entry type.
		/// </summary>
		protected override ProjectContentConnectionHistory CreateHistory()
		{
			// Passes the repository and this collection's Parent, so entries built here are tied
			// to the same parent object.
			return Repository.Factory.CreateProjectContentConnectionHistory(Repository, Parent);
		}
	}
    
	
	public class ProjectContentConnectionHistory : HistoryBase
	{
		/// <summary>
		/// The constructor is internal, so entries can only be created inside this assembly, for
		/// example by the repository factory.
		/// </summary>
		internal ProjectContentConnectionHistory(DataObjectBase parent) : base(parent) { }

		
		/// <summary>
		/// IDProject
		/// </summary>
		public ObjectId IDProject {
			get {
			   // Every getter calls OnAccess before touching RawData; a new property should keep
			   // that order rather than read RawData directly.
			   OnAccess();
	           return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectContentConnection.Properties.IDProject);
			}
		}
	
		/// <summary>
		/// IDContentProvider
		/// </summary>
		public ObjectId IDContentProvider {
			get {
			   OnAccess();
	           return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectContentConnection.Properties.IDContentProvider);
			}
		}
	
		/// <summary>
		/// ConnectionType
		/// </summary>
		public string ConnectionType {
			get {
			   OnAccess();
	           return RawData.GetValue<string>(ObjectDescriptors.ProjectContentConnection.Properties.ConnectionType);
			}
		}
	
		/// <summary>
		/// IDNameProjectSharedString
		/// </summary>
		public ObjectId IDNameProjectSharedString {
			get {
			   OnAccess();
	           return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectContentConnection.Properties.IDNameProjectSharedString);
			}
		}
	
		/// <summary>
		/// IDDescProjectSharedString
		/// </summary>
		public ObjectId IDDescProjectSharedString {
			get {
			   OnAccess();
	           return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectContentConnection.Properties.IDDescProjectSharedString);
			}
		}
	
		/// <summary>
		/// IDIconProjectSharedMedium
		/// </summary>
		public ObjectId IDIconProjectSharedMedium {
			get {
			   OnAccess();
	           return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectContentConnection.Properties.IDIconProjectSharedMedium);
			}
		}
	
		/// <summary>
		/// IDXMLConfigurationDefinition
		/// </summary>
		public ObjectId IDXMLConfigurationDefinition {
			get {
			   OnAccess();
	           return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectContentConnection.Properties.IDXMLConfigurationDefinition);
			}
		}
	
		/// <summary>
		/// Name
		/// </summary>
		public string Name {
			get {
			   OnAccess();
	           return RawData.GetValue<string>(ObjectDescriptors.ProjectContentConnection.Properties.Name);
			}
		}
	
		/// <summary>
		/// IDProjectContent
		/// </summary>
		public ObjectId IDProjectContent {
			get {
			   OnAccess();
	           return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectContentConnection.Properties.IDProjectContent);
			}
		}
	
		/// <summary>
		/// ProjectContentState
		/// </summary>
		public int ProjectContentState {
			get {
			   OnAccess();
	           // The stored integer is returned as it is, with no mapping to named states.
	           return RawData.GetValue<int>(ObjectDescriptors.ProjectContentConnection.Properties.ProjectContentState);
			}
		}
	
		/// <summary>
		/// IsProjectContentProtected
		/// </summary>
		public bool IsProjectContentProtected {
			get {
			   OnAccess();
	           return RawData.GetValue<bool>(ObjectDescriptors.ProjectContentConnection.Properties.IsProjectContentProtected);
			}
		}
	
		/// <summary>
		/// XMLConfiguration
		/// </summary>
		public string XMLConfiguration {
			get {
			   OnAccess();
	           // This holds the configuration text itself, while IDXMLConfigurationDefinition
	           // above holds only an id.
	           return RawData.GetValue<string>(ObjectDescriptors.ProjectContentConnection.Properties.XMLConfiguration);
			}
		}
	
	}
}
