using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Threading;
using ZalneZa.Common;
using ZalneZa.Common.Threading;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.ContentPackages;
using Svg;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Metadata.Exceptions;
using System.Collections.Generic;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>File object which represents graphics and media shared among projects.</summary>
    /// <remarks>
    /// This class represent a project shared media (project shared media object).
    /// It is a child of <see cref="Project"/> and parent of <see cref="ProjectSharedMediaHistory"/> objects.
    /// Use ProjectSharedMedia properties to manage a ProjectSharedMedia data and histories.
    /// </remarks>
    /// <seealso cref="ProjectSharedMediaHistory" />
    /// <seealso cref="ProjectSharedMediaHistories" />
    /// <seealso cref="ProjectSharedMedias" />
    /// <seealso cref="ProjectMediaType" />
    public class ProjectSharedMedia : DataObjectBase
    {
        /// <summary>Gets the same of <see cref="ProjectMediaType"/> but it doesn't require loading of additional project media type object.</summary>
        public ProjectSharedMediaImageType ImageType
        {
            get
            {
                // Without a filename the type is Unknown; this check also keeps FromFileExtension
                // from throwing on an empty name.
                if (string.IsNullOrWhiteSpace(Filename))
                {
                    return ProjectSharedMediaImageType.Unknown;
                }

                return ProjectSharedMediaHelper.FromFileExtension(Filename);
            }
        }

        /// <summary>Gets am image instance from the <see cref="ProjectSharedMedia.MediaStream" />.</summary>
        /// <remarks>
        /// This collection uses custom data mechanism for caching of image so if you want to dispose the <see cref="Image"/>
        /// you must remove the data from the <seealso cref="CustomData"/>  property by calling <see cref="CustomDataCollection{T}.ClearData"/>
        /// or call <see cref="GetImage"/> method instead of directly use of this property.
        /// </remarks>
        public IScopedValue<Image> Image
        {
            get
            {
                // Only Picture and Icon media produce an image; every other media type gives null
                // instead of an empty scoped value.
                if (ProjectMediaTypeEnum == EProjectMediaType.Picture ||
                    ProjectMediaTypeEnum == EProjectMediaType.Icon)
                {
                    // The image is created once and cached in custom data slot Image, and that
                    // slot is cleared whenever the data changes or is refreshed. Callers share the
                    // cached instance under a lock, so they must not dispose it directly.
                    return new LockedScopedValue<Image>(CustomData.GetData(
                        (int)CustomDataType.Image,
                        CreateImage),
                        true);
                }

                return null;
            }
        }


        /// <summary>Returns an image instance from the <see cref="ProjectSharedMedia.MediaStream" />.</summary>
        public Image GetImage()
        {
            // Unlike Image, this returns a new uncached instance on every call, which the caller
            // owns and must dispose.
            if (ProjectMediaTypeEnum == EProjectMediaType.Picture ||
                ProjectMediaTypeEnum == EProjectMediaType.Icon)
            {
                return CreateImage();
            }

            return null;
        }
        
        /// <summary>The number of custom data (see <see cref="DataObjectBase.CustomData"/>) reserved by this object type.</summary>
        protected internal override int CustomDataSize
        {
            // Must cover every CustomDataType value, because the Image slot index 0 has to fit in
            // one reserved slot.
            get
            {
                // The image.
                return 1;
            }
        }


        /// <summary>This method is called when some property of this object is changed.</summary>
        /// <param name="callType">The call type <see cref="OperationCallType.Async"/> or <see cref="OperationCallType.Sync"/>.</param>
        protected override void OnDataChanged(OperationCallType callType)
        {
            base.OnDataChanged(callType);

            // A synchronous change clears every slot before returning, so a getter called right
            // after the change cannot see a stale image. An asynchronous change only drops the
            // image slot.
            if (callType == OperationCallType.Sync)
            {
                // Call synchronously because ClearData method has to be called before return value from attribute getter
                CustomData.ClearAll();
                return;
            }

            CustomData.ClearData((int)CustomDataType.Image);
        }

        /// <summary>This method is called when object is refreshed.</summary>
        protected override void OnRefreshed()
        {
            base.OnRefreshed();
            // The ClearData is called only to free memory
            CustomData.ClearData((int)CustomDataType.Image);
        }

        /// <summary>
        /// The SVG branch is chosen by file extension, not by content, so SVG bytes saved under
        /// another extension go to System.Drawing and fail. Any failure, including null MediaStream
        /// or bad data, is swallowed and returns null.
        /// </summary>
        private Image CreateImage()
        {
#pragma warning disable
            try
            {
                var type = ProjectSharedMediaImageType.Unknown;
                if (!string.IsNullOrWhiteSpace(Filename))
                {
                    type = ProjectSharedMediaHelper.FromFileExtension(Filename);
                }

                if (type == ProjectSharedMediaImageType.Svg)
                {
                    // The thread culture is saved and then restored in finally, because the SVG
                    // parsing may change it on this thread.
                    var culture = Thread.CurrentThread.CurrentCulture;
                    try
                    {
                        using (Stream stream = new MemoryStream(MediaStream))
                        {
                            var document = SvgDocument.Open<SvgDocument>(stream);
                            return document.Draw();
                        }
                    }
                    finally
                    {
                        Thread.CurrentThread.CurrentCulture = culture;
                    }
                }

                // The MemoryStream is not disposed, because GDI+ requires the source stream to
                // stay open for the lifetime of the Image.
                return System.Drawing.Image.FromStream(new MemoryStream(MediaStream));
            }
            catch
            {
            }
#pragma warning restore

            return null;
        }

        #region Constructors

        /// <summary>
        /// Initializes an instance of ProjectSharedMedia.
        /// </summary>
        protected internal ProjectSharedMedia()
            : base()
        {
        }

        #endregion

        #region Type Information

        /// <summary>The identification name.</summary>
        /// <remarks>
        /// It is the description of object meaning that and the name of object
        /// can be used for objects identification (something or somebody is familiar with). The name can be any readable and
        /// understandable text (like displayed name or an object name).
        /// </remarks>
        public override string IdentificationName
        {
            get { return GetValue<string>(ObjectType.Properties.Name); }
        }
        #endregion

        #region ObjectType

        /// <summary>
        /// Gets metadata (description) from the object type suitable for object type.
        /// </summary>
        /// <returns>The object metadata.</returns>
        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        /// <summary> Object type. </summary>
        public static readonly ObjectDescriptorClasses.ProjectSharedMedia ObjectType = ObjectDescriptors.ProjectSharedMedia;

        #endregion

        #region DataObjectBase Implementation

        internal sealed override int InitialCapacity
        {
            get
            {
                // The initial data buffer holds 9 properties, and lazy storage is sized for one,
                // the MediaStream blob.
                return 9;
            }
        }

        internal sealed override int InitialLazyCapacity
        {
            get
            {
                return 1;
            }
        }

        /// <summary>This flag indicates if the name property has to be unique for whole root collection.</summary>
        /// <remarks>If the value is true then when the name is changed then exception is raised because of unique constraint.</remarks>
        protected override bool MakeNameUnique
        {
            get
            {
                // Name must be unique across the whole root collection, so renaming to a name that
                // already exists raises an exception.
                return true;
            }
        }

        internal sealed override void Cleanup()
        {
            RawData.Invalidate();
        }

        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
            /* Intentionally left empty */
        }

        protected override void FreeChildUnchangedLazyProperties()
        {
             /* Intentionally left empty */
        }

        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            // Unwrap the object descriptor packet from the notification.
            notification.ObjectTypePacket.Unwrap();
        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        }

        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            ObjectDescriptor objectType = dataObject.GetObjectType();

            // This object type accepts no child objects here, so false is always returned.
            return false;
        }

        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            if (IsValid)
            {
                // Only checked-out or new objects are written. Everything else counts as updated
                // and returns true.
                bool isCheckOutObjectCheckedIn = IsCheckedout || IsNew;

                if (isCheckOutObjectCheckedIn)
                {
                    if (!UpdateData(throwException, immediateCheckin))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // A null parent is treated as a match, so checks made without a parent never reject
            // the object.
            if (parentObject == null)
            {
                return true;
            }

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

        #endregion

        #region Children Management

        /// <summary>
        /// Gets the collection of child objects <see cref="ProjectSharedMediaHistory">histories</see>.
        /// </summary>
        /// <returns>The collection of objects.</returns>
        public ProjectSharedMediaHistories History
        {
            get
            {
                return Repository.Factory.CreateProjectSharedMediaHistories(Repository, this);
            }
        }
        #endregion

        #region Metadata Properties

        /// <summary>It is used as an identification name for the searching purposes.</summary>
        public string Name
        {
            get { return GetValue<string>(ObjectType.Properties.Name); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");
                SetValue(ObjectType.Properties.Name, value);
            }
        }

        /// <summary>The identification name.</summary>
        /// <remarks>
        /// It is the description of an object as human readable text used in reports print ups or in applications.
        /// The identification name can also be used as object identification (something or somebody is familiar with).
        /// </remarks>
        public string Description
        {
            get { return GetValue<string>(ObjectType.Properties.Description); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Description, value, "Description");
                SetValue(ObjectType.Properties.Description, value);
            }
        }

        /// <summary>Relation to project.</summary>
        /// <value>ID of project.</value>
        public ObjectId IDProject
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDProject);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.IDProject, value, "IDProject");
                SetValue(ObjectType.Properties.IDProject, value);
                // Need to be called explicitly because value of property was changed and not the parent.
                OnObjectParentChanged(CurrentUser);
            }
        }

        /// <summary>Relation to project.</summary>
        /// <value>Related project.</value>
        public Project Project
        {
            get
            {
                return Projects.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProject), true);
            }
        }

        /// <summary>Provides type of media file shared among projects. Definition is stored in an enum type.</summary>
        public EProjectMediaType ProjectMediaTypeEnum
        {
            get
            {
                var enumId = GetValue<ObjectId>(ObjectType.Properties.IDProjectMediaType);
                // A null id maps to Unknown; an empty but non-null id still goes to Convert.
                if (enumId != null)
                {
                    return ExtenderEProjectMediaType.Convert(enumId);
                }

                return EProjectMediaType.Unknown;
            }
            set
            {
                SetValue(ObjectType.Properties.IDProjectMediaType, value.Id());
                // Changing the media type can change which concrete class should represent this
                // object, so a new instance is created. Callers must switch to CurrentInstance.
                RecreatedInstance = RecreateInstance();
            }
        }


        /// <summary>Provides type of media file shared among projects.</summary>
        /// <remarks>
        /// This is not relationship property.
        /// In a case that the value of this property was changed then this instance of object is silently replaced by another instance
        /// of correct type. To obtain correct instance call <see cref="System.ComponentModel.ComponentObjectBase.CurrentInstance"/>
        /// property to get correct instance automatically.
        /// If there is not a very specific reason then do not use this property because this is some kind of IType-System simulation 
        /// only and you should always reference the object to properly used interface which represents some object type.
        /// Use this property only for special cases or for mixed code processing.
        /// </remarks>
        public ObjectId ProjectMediaTypeID
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDProjectMediaType);
            }
            internal set
            {
                SetValue(ObjectType.Properties.IDProjectMediaType, value);
            }
        }

        /// <summary>Provides type of media file shared among projects.</summary>
        /// <value>Project media type.</value>
        public ProjectMediaType ProjectMediaType
        {
            get
            {
                var objectId = GetValue<ObjectId>(ObjectType.Properties.IDProjectMediaType);
                // Unlike ProjectMediaTypeEnum, a missing type id throws here instead of returning
                // Unknown.
                if (ObjectId.IsNullOrEmpty(objectId))
                {
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "ProjectMediaType");
                }

                return ProjectMediaTypes.GetOrSelect(Repository, objectId, true);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectMediaType, value, "ProjectMediaType");
                SetValue(ObjectType.Properties.IDProjectMediaType, value.Id);
                RecreatedInstance = RecreateInstance();
            }
        }

        /// <summary>Filename under which the media file is saved.</summary>
        public string Filename
        {
            get { return GetValue<string>(ObjectType.Properties.Filename); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Filename, value, "Filename");
                SetValue(ObjectType.Properties.Filename, value);
            }
        }

        /// <summary>Defines that this project is part of a Project Content. This property is related to versioning.</summary>
        /// <remarks>Setting this to NULL value method MarkProjectContent() must be used instead.</remarks>
        public ObjectId ProjectContentID
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDProjectContent);
            }
            internal set
            {
                SetValue(ObjectType.Properties.IDProjectContent, value);
            }
        }

        /// <summary>Defines that this project is part of a Project Content. This property is related to versioning.</summary>
        /// <remarks>Setting this to NULL value method MarkProjectContent() must be used instead.</remarks>
        /// <value>Project content.</value>
        public ProjectContent ProjectContent
        {
            get
            {
                return ProjectContents.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectContent), true);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");
                // A null content is stored as a null id, which clears the link.
                ObjectId id = value != null ? value.Id : null;
                SetValue(ObjectType.Properties.IDProjectContent, id);
            }
        }

        /// <summary>Defines the state of the Project Content.</summary>
        /// <value>Any value equal to <see cref="ProjectContentState.ProjectContentAttribute"/> or <see cref="ProjectContentState.ConvertedProjectContentAttribute"/>.</value>
        public ProjectContentState ProjectContentState
        {
            get
            {
                return (ProjectContentState)GetValue<int>(ObjectType.Properties.ProjectContentState);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.ProjectContentState, (int)value, "ProjectContentState");
                SetValue(ObjectType.Properties.ProjectContentState, (int)value);
            }
        }

        /// <summary>If this property is set to TRUE, then the related Project can only be checked out exclusively and its status can only be changed to Work in progress even if it is a Release version.</summary>
        public bool IsProjectContentProtected
        {
            get { return GetValue<bool>(ObjectType.Properties.IsProjectContentProtected); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected");
                SetValue(ObjectType.Properties.IsProjectContentProtected, value);
            }
        }

        /// <summary>Binary data of shared media file.</summary>
        public Byte[] MediaStream
        {
            get { return GetValue<Byte[]>(ObjectType.Properties.MediaStream); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.MediaStream, value, "MediaStream");
                SetValue(ObjectType.Properties.MediaStream, value);
            }
        }

        #endregion
        
        #region Content Management

        internal override ContentObjectSetting ContentSetting
        {
            get
            {
                return new ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected);
            }
        }

        #endregion

        #region Object Recreation

        protected ProjectSharedMedia RecreatedInstance{get; private set;}
        protected ProjectSharedMedia RecreateInstance()
        {
            // An invalid object may only be recreated if it was already replaced; in that case the
            // earlier replacement is returned. Any other invalid object throws.
            if (!IsValid)
            {
                // If the object has not been set as valid in a constructor,
                // the recreation instance is done by factory and this method
                // does not need to be called.
                // Therefore it suggests that this object have been recreated and invalidated
                // and so there is a recreated instance.
                if (RawData.CheckStatus(RawDataStatus.Recreated, false))
                {
                    return RecreatedInstance;
                }

                throw new InvalidMemberException(GetType(), GetObjectType(), Id);
            }

            // Services, or types with recreation turned off, keep this same instance.
            if (!RecreateTypeDeterminantInstance || RepositoryLibraryUserContext.IsService)
            {
                return this;
            }

            return RecreateInstance(() => Repository.Factory.CreateProjectSharedMedia(Id, ProjectMediaTypeID));
        }

        #endregion

        #region InitializeDefaultValues

        /// <summary>
        /// Initialize default values to data.
        /// </summary>
        /// <param name="data">Data.</param>
         internal override void InitializeDefaultValues(ArrayList data)
        {
            // InitializeDefaultValues attributes initialize initial (default) data (buffer) values.
              data[ObjectType.Properties.Name.Index] = string.Empty;
              // State 0 and not-protected are the defaults for new objects; only Name, and these
              // two values, are pre-filled.
              data[ObjectType.Properties.ProjectContentState.Index] = 0;
              data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
        }

        #endregion

        /// <summary>Constants of object properties lazy properties.</summary>
        private enum CustomDataType
        {
            Image = 0,
        }
    }
}
