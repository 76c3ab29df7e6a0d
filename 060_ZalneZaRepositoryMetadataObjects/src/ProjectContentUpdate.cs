/*
 * Records one update of a project content: its time, content version, update type, description and
 * creator. The object is parented by IDProjectContent, so changing that id re-parents it at once.
 * Public setters validate each value against the ObjectType descriptor before storing it. The
 * object is identified by its content version, which defaults to an empty string.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
	using System;
	using System.Collections;
	using ZalneZa.Common;
	using ZalneZa.Repository.Common.Metadata;
	using ZalneZa.Repository.Contracts.DataContracts;

	/// <summary>
	/// One update of a project content: when, to which content version, of which type and by whom.
	/// </summary>
	public class ProjectContentUpdate : DataObjectBase
	{
		protected internal ProjectContentUpdate()
		{
		}

		public override string IdentificationName
		{
			// Identification uses the content version, so a new update with no version set is
			// identified by an empty string.
			get { return GetValue<string>(ObjectType.Properties.ContentVersion); }
		}

		public override ObjectDescriptor GetObjectType()
		{
			return ObjectType;
		}

		internal override int InitialCapacity
		{
			get { return 7; }
		}

		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			// A null parent always counts as a match; otherwise the parent must have the content
			// id as the given user sees it.
			return parentObject == null || parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProjectContent);
		}

		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProjectContent));
		}

		internal override void InitializeDefaultValues(ArrayList data)
		{
			// Only the content version gets a default; every other slot keeps what the caller put
			// in the list.
			data[ObjectType.Properties.ContentVersion.Index] = string.Empty;
		}

		public ProjectContentUpdateHistories History
		{
			// Asks the factory for a new history collection on every access.
			get { return Repository.Factory.CreateProjectContentUpdateHistories(Repository, this); }
		}

		public ObjectId IDProjectContent
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectContent); }
			// Stores the id without validation, then re-parents the update under the new content.
			internal set
			{
				SetValue(ObjectType.Properties.IDProjectContent, value);
				OnObjectParentChanged(CurrentUser);
			}
		}

		public DateTime UpdateTime
		{
			get { return GetValue<DateTime>(ObjectType.Properties.UpdateTime); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.UpdateTime, value, "UpdateTime");
				SetValue(ObjectType.Properties.UpdateTime, value);
			}
		}

		public string ContentVersion
		{
			get { return GetValue<string>(ObjectType.Properties.ContentVersion); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.ContentVersion, value, "ContentVersion");
				SetValue(ObjectType.Properties.ContentVersion, value);
			}
		}

		/// <summary>
		/// Stored and returned as a plain int, validated against its descriptor property on set.
		/// </summary>
		public int UpdateType
		{
			get { return GetValue<int>(ObjectType.Properties.UpdateType); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.UpdateType, value, "UpdateType");
				SetValue(ObjectType.Properties.UpdateType, value);
			}
		}

		public string Description
		{
			get { return GetValue<string>(ObjectType.Properties.Description); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Description, value, "Description");
				SetValue(ObjectType.Properties.Description, value);
			}
		}

		public string CreatedBy
		{
			get { return GetValue<string>(ObjectType.Properties.CreatedBy); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.CreatedBy, value, "CreatedBy");
				SetValue(ObjectType.Properties.CreatedBy, value);
			}
		}

		public ProjectContent ProjectContent
		{
			// Resolved from IDProjectContent on every access, with no cached reference.
			get { return ProjectContents.GetOrSelect(Repository, IDProjectContent); }
		}

		/// <summary>
		/// Descriptor shared by all instances; its properties supply the keys used by every getter,
		/// setter and default above.
		/// </summary>
		public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ProjectContentUpdate ObjectType = ObjectDescriptors.ProjectContentUpdate;
	}
}
