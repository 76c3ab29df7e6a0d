/*
 * Exposes the values of a database provider type history record as read-only properties. Each
 * getter calls OnAccess first and then reads RawData using the slots of
 * DatabaseProviderType.ObjectType, so the history record and the live object share one property
 * layout. Unlike the live object, references are returned as raw ids rather than resolved objects,
 * and ProjectContentState comes back as the stored int, not the enum.
 */
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Security.Principal;
using ZalneZa.Common;
using ZalneZa.Common.Collections;
using ZalneZa.Common.Security;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
	public class DatabaseProviderTypeHistory : HistoryBase
	{
		/// <summary>
		/// Only this assembly constructs it, passing the parent data object on to HistoryBase.
		/// </summary>
		internal DatabaseProviderTypeHistory(DataObjectBase parent) : base(parent) {}
		#region member properties	
				
		public ObjectId IDProject
		{
			get
			{
				// OnAccess is called before every read in this class, so no value is taken from
				// RawData until it has run.
				OnAccess();
				return RawData.GetValue<ObjectId>(DatabaseProviderType.ObjectType.Properties.IDProject);
			}
		}
				
				
		public ObjectId IDDatabaseProvider
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(DatabaseProviderType.ObjectType.Properties.IDDatabaseProvider);
			}
		}
				
		public string Name
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(DatabaseProviderType.ObjectType.Properties.Name);	
			}
		}
				
		public string Caption
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(DatabaseProviderType.ObjectType.Properties.Caption);	
			}
		}
				
		public string Description
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(DatabaseProviderType.ObjectType.Properties.Description);	
			}
		}
				
		public string TestQuery
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(DatabaseProviderType.ObjectType.Properties.TestQuery);	
			}
		}
		#region public references properties
		
		/// <summary>
		/// Returned as a raw id; unlike the live ProjectContent property, no lookup is made.
		/// </summary>
		public ObjectId IDProjectContent
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(DatabaseProviderType.ObjectType.Properties.IDProjectContent);
			}
		}
		#endregion
		#region public primitive properties
				
		/// <summary>
		/// Returned as the stored int, without the cast to ProjectContentState that the live object
		/// applies.
		/// </summary>
		public int ProjectContentState
		{
			get
			{
				OnAccess();
				return RawData.GetValue<int>(DatabaseProviderType.ObjectType.Properties.ProjectContentState);	
			}
		}
				
		public bool IsProjectContentProtected
		{
			get
			{
				OnAccess();
				return RawData.GetValue<bool>(DatabaseProviderType.ObjectType.Properties.IsProjectContentProtected);	
			}
		}
		#endregion
		#endregion
	}
}
