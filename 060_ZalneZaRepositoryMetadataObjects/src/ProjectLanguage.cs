using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Common.Utils;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Common;
using ZalneZa.Log;
using ZalneZa.Common.Utils;
using System.Globalization;
#pragma warning disable 1591

namespace ZalneZa.Repository.Metadata.Objects
{
	// TYPE c_ProjectLanguage
	public class ProjectLanguage : DataObjectBase
	{
        
        #region Culture Info
        
        private System.Globalization.CultureInfo _culture;
        public System.Globalization.CultureInfo CultureInfo
        {
            get
            {
                // The cached culture is reused only while its name still equals the stored
                // Culture; changing Culture forces a new lookup.
                if (_culture == null || _culture.Name != Culture)
                {
                    // SafeFind may give null for an unknown culture name; Lcid then returns -1.
                    _culture = ZalneZa.Common.Utils.CultureHelper.SafeFind(Culture);
                }
                return _culture;
            }
        }

        /// <summary>
        /// Returns the lcid of the language as defined by <see cref="System.Globalization.CultureInfo.LCID"/>.
        /// </summary>
        /// <remarks>
        /// If the language is unknown -1 is returned.
        /// </remarks>
        public int Lcid
        {
            get
            {
                CultureInfo cultureInfo = CultureInfo;
                // For example, an unknown culture gives -1 instead of an exception.
                return cultureInfo != null ?  cultureInfo.LCID : -1;
            }
        }

        #endregion


        #region ProjectLanguageSetting
        [Obsolete]
        public ProjectLanguageSetting ProjectLanguageSettingSafe
        {
            // Same value as ProjectLanguageSetting; kept only as an alias.
            get { return ProjectLanguageSetting; }
        }
        #endregion
		#region Constructors
        /// <summary>
        /// Do not remove this constructor. It is also used by reflection to create instances of this class
        /// </summary>
        protected internal ProjectLanguage()
        {
        }
		#endregion // Constructors

		#region Interface implementations
		public override string IdentificationName { get { return GetValue<string>(ObjectType.Properties.Name); } }
		#endregion // Interface implementations

		#region Overridden members
		public override ObjectDescriptor GetObjectType()
		{
			return ObjectType;
		}

		// this is a type independend property used when a new object of this
		// type is constructed to reserve memory in the object data structure
		// Set it to the real number of properties of this object
		internal override int InitialCapacity
		{
			// Raw property slots reserved for a new instance; keep it in step with the properties
			// this type uses.
			get { return 10; }
		}




		// This function frees the memory allocated by child collections, e.g. IndicatorChartItems.
		// You don't have to override this if this object doesn't contain collections
		internal override void Cleanup()
		{
			// A language owns no child collections, so only the raw data is cleared.
			RawData.Invalidate();
		}

		// sets the "Invalid" flag on all child collections the code will take care that they are resynchronized when needed
		// Call with recursive = true from <ObjectType>.GetList or AddToCollections to pass information about previous object operation
		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
		}
        
		/// <summary>
        /// UNLOADS the child objects of the unchanged lazy property
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties()
        {
        }

