using System;
using System.Collections.Generic;
using System.Linq;

using ZalneZa.Common;
using ZalneZa.Common.Content;
using ZalneZa.Common.Content.Import;
using ZalneZa.Common.Extenders;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Metadata.ContentPackages.ContentObjects
{
    /// <summary>
    /// Base for one kind of content object in a package: exports it to XML and, on import, finds or
    /// creates the matching project object, resolving any name conflict first. Subclasses supply
    /// the type descriptor, XML writing, copying into the target, creation and lookup by name.
    /// </summary>
    internal abstract class ContentObjectBase<T> where T : DataObjectBase
    {
        #region Constructor

        protected ContentObjectBase(ProjectContentPackage contentPackage)
        {
            this.ContentPackage = contentPackage;
        }

        #endregion

        #region Abstract Members

        public abstract ObjectDescriptor ContentObjectType
        {
            get;
        }

        /// <summary>
        /// Export to xml builder
        /// </summary>
        /// <param name="xmlBuilder"></param>
        protected abstract void ExportToXml(ProjectContentPackageBuilder xmlBuilder);

        /// <summary>
        /// When import the content to the engine, a native repository metadata object will be created, and contents are copied to it
        /// </summary>
        /// <param name="dataObject"></param>
        protected abstract void ImportToObject(IContentObject<T> dataObject);

        /// <summary>
        /// Create a new data object, with native data
        /// It should assign parent information
        /// </summary>
        protected abstract IContentObject<T> CreateNewObject();

        /// <summary>
        /// Find a content object by name, return null if not found
        /// The parent object must have been initialized
        /// </summary>
        /// <param name="name"></param>
        protected abstract IContentObject<T> FindObject(string name);

        #endregion

        #region Properties

        /// <summary>
        /// In Export mode, the id of original object. When import, the new id will be assigned to the ContentObject
        /// </summary>
        public ObjectId Id
        {
            get;
            protected set;
        }

        /// <summary>
        /// Name of the original object
        /// </summary>
        public string Name
        {
            get;
            protected set;
        }

        protected ProjectContentPackage ContentPackage
        {
            get;
            private set;
        }

        #endregion

        #region Public Methods

        public void Export(ProjectContentPackageBuilder xmlBuilder)
        {
            this.ExportToXml(xmlBuilder);
        }

        /// <summary>
        /// Returns null when the conflict was resolved as Skip. Throws ImportConflictException if a
        /// recorded conflict stays unresolved after the callback, or its resolution is not one
        /// handled here. The conflict is looked up by this.Name and the content type, so it must
        /// come from GetImportConflict for the same package.
        /// </summary>
        public T Import(ImportConflicts conflicts, ResolveConflictDelegate resolveConflict)
        {
            bool skip;
            ObjectImportConflict conflict = conflicts.Find(this.Name, this.ContentObjectType);
            IContentObject<T> dataObject = this.PrepareTargetObject(conflict, resolveConflict, out skip);
            if (skip)
            {
                return null;
            }

            // Runs only after the target is chosen, so contents land on the renamed or newly
            // created object, not on the one moved aside.
            this.ImportToObject(dataObject);

            // register new
            this.ContentPackage.RegisterImportObject(dataObject);

            return dataObject.DataObject;
        }

        /// <summary>
        /// Adds at most one conflict, and only when an object with the same name exists. A conflict
        /// with no permitted resolution is replaced by a ObjectInaccessible entry naming the object as
        /// "name &lt;class type&gt;".
        /// </summary>
        public void GetImportConflict(ImportConflicts conflicts)
        {
            IContentObject<T> dataObject = this.FindObject(this.Name);
            if (dataObject != null)
            {
                ObjectImportConflict conflict = this.CheckForConflict(dataObject);
                if (conflict != null)
                {
                    List<ImportConflictResolution> allowedResolution = this.GetAllowedConflictResolutions(conflict.Type, dataObject);
                    if (allowedResolution.Any())
                    {
                        conflict.AllowedResolutions = allowedResolution;
                        conflicts.Add(conflict);
                    }
                    else
                    {
                        string objectName = string.Format("{0} <{1}>", dataObject.Name, this.ContentObjectType.ClassType);
                        string detail = Strings_Metadata.Msg_NoResolutionForImportConflict.RFormat(objectName);
                        conflict = new ObjectImportConflict(ContentPackageType.Repository, ImportConflictType.ObjectInaccessible, dataObject.Name, this.ContentObjectType.ClassType, detail);
                        conflicts.Add(conflict);
                    }
                }
            }
        }

        #endregion

        #region Import Helper Methods

        /// <summary>
        /// New or initial objects are not checked out, and neither are objects already checked out,
        /// so calling this twice has no further effect.
        /// </summary>
        protected void Checkout(T dataObject)
        {
            if (!dataObject.IsCheckedout && !dataObject.IsNew && !dataObject.IsInitial)
            {
                dataObject.Checkout(true);
            }
        }

        protected void CheckoutRecursive(T dataObject)
        {
            if (!dataObject.IsCheckedout && !dataObject.IsNew && !dataObject.IsInitial)
            {
                dataObject.CheckoutRecursive(true, true);
            }
        }

        /// <summary>
        /// ContentId is always set, including to null. The protection flag is only written when the
        /// project has a content id; otherwise the object keeps its current flag.
        /// </summary>
        protected void SetContentProperties(IContentObject<T> contentObject, bool isProtected)
        {
            contentObject.ContentId = this.ContentPackage.ProjectContentId;
            if (this.ContentPackage.ProjectContentId != null)
            {
                // If project has a content id, the object importing to the project, 
                // should have a content protection flag as specified in the content package.
                contentObject.IsContentProtected = isProtected;
            }
        }

        /// <summary>
        /// Keeps the name from CreateNewObject() when it already matches; otherwise the package
        /// registers the name and may return a different one.
        /// </summary>
        protected IContentObject<T> CreateNewObject(string name)
        {
            IContentObject<T> contentObject = this.CreateNewObject();
            if (!string.Equals(name, contentObject.Name))
            {
                contentObject.Name = this.ContentPackage.RegisterNewObjectName(contentObject, name);
            }
            return contentObject;
        }

        /// <summary>
        /// Does nothing when the name already matches. A renamed object loses its ContentId, so it
        /// no longer counts as package content on a later import.
        /// </summary>
        protected void ChangeObjectName(IContentObject<T> contentObject, string newName)
        {
            if (!string.Equals(newName, contentObject.Name))
            {
                this.Checkout(contentObject.DataObject);
                contentObject.Name = this.ContentPackage.RegisterNewObjectName(contentObject, newName);
                contentObject.ContentId = null;
                contentObject.Update();
            }
        }

        protected List<ImportConflictResolution> GetAllowedConflictResolutions(ImportConflictType conflictType, IContentObject<T> targetObject)
        {
            if (this.ContentPackage.IsServiceMode)
            {
                return this.GetSoaConflictResolutions(conflictType, targetObject);
            }
            else
            {
                return this.GetNonSoaConflictResolutions(conflictType, targetObject);
            }
        }

        #endregion

        #region Check and Resolve Conflict

        /// <summary>
        /// Service mode only offers RenameTargetObject and Overwrite, and only for ObjectExist and
        /// ContentObjectModified conflicts. ContentObjectExist conflicts get an empty list, which
        /// GetImportConflict turns into ObjectInaccessible.
        /// </summary>
        private List<ImportConflictResolution> GetSoaConflictResolutions(ImportConflictType conflictType, IContentObject<T> targetObject)
        {
            List<ImportConflictResolution> result = new List<ImportConflictResolution>();
            if (conflictType == ImportConflictType.ObjectExist || conflictType == ImportConflictType.ContentObjectModified)
            {
                if (targetObject.CheckCreatePermission())
                {
                    result.Add(ImportConflictResolution.RenameTargetObject);
                }

                if (targetObject.CheckOverwritePermission())
                {
                    result.Add(ImportConflictResolution.Overwrite);
                }
            }
            return result;
        }

        /// <summary>
        /// RenameTargetObject is left out for ContentObjectExist conflicts, where the existing object belongs to
        /// other content and is not renamed. Any other conflict type gets an empty list.
        /// </summary>
        private List<ImportConflictResolution> GetNonSoaConflictResolutions(ImportConflictType conflictType, IContentObject<T> targetObject)
        {
            List<ImportConflictResolution> result = new List<ImportConflictResolution>();
            switch (conflictType)
            {
                case ImportConflictType.ObjectExist:
                case ImportConflictType.ContentObjectExist:
                case ImportConflictType.ContentObjectModified:
                    if (targetObject.CheckCreatePermission())
                    {
                        result.Add(ImportConflictResolution.RenameSourceObject);
                        if (conflictType != ImportConflictType.ContentObjectExist)
                        {
                            result.Add(ImportConflictResolution.RenameTargetObject);
                        }
                    }
                    if (targetObject.CheckOverwritePermission())
                    {
                        result.Add(ImportConflictResolution.Overwrite);
                    }
                    if (targetObject.CheckSkipPermission())
                    {
                        result.Add(ImportConflictResolution.Skip);
                    }
                    break;
            }
            return result;
        }

        /// <summary>
        /// Checks run in a fixed order, and the first match wins. Checked out by someone else:
        /// ObjectInaccessible. No content id: ObjectExist (a plain user object). Content id from another
        /// package: ContentObjectExist. Same package but locally modified: ContentObjectModified. Same package
        /// and unmodified: no conflict.
        /// </summary>
        protected virtual ObjectImportConflict CheckForConflict(IContentObject<T> contentObject)
        {
            string objectType = this.ContentObjectType.ClassType;
            string conflictDetail;

            if (contentObject.DataObject.IsCheckedOutByOtherPerson)
            {
                conflictDetail = Strings_Metadata.Msg_ObjectCheckedOutByUser.RFormat(contentObject.DataObject.RawData.Actor);
                return new ObjectImportConflict(ContentPackageType.Repository, ImportConflictType.ObjectInaccessible, contentObject.Name, objectType, conflictDetail);
            }

            if (contentObject.ContentId == null)
            {
                return new ObjectImportConflict(ContentPackageType.Repository, ImportConflictType.ObjectExist, contentObject.Name, objectType);
            }

            if (contentObject.ContentId != this.ContentPackage.ProjectContentId)
            {
                return new ObjectImportConflict(ContentPackageType.Repository, ImportConflictType.ContentObjectExist, contentObject.Name, objectType);
            }

            if (contentObject.ContentState == ProjectContentState.Modified)
            {
                return new ObjectImportConflict(ContentPackageType.Repository, ImportConflictType.ContentObjectModified, contentObject.Name, objectType);
            }
            return null;
        }

        protected virtual IContentObject<T> PrepareTargetObject(ObjectImportConflict conflict, ResolveConflictDelegate resolveConflict, out bool skip)
        {
            skip = false;
            
            // no existing object with the same path, no conflict
            if (conflict == null)
            {
                // No conflict was recorded, so an existing unmodified object from the same content
                // is updated in place, or a new one is created.
                return this.FindObject(this.Name) ?? this.CreateNewObject();
            }

            return this.ResolveConflict(conflict, resolveConflict, out skip);
        }

        protected virtual IContentObject<T> ResolveConflict(ObjectImportConflict conflict, ResolveConflictDelegate resolveConflict, out bool skip)
        {
            skip = false;
            if (conflict.Resolution == ImportConflictResolution.Unresolved)
            {
                // call UI to resolve
                if (resolveConflict != null)
                {
                    // The callback may set conflict.Resolution, and can use the validator and
                    // permission check passed here.
                    resolveConflict(conflict, NewNameValidator, CheckPermissionsToResolveConflict);
                }

                if (conflict.Resolution == ImportConflictResolution.Unresolved)
                {
                    // A conflict left unresolved aborts the import of this object instead of
                    // overwriting silently.
                    throw new ImportConflictException(this.GetType(), Strings_Exceptions.Exp_Import_UnresolvedConflict.RFormat(conflict.UniqueName, conflict.ObjectType));
                }
            }

            if (conflict.Resolution == ImportConflictResolution.Skip)
            {
                skip = true;
                return null;
            }

            if (conflict.Resolution == ImportConflictResolution.Overwrite)
            {
                // Falls back to creating a new object if the conflicting one is gone by now.
                return this.FindObject(conflict.UniqueName) ?? this.CreateNewObject();
            }

            if (conflict.Resolution == ImportConflictResolution.RenameTargetObject)
            {
                // move existing object out
                IContentObject<T> existingObject = this.FindObject(conflict.UniqueName);
                // The existing object is renamed first so its name is free for the imported one.
                // Doing this the other way round would collide.
                this.ChangeObjectName(existingObject, conflict.NewUniqueName);

                // create new object
                IContentObject<T> newObject = this.CreateNewObject();
                this.ChangeObjectName(newObject, conflict.UniqueName);
                return newObject;
            }

            if (conflict.Resolution == ImportConflictResolution.RenameSourceObject)
            {
                IContentObject<T> newObject = this.CreateNewObject();
                this.ChangeObjectName(newObject, conflict.NewUniqueName);
                return newObject;
            }

            throw new ImportConflictException(this.GetType(), Strings_Exceptions.Exp_Import_CannotResolveConflict.RFormat(conflict.Resolution.ToString(), conflict.UniqueName, conflict.ObjectType));
        }

        /// <summary>
        /// A new name is accepted only when no object of this kind already has it.
        /// </summary>
        protected virtual bool NewNameValidator(string newName)
        {
            return this.FindObject(newName) == null;
        }

        /// <summary>
        /// The check is made against the existing object named this.Name. Unknown resolutions,
        /// including Unresolved, are refused.
        /// </summary>
        protected virtual bool CheckPermissionsToResolveConflict(ImportConflictResolution resolution)
        {
            IContentObject<T> targetObject = this.FindObject(this.Name);
            switch (resolution)
            {
                case ImportConflictResolution.RenameSourceObject:
                case ImportConflictResolution.RenameTargetObject:
                    return targetObject.CheckCreatePermission();

                case ImportConflictResolution.Overwrite:
                    return targetObject.CheckOverwritePermission();

                case ImportConflictResolution.Skip:
                    return targetObject.CheckSkipPermission();

                default:
                    return false;
            }
        }

        #endregion
    }
}