	    // called on the parent instance when an object was added
		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
			// A language has no children, so the notification is read and not used.
			ObjectDescriptor objectType = notification.ObjectTypePacket.Unwrap();
			
		}

		// called on the parent instance when an array of objects is added
		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
			
		}

		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			ObjectDescriptor objectType = dataObject.GetObjectType();

			
			// A language takes no child objects, so this is always false.
			return false;
		}

		internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
		{
			if (IsValid)
			{
				// The linked language setting is written before the language itself, even when
				// recursive is false; its failure stops this update.
				if (ProjectLanguageSetting != null)
				{
					if (!ProjectLanguageSetting.PerformUpdate(recursive, throwException, immediateCheckin))
					{
						return false;
					}
				}
				// The language row is written only when it is checked out or new.
				if (IsCheckedout || IsNew)
				{
					if (!UpdateData(throwException, immediateCheckin))
					{
						return false;
					}
				}
               
               
            }
			// An invalid language reports success without writing.
			return true;
		}
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            if (parentObject == null)
            {
                return true;
            }
            // The parent link is the stored project id, read for the given user.
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProject))
            {
                return true;
            }

            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProject));
        }

        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
        }

		#endregion  // Overridden members

		#region Navigation properties

		/// <summary>
		/// Access to the history table
		/// </summary>
		public ProjectLanguageHistories History => Repository.Factory.CreateProjectLanguageHistories(Repository, this);

		public ObjectId IDProject
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDProject); }
			// Unlike ModelingModelRole.ModelingModelID, this setter is public and tells parent
			// collections about the move.
			set
			{
				// It is usefull to have this validation step, because it raises an understandable exception.
				ValidatePropertyValue(ObjectType.Properties.IDProject, value, "IDProject");
				SetValue(ObjectType.Properties.IDProject, value);
			    OnObjectParentChanged(CurrentUser);
            }
		}

		/// <summary>
		/// Parent: Project
		/// </summary>
		public Project Project
		{
			get
			{
				ObjectId key = GetValue<ObjectId>(ObjectType.Properties.IDProject);

				// No empty check; the stored id, even null, goes straight to the project lookup.
				return Projects.GetOrSelect(Repository, key);
			}
		}
		#endregion
		#region Child collections

		#endregion // Child collections

		#region Simple properties

		public string Name
		{
			get{ return GetValue<string>(ObjectType.Properties.Name); }
			set
			{
				// It is usefull to have this validation step, because it raises an understandable exception.
				ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");
				SetValue(ObjectType.Properties.Name, value);
			}
		}

		public string Description
		{
			get{ return GetValue<string>(ObjectType.Properties.Description); }
			set
			{
				// It is usefull to have this validation step, because it raises an understandable exception.
				ValidatePropertyValue(ObjectType.Properties.Description, value, "Description");
				SetValue(ObjectType.Properties.Description, value);
			}
		}

		/// <summary>
		/// Content packages and CultureInfo both key on this string, so renaming it changes how an
		/// import matches the language.
		/// </summary>
		public string Culture
		{
			get{ return GetValue<string>(ObjectType.Properties.Culture); }
			set
			{
				// It is usefull to have this validation step, because it raises an understandable exception.
				ValidatePropertyValue(ObjectType.Properties.Culture, value, "Culture");
				SetValue(ObjectType.Properties.Culture, value);
			}
		}

		public string Value
		{
			get{ return GetValue<string>(ObjectType.Properties.Value); }
			set
			{
				// It is usefull to have this validation step, because it raises an understandable exception.
				ValidatePropertyValue(ObjectType.Properties.Value, value, "Value");
				SetValue(ObjectType.Properties.Value, value);
			}
		}


        public ObjectId ProjectLanguageSettingID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectLanguageSetting); }
            internal set { SetValue(ObjectType.Properties.IDProjectLanguageSetting, value); }
        }

        /// <summary>
        /// Navigates to parent object. Can navigate to the following objects: ProjectLanguageSetting
        /// </summary>
        public ProjectLanguageSetting ProjectLanguageSetting
        {
            get
            {
                return ProjectLanguageSettings.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectLanguageSetting));
            }

            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectLanguageSetting, value, "ProjectLanguageSetting");
                // Assigning null clears the setting link.
                ObjectId id = value != null ? value.Id : null;
                SetValue(ObjectType.Properties.IDProjectLanguageSetting, id);
            }
        }
		public ProjectContentState ProjectContentState
		{
			get{ return (ProjectContentState) GetValue<int>(ObjectType.Properties.ProjectContentState); }
			set
			{
				// It is usefull to have this validation step, because it raises an understandable exception.
				ValidatePropertyValue<int>(ObjectType.Properties.ProjectContentState, (int)value, "ProjectContentState");
				SetValue(ObjectType.Properties.ProjectContentState, (int)value);
			}
		}
        public ObjectId ProjectContentID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectContent); }
            internal set { SetValue(ObjectType.Properties.IDProjectContent, value); }
        }

        /// <summary>
        /// Navigates to parent object. Can navigate to the following objects: ProjectContent
        /// </summary>
        public ProjectContent ProjectContent
        {
            get
            {
                return ProjectContents.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectContent));
            }
    
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");
                // Assigning null clears the content package link.
                ObjectId id = value != null ? value.Id : null;
                SetValue(ObjectType.Properties.IDProjectContent, id);
            }
        }


		public bool IsProjectContentProtected
		{
			get{ return GetValue<bool>(ObjectType.Properties.IsProjectContentProtected); }
			set
			{
				// It is usefull to have this validation step, because it raises an understandable exception.
				ValidatePropertyValue<bool>(ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected");
				SetValue(ObjectType.Properties.IsProjectContentProtected, value);
			}
		}



		#endregion

        #region Content management

        internal override Metadata.ContentPackages.ContentObjectSetting ContentSetting
        {
            get
            {
                return new Metadata.ContentPackages.ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected);
            }
        }
        #endregion

		internal override void InitializeDefaultValues(ArrayList data)
		{
			data[ObjectType.Properties.Name.Index] = string.Empty;
			// Culture starts empty rather than null, so CultureInfo looks up an empty name instead
			// of null.
			data[ObjectType.Properties.Culture.Index] = string.Empty;
			data[ObjectType.Properties.ProjectContentState.Index] = 0;
			data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
		}
		#region Public static fields
        /// <summary>
        /// Use this as a first parameter this if you want it to point to this objectDescriptor
        /// </summary>
		public static readonly ObjectDescriptorClasses.ProjectLanguage ObjectType = ObjectDescriptors.ProjectLanguage;
		#endregion
		
	}
}
#pragma warning restore 1591
