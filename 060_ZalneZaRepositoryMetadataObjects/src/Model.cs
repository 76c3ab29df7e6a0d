/*
 * Holds one model in the repository metadata: four stored values (parent project ID, name,
 * description and default target data source ID), described by static PropertyDescriptor objects,
 * plus twenty-one child collections that are built lazily and filtered by this model's ID. The
 * base-class hooks overridden below all walk the same collection fields, and each skips a field
 * that is still null, so only collections that have already been read are invalidated, unloaded,
 * notified or saved. Cleanup clears every field and invalidates RawData.
 * UpdateWithChildCollections saves the model itself before any child collection.
 * OnChildObjectAdded and AddChildObject route a child to the single collection whose ObjectType
 * matches it, and setting IDProject re-applies the parent link through OnObjectParentChanged.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Log;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Subclass of DataObjectPermissionsBase that gives the base class the model's descriptors,
    /// permission types and child collections through the overrides below; the parent of a model is
    /// a project, reached through IDProjectProperty.
    /// </summary>
    public class Model : DataObjectPermissionsBase
    {
        #region Property Descriptors

        /// <summary>
		/// ID of the parent project
		/// </summary>
		public static readonly PropertyDescriptor IDProjectProperty = new PropertyDescriptor("IDProject", 1, false, 0);

        /// <summary>
		/// Name of the model
		/// </summary>
		public static readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 2, false, 50);

        /// <summary>
		/// Description of the model
		/// </summary>
		public static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 3, true, 200);

        /// <summary>
		/// Default data source for objects that use a target database
		/// </summary>
		public static readonly PropertyDescriptor IDDefaultTargetProperty = new PropertyDescriptor("IDDefaultTarget", 4, true, 0);

        /// <summary>
		/// Type descriptor for Model
		/// </summary>
		public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor("Model", "Model", IDProjectProperty, null);

        /// <summary>
		/// List of property descriptors for Model
		/// </summary>
		private static readonly PropertyDescriptor[] AllDescriptors = new PropertyDescriptor[] 
			{  IDProjectProperty, NameProperty, DescriptionProperty, IDDefaultTargetProperty};

		#endregion

		#region Private members

        /// <summary>
        /// Backing field for ModelApplicationViews; it stays null until that property is first
        /// read, and Cleanup sets it back to null.
        /// </summary>
        private ModelApplicationViews _collModelApplicationViews;

        /// <summary>
        /// Backing field for ModelAttributes; while it is null, every hook below skips attribute
        /// handling.
        /// </summary>
        private ModelAttributes _collModelAttributes;

        /// <summary>
        /// Backing field for ModelAttributeTables; AddChildObject adds to it only if it is already
        /// set or initializeCollection asks for it to be created.
        /// </summary>
        private ModelAttributeTables _collModelAttributeTables;

        /// <summary>
        /// Backing field for ModelCubes; while it is null, OnChildObjectAdded does not pass cube
        /// notifications on.
        /// </summary>
        private ModelCubes _collModelCubes;

        /// <summary>
        /// Backing field for ModelDimensions; UpdateWithChildCollections saves it only after it has
        /// been loaded.
        /// </summary>
        private ModelDimensions _collModelDimensions;

        /// <summary>
        /// Backing field for ModelDocumentationExcels, the last collection visited by
        /// InvalidateCollections and UpdateWithChildCollections.
        /// </summary>
        private ModelDocumentationExcels _collModelDocumentationExcels;

        /// <summary>
        /// Backing field for ModelDocumentationWords, built by its property's factory with this
        /// model's upper-cased ID as the filter value.
        /// </summary>
        private ModelDocumentationWords _collModelDocumentationWords;

        /// <summary>
        /// Backing field for ModelParameterFiles; Cleanup releases it together with the other
        /// collection fields.
        /// </summary>
        private ModelParameterFiles _collModelParameterFiles;

        /// <summary>
        /// Backing field for ModelReplications, loaded lazily like every collection field here.
        /// </summary>
        private ModelReplications _collModelReplications;

        /// <summary>
        /// Backing field for ModelReplicationVariableSets; the factory behind it returns null when
        /// Id is null.
        /// </summary>
        private ModelReplicationVariableSets _collModelReplicationVariableSets;

        /// <summary>
        /// Backing field for ModelRules; it is tested for null before every invalidate, unload,
        /// notify or save.
        /// </summary>
        private ModelRules _collModelRules;

        /// <summary>
        /// Backing field for ModelRuleGroups, loaded on the first read of ModelRuleGroups.
        /// </summary>
        private ModelRuleGroups _collModelRuleGroups;

        /// <summary>
        /// Backing field for ModelScripts, loaded on the first read of ModelScripts.
        /// </summary>
        private ModelScripts _collModelScripts;

        /// <summary>
        /// Backing field for ModelSQLLists, loaded on the first read of ModelSQLLists.
        /// </summary>
        private ModelSQLLists _collModelSQLLists;

        /// <summary>
        /// Backing field for ModelStoredProcedures, loaded on the first read of
        /// ModelStoredProcedures.
        /// </summary>
        private ModelStoredProcedures _collModelStoredProcedures;

        /// <summary>
        /// Backing field for ModelTables; AddChildObject returns false for a table while this is
        /// null, unless initializeCollection is true.
        /// </summary>
        private ModelTables _collModelTables;

        /// <summary>
        /// Backing field for ModelViews, loaded on the first read of ModelViews.
        /// </summary>
        private ModelViews _collModelViews;

        /// <summary>
        /// Backing field for ModelPreferredRoles; its collection is filtered on
        /// IDProjectOrModelProperty instead of IDModelProperty.
        /// </summary>
        private ModelPreferredRoles _collModelPreferredRoles;

        /// <summary>
        /// Backing field for ModelRoles, the first collection that InvalidateCollections and
        /// UpdateWithChildCollections visit.
        /// </summary>
        private ModelRoles _collModelRoles;

        /// <summary>
        /// Backing field for ModelUserPermissions; it is filtered on IDProjectOrModelProperty like
        /// the other role and user collections.
        /// </summary>
        private ModelUserPermissions _collModelUserPermissions;

        /// <summary>
        /// Backing field for ModelUserSettings; it is filtered on IDProjectOrModelProperty.
        /// </summary>
        private ModelUserSettings _collModelUserSettings;

        #endregion

        #region Permission methods
        /// <summary>
        /// Reports that a model is checked against two permission types, the object-level one and
        /// the model-level one.
        /// </summary>
        internal override IEnumerable<ObjectId> GetPermissionTypes()
        {
            // A new list is built on every call, so a caller that changes the returned list does
            // not change what later calls return.
            return new List<ObjectId>() { PermissionTypeID.ObjectPermission, PermissionTypeID.ModelPermission };
        }
        #endregion

        #region Constructors and Initialization

        /// <summary>
        /// protected internal, so outside this assembly only a subclass can construct a Model; the
        /// constructor stores nothing, and the empty default Name is written by
        /// InitializeDefaultValues.
        /// </summary>
        protected internal Model()
        {
        }

        // Nothing special to do

        #endregion

        #region Abstract class implementation

        public override string IdentificationName
        {
            // Reads the same slot as Name, so the identification name and Name always agree.
            get
            {
                return GetValue<string>(NameProperty);
            }
        }

        internal override ObjectDescriptor ObjectTypeDescriptor
        {
            get
            {
                // Returns the shared static descriptor, so every Model instance reports the same
                // object type.
                return ObjectType;
            }
        }

        internal override PropertyDescriptor[] PropertyDescriptors
        {
            get
            {
                // Returns the static array itself, not a copy, so all Model instances and their
                // callers share one array.
                return AllDescriptors;
            }
        }

        internal override int InitialCapacity
        {
            get
            {
                // A fixed value handed to the base class; nothing in this class reads it.
                return 5;
            }
        }

        /// <summary>
        /// Drops the reference to every child collection, then invalidates the model's own stored
        /// data. After this, the hooks below find every field null and do nothing until a
        /// collection property is read again, and that read goes back through EnsureInitialized
        /// with a null field.
        /// </summary>
        internal override void Cleanup()
        {
            _collModelApplicationViews = null;

            _collModelAttributes = null;

            _collModelAttributeTables = null;

            _collModelCubes = null;

            _collModelDimensions = null;

            _collModelDocumentationExcels = null;

            _collModelDocumentationWords = null;

            _collModelParameterFiles = null;

            _collModelReplications = null;

            _collModelReplicationVariableSets = null;

            _collModelRules = null;

            _collModelRuleGroups = null;

            _collModelScripts = null;

            _collModelSQLLists = null;

            _collModelStoredProcedures = null;

            _collModelTables = null;

            _collModelViews = null;

            _collModelPreferredRoles = null;

            _collModelRoles = null;

            _collModelUserPermissions = null;

            _collModelUserSettings = null;

            // Invalidates the model's own values, separately from the child collection fields
            // cleared above.
            RawData.Invalidate();
        }

        /// <summary>
        /// Passes recursive, keepPrivateData and invalidationType unchanged to each loaded child
        /// collection. Collections that were never read are skipped, not created. The visiting
        /// order begins with ModelRoles and ModelPreferredRoles and is the same order
        /// UpdateWithChildCollections uses.
        /// </summary>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
            // Tests the field rather than the ModelRoles property, so invalidation never triggers
            // the lazy getter.
            if (_collModelRoles != null)
            {
                _collModelRoles.Invalidate(recursive, keepPrivateData, invalidationType);
            }

            if (_collModelPreferredRoles != null)
            {
                _collModelPreferredRoles.Invalidate(recursive, keepPrivateData, invalidationType);
            }

            if (_collModelCubes != null)
            {
                _collModelCubes.Invalidate(recursive, keepPrivateData, invalidationType);
            }

            if (_collModelSQLLists != null)
            {
                _collModelSQLLists.Invalidate(recursive, keepPrivateData, invalidationType);
            }

            if (_collModelDocumentationWords != null)
            {
                _collModelDocumentationWords.Invalidate(recursive, keepPrivateData, invalidationType);
            }

            if (_collModelStoredProcedures != null)
            {
                _collModelStoredProcedures.Invalidate(recursive, keepPrivateData, invalidationType);
            }

            // The same null guard applies to every collection in this method, so adding a
            // collection means adding a field test here as well.
            if (_collModelReplicationVariableSets != null)
            {
                _collModelReplicationVariableSets.Invalidate(recursive, keepPrivateData, invalidationType);
            }

            if (_collModelRules != null)
            {
                _collModelRules.Invalidate(recursive, keepPrivateData, invalidationType);
            }

            if (_collModelDimensions != null)
            {
                _collModelDimensions.Invalidate(recursive, keepPrivateData, invalidationType);
            }

            if (_collModelApplicationViews != null)
            {
                _collModelApplicationViews.Invalidate(recursive, keepPrivateData, invalidationType);
            }

            if (_collModelRuleGroups != null)
            {
                _collModelRuleGroups.Invalidate(recursive, keepPrivateData, invalidationType);
            }

            if (_collModelAttributes != null)
            {
                _collModelAttributes.Invalidate(recursive, keepPrivateData, invalidationType);
            }

            if (_collModelAttributeTables != null)
            {
                _collModelAttributeTables.Invalidate(recursive, keepPrivateData, invalidationType);
            }

            if (_collModelUserSettings != null)
            {
                _collModelUserSettings.Invalidate(recursive, keepPrivateData, invalidationType);
            }

            if (_collModelReplications != null)
            {
                _collModelReplications.Invalidate(recursive, keepPrivateData, invalidationType);
            }

            if (_collModelUserPermissions != null)
            {
                _collModelUserPermissions.Invalidate(recursive, keepPrivateData, invalidationType);
            }

            if (_collModelParameterFiles != null)
            {
                _collModelParameterFiles.Invalidate(recursive, keepPrivateData, invalidationType);
            }

            if (_collModelScripts != null)
            {
                _collModelScripts.Invalidate(recursive, keepPrivateData, invalidationType);
            }

            if (_collModelTables != null)
            {
                _collModelTables.Invalidate(recursive, keepPrivateData, invalidationType);
            }

            if (_collModelViews != null)
            {
                _collModelViews.Invalidate(recursive, keepPrivateData, invalidationType);
            }

            if (_collModelDocumentationExcels != null)
            {
                _collModelDocumentationExcels.Invalidate(recursive, keepPrivateData, invalidationType);
            }
        }

        /// <summary>
        /// Asks each loaded collection to unload its lazy properties, always passing true. As in
        /// the other hooks, the field is tested instead of the property, so no collection is
        /// created only to be unloaded. Here the order follows the field declarations, unlike
        /// InvalidateCollections.
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties()
        {
            // Skipped while ModelApplicationViews has never been read or after Cleanup.
            if (_collModelApplicationViews != null)
            {
                _collModelApplicationViews.UnloadLazyProperties(true);
            }

            if (_collModelAttributes != null)
            {
                _collModelAttributes.UnloadLazyProperties(true);
            }

            if (_collModelAttributeTables != null)
            {
                _collModelAttributeTables.UnloadLazyProperties(true);
            }

            if (_collModelCubes != null)
            {
                _collModelCubes.UnloadLazyProperties(true);
            }

            if (_collModelDimensions != null)
            {
                _collModelDimensions.UnloadLazyProperties(true);
            }

            if (_collModelDocumentationExcels != null)
            {
                _collModelDocumentationExcels.UnloadLazyProperties(true);
            }

            if (_collModelDocumentationWords != null)
            {
                _collModelDocumentationWords.UnloadLazyProperties(true);
            }

            if (_collModelParameterFiles != null)
            {
                _collModelParameterFiles.UnloadLazyProperties(true);
            }

            if (_collModelReplications != null)
            {
                _collModelReplications.UnloadLazyProperties(true);
            }

            if (_collModelReplicationVariableSets != null)
            {
                _collModelReplicationVariableSets.UnloadLazyProperties(true);
            }

            if (_collModelRules != null)
            {
                _collModelRules.UnloadLazyProperties(true);
            }

            if (_collModelRuleGroups != null)
            {
                _collModelRuleGroups.UnloadLazyProperties(true);
            }

            if (_collModelScripts != null)
            {
                _collModelScripts.UnloadLazyProperties(true);
            }

            if (_collModelSQLLists != null)
            {
                _collModelSQLLists.UnloadLazyProperties(true);
            }

            if (_collModelStoredProcedures != null)
            {
                _collModelStoredProcedures.UnloadLazyProperties(true);
            }

            if (_collModelTables != null)
            {
                _collModelTables.UnloadLazyProperties(true);
            }

            if (_collModelViews != null)
            {
                _collModelViews.UnloadLazyProperties(true);
            }

            if (_collModelPreferredRoles != null)
            {
                _collModelPreferredRoles.UnloadLazyProperties(true);
            }

            if (_collModelRoles != null)
            {
                _collModelRoles.UnloadLazyProperties(true);
            }

            if (_collModelUserPermissions != null)
            {
                _collModelUserPermissions.UnloadLazyProperties(true);
            }

            if (_collModelUserSettings != null)
            {
                _collModelUserSettings.UnloadLazyProperties(true);
            }
        }

        /// <summary>
        /// Sends an insertion notification to at most one collection: the first branch whose
        /// collection is loaded and whose ObjectType matches the notification's type. If the
        /// matching collection is null, its branch is false and the chain moves on to branches for
        /// other descriptors. For example, a ModelCube insert while _collModelCubes is null reaches
        /// no collection.
        /// </summary>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            // The field test comes first, so an unloaded collection is neither created nor
            // compared against the notification's type.
            if (_collModelApplicationViews != null && notification.ObjectType.ClassTypeEquals(ModelApplicationView.ObjectType))
            {
                _collModelApplicationViews.OnObjectAdded(notification);
            }
            else if (_collModelAttributes != null && notification.ObjectType.ClassTypeEquals(ModelAttribute.ObjectType))
            {
                _collModelAttributes.OnObjectAdded(notification);
            }
            else if (_collModelAttributeTables != null && notification.ObjectType.ClassTypeEquals(ModelAttributeTable.ObjectType))
            {
                _collModelAttributeTables.OnObjectAdded(notification);
            }
            else if (_collModelCubes != null && notification.ObjectType.ClassTypeEquals(ModelCube.ObjectType))
            {
                _collModelCubes.OnObjectAdded(notification);
            }
            else if (_collModelDimensions != null && notification.ObjectType.ClassTypeEquals(ModelDimension.ObjectType))
            {
                _collModelDimensions.OnObjectAdded(notification);
            }
            else if (_collModelDocumentationExcels != null && notification.ObjectType.ClassTypeEquals(ModelDocumentationExcel.ObjectType))
            {
                _collModelDocumentationExcels.OnObjectAdded(notification);
            }
            else if (_collModelDocumentationWords != null && notification.ObjectType.ClassTypeEquals(ModelDocumentationWord.ObjectType))
            {
                _collModelDocumentationWords.OnObjectAdded(notification);
            }
            else if (_collModelParameterFiles != null && notification.ObjectType.ClassTypeEquals(ModelParameterFile.ObjectType))
            {
                _collModelParameterFiles.OnObjectAdded(notification);
            }
            else if (_collModelReplications != null && notification.ObjectType.ClassTypeEquals(ModelReplication.ObjectType))
            {
                _collModelReplications.OnObjectAdded(notification);
            }
            else if (_collModelReplicationVariableSets != null && notification.ObjectType.ClassTypeEquals(ModelReplicationVariableSet.ObjectType))
            {
                _collModelReplicationVariableSets.OnObjectAdded(notification);
            }
            else if (_collModelRules != null && notification.ObjectType.ClassTypeEquals(ModelRule.ObjectType))
            {
                _collModelRules.OnObjectAdded(notification);
            }
            else if (_collModelRuleGroups != null && notification.ObjectType.ClassTypeEquals(ModelRuleGroup.ObjectType))
            {
                _collModelRuleGroups.OnObjectAdded(notification);
            }
            else if (_collModelScripts != null && notification.ObjectType.ClassTypeEquals(ModelScript.ObjectType))
            {
                _collModelScripts.OnObjectAdded(notification);
            }
            else if (_collModelSQLLists != null && notification.ObjectType.ClassTypeEquals(ModelSQLList.ObjectType))
            {
                _collModelSQLLists.OnObjectAdded(notification);
            }
            else if (_collModelStoredProcedures != null && notification.ObjectType.ClassTypeEquals(ModelStoredProcedure.ObjectType))
            {
                _collModelStoredProcedures.OnObjectAdded(notification);
            }
            else if (_collModelTables != null && notification.ObjectType.ClassTypeEquals(ModelTable.ObjectType))
            {
                _collModelTables.OnObjectAdded(notification);
            }
            else if (_collModelViews != null && notification.ObjectType.ClassTypeEquals(ModelView.ObjectType))
            {
                _collModelViews.OnObjectAdded(notification);
            }
            else if (_collModelPreferredRoles != null && notification.ObjectType.ClassTypeEquals(ModelPreferredRole.ObjectType))
            {
                // The four role and user collections at the end are matched on their own
                // ObjectType like the rest, even though their filter property is
                // IDProjectOrModelProperty.
                _collModelPreferredRoles.OnObjectAdded(notification);
            }
            else if (_collModelRoles != null && notification.ObjectType.ClassTypeEquals(ModelRole.ObjectType))
            {
                _collModelRoles.OnObjectAdded(notification);
            }
            else if (_collModelUserPermissions != null && notification.ObjectType.ClassTypeEquals(ModelUserPermission.ObjectType))
            {
                _collModelUserPermissions.OnObjectAdded(notification);
            }
            else if (_collModelUserSettings != null && notification.ObjectType.ClassTypeEquals(ModelUserSetting.ObjectType))
            {
                _collModelUserSettings.OnObjectAdded(notification);
            }
        }

        /// <summary>
        /// Finds the collection for dataObject's type and adds the object to it. The result is
        /// false when no type matches, or when the matching collection is not loaded and
        /// initializeCollection is false. Otherwise the public property is used, so with
        /// initializeCollection true its lazy getter creates the collection before Add, and Add's
        /// result is returned. Example: a ModelTable while _collModelTables is null and
        /// initializeCollection is false returns false without reading ModelTables.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            // Each branch returns, so only the first descriptor that matches is used.
            if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ModelApplicationView.ObjectType))
            {
                // Short-circuit: when the field is null and initializeCollection is false,
                // ModelApplicationViews is never read and nothing is created.
                return ((_collModelApplicationViews != null || initializeCollection) && ModelApplicationViews.Add(dataObject));
            }

            if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ModelAttribute.ObjectType))
            {
                return ((_collModelAttributes != null || initializeCollection) && ModelAttributes.Add(dataObject));
            }

            if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ModelAttributeTable.ObjectType))
            {
                return ((_collModelAttributeTables != null || initializeCollection) && ModelAttributeTables.Add(dataObject));
            }

            if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ModelCube.ObjectType))
            {
                return ((_collModelCubes != null || initializeCollection) && ModelCubes.Add(dataObject));
            }

            if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ModelDimension.ObjectType))
            {
                return ((_collModelDimensions != null || initializeCollection) && ModelDimensions.Add(dataObject));
            }

            if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ModelDocumentationExcel.ObjectType))
            {
                return ((_collModelDocumentationExcels != null || initializeCollection) && ModelDocumentationExcels.Add(dataObject));
            }

            if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ModelDocumentationWord.ObjectType))
            {
                return ((_collModelDocumentationWords != null || initializeCollection) && ModelDocumentationWords.Add(dataObject));
            }

            if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ModelParameterFile.ObjectType))
            {
                return ((_collModelParameterFiles != null || initializeCollection) && ModelParameterFiles.Add(dataObject));
            }

            if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ModelReplication.ObjectType))
            {
                return ((_collModelReplications != null || initializeCollection) && ModelReplications.Add(dataObject));
            }

            if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ModelReplicationVariableSet.ObjectType))
            {
                return ((_collModelReplicationVariableSets != null || initializeCollection) && ModelReplicationVariableSets.Add(dataObject));
            }

            if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ModelRule.ObjectType))
            {
                return ((_collModelRules != null || initializeCollection) && ModelRules.Add(dataObject));
            }

            if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ModelRuleGroup.ObjectType))
            {
                return ((_collModelRuleGroups != null || initializeCollection) && ModelRuleGroups.Add(dataObject));
            }

            if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ModelScript.ObjectType))
            {
                return ((_collModelScripts != null || initializeCollection) && ModelScripts.Add(dataObject));
            }

            if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ModelSQLList.ObjectType))
            {
                return ((_collModelSQLLists != null || initializeCollection) && ModelSQLLists.Add(dataObject));
            }

            if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ModelStoredProcedure.ObjectType))
            {
                return ((_collModelStoredProcedures != null || initializeCollection) && ModelStoredProcedures.Add(dataObject));
            }

            if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ModelTable.ObjectType))
            {
                // With initializeCollection true the ModelTables getter runs before Add, so the
                // result depends on what that getter returns for the current Id.
                return ((_collModelTables != null || initializeCollection) && ModelTables.Add(dataObject));
            }

            if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ModelView.ObjectType))
            {
                return ((_collModelViews != null || initializeCollection) && ModelViews.Add(dataObject));
            }

            if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ModelPreferredRole.ObjectType))
            {
                return ((_collModelPreferredRoles != null || initializeCollection) && ModelPreferredRoles.Add(dataObject));
            }

            if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ModelRole.ObjectType))
            {
                return ((_collModelRoles != null || initializeCollection) && ModelRoles.Add(dataObject));
            }

            if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ModelUserPermission.ObjectType))
            {
                return ((_collModelUserPermissions != null || initializeCollection) && ModelUserPermissions.Add(dataObject));
            }

            if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ModelUserSetting.ObjectType))
            {
                return ((_collModelUserSettings != null || initializeCollection) && ModelUserSettings.Add(dataObject));
            }

            // Reached only when dataObject has none of the child types checked above; the object
            // is not added anywhere.
            return false;
        }

        /// <summary>
        /// Saves the model and then, when recursive is true, each loaded child collection. A model
        /// that is not IsValid is skipped completely and reports true. The first failure returns
        /// false and stops the walk, so collections later in the order are not saved;
        /// throwException is passed to each callee, which decides whether to throw instead.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid)
            {
                // The model's own Update runs only when it is checked out or new; with neither
                // flag set, the walk goes straight to the children.
                if (IsCheckedout || IsNew)
                {
                    // The model's own record comes first: a failure here returns before any child
                    // collection is touched.
                    if (!Update(throwException))
                    {
                        return false;
                    }
                }

                // recursive is tested in every branch, so with recursive false only the model's
                // own Update can run.
                if (recursive && _collModelRoles != null && !_collModelRoles.UpdateChilds(recursive, throwException))
                {
                    return false;
                }

                if (recursive && _collModelPreferredRoles != null && !_collModelPreferredRoles.UpdateChilds(recursive, throwException))
                {
                    return false;
                }

                if (recursive && _collModelCubes != null && !_collModelCubes.UpdateChilds(recursive, throwException))
                {
                    return false;
                }

                if (recursive && _collModelSQLLists != null && !_collModelSQLLists.UpdateChilds(recursive, throwException))
                {
                    return false;
                }

                if (recursive && _collModelDocumentationWords != null && !_collModelDocumentationWords.UpdateChilds(recursive, throwException))
                {
                    return false;
                }

                if (recursive && _collModelStoredProcedures != null && !_collModelStoredProcedures.UpdateChilds(recursive, throwException))
                {
                    return false;
                }

                if (recursive && _collModelReplicationVariableSets != null && !_collModelReplicationVariableSets.UpdateChilds(recursive, throwException))
                {
                    return false;
                }

                // A failure in ModelRules leaves every collection after it, from ModelDimensions
                // to ModelDocumentationExcels, unsaved.
                if (recursive && _collModelRules != null && !_collModelRules.UpdateChilds(recursive, throwException))
                {
                    return false;
                }

                if (recursive && _collModelDimensions != null && !_collModelDimensions.UpdateChilds(recursive, throwException))
                {
                    return false;
                }

                if (recursive && _collModelApplicationViews != null && !_collModelApplicationViews.UpdateChilds(recursive, throwException))
                {
                    return false;
                }

                if (recursive && _collModelRuleGroups != null && !_collModelRuleGroups.UpdateChilds(recursive, throwException))
                {
                    return false;
                }

                if (recursive && _collModelAttributes != null && !_collModelAttributes.UpdateChilds(recursive, throwException))
                {
                    return false;
                }

                if (recursive && _collModelAttributeTables != null && !_collModelAttributeTables.UpdateChilds(recursive, throwException))
                {
                    return false;
                }

                if (recursive && _collModelUserSettings != null && !_collModelUserSettings.UpdateChilds(recursive, throwException))
                {
                    return false;
                }

                if (recursive && _collModelReplications != null && !_collModelReplications.UpdateChilds(recursive, throwException))
                {
                    return false;
                }

                if (recursive && _collModelUserPermissions != null && !_collModelUserPermissions.UpdateChilds(recursive, throwException))
                {
                    return false;
                }

                if (recursive && _collModelParameterFiles != null && !_collModelParameterFiles.UpdateChilds(recursive, throwException))
                {
                    return false;
                }

                if (recursive && _collModelScripts != null && !_collModelScripts.UpdateChilds(recursive, throwException))
                {
                    return false;
                }

                if (recursive && _collModelTables != null && !_collModelTables.UpdateChilds(recursive, throwException))
                {
                    return false;
                }

                if (recursive && _collModelViews != null && !_collModelViews.UpdateChilds(recursive, throwException))
                {
                    return false;
                }

                if (recursive && _collModelDocumentationExcels != null && !_collModelDocumentationExcels.UpdateChilds(recursive, throwException))
                {
                    return false;
                }
            }
            
            // Also the result for an invalid model, on which nothing was done.
            return true;
        }

        /// <summary>
        /// True when no parent is given, or when the parent's Id equals the project ID read from
        /// RawData for this user. For example, a parent with Id P and a stored IDProject of P gives
        /// true; any other project gives false.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            if (parentObject == null || parentObject.Id == RawData.GetValue<ObjectId>(user, IDProjectProperty))
            {
                return true;
            }

            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // Reads the project ID for the given user from RawData and hands it to
            // ApplyParentChanges, instead of taking the ID as an argument.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, IDProjectProperty));
        }

        #endregion

        #region Public members
        /// <summary>
		/// Gets all the objects containing snapshot of the current model.
		/// </summary>
		public ModelHistories History
        {
            get
            {
                // A new ModelHistories is created through the factory on every read and is not
                // kept in a field, so a caller that needs the same instance again should keep its
                // own reference.
                return Repository.Factory.CreateModelHistories(Repository, this);
            }
        }

        /// <summary>
		/// Gets or sets the ID of the parent project
		/// </summary>
		public ObjectId IDProject
        {
            get
            {
                // Raw parent ID; the Project property resolves it to an object.
                return GetValue<ObjectId>(IDProjectProperty);
            }
            set
            {
                // Validation runs before anything is stored, so a rejected value leaves the old ID
                // and the parent link unchanged.
                ValidatePropertyValue(IDProjectProperty, value, "IDProject");
                SetValue(IDProjectProperty, value);
                // Must stay after SetValue: OnObjectParentChanged does not receive value but reads
                // the project ID from RawData, using the current user.
                OnObjectParentChanged(CurrentUser);
            }
        }

        /// <summary>
		/// Gets the parent project
		/// </summary>
		public Project Project
        {
            get
            {
                // Looks up the project through Projects.GetOrSelect with the stored ID on every
                // read; no Project reference is held here.
                return Projects.GetOrSelect(Repository, GetValue<ObjectId>(IDProjectProperty), true);
            }
        }

        /// <summary>
		/// Gets or sets the name of the model
		/// </summary>
		public string Name
        {
            get
            {
                return GetValue<string>(NameProperty);
            }
            set
            {
                // Checked against NameProperty before storing; the stored Name is also what
                // IdentificationName returns.
                ValidatePropertyValue(NameProperty, value, "Name");
                SetValue(NameProperty, value);
            }
        }

        /// <summary>
		/// Gets or sets the description of the model
		/// </summary>
		public string Description
        {
            get
            {
                return GetValue<string>(DescriptionProperty);
            }
            set
            {
                // Checked against DescriptionProperty before storing.
                ValidatePropertyValue(DescriptionProperty, value, "Description");
                SetValue(DescriptionProperty, value);
            }
        }

        /// <summary>
		/// Gets the default data source for objects that use a target database
		/// </summary>
		public ObjectId DefaultTargetID
        {
            get
            {
                // Raw ID of the default target; DefaultTarget below resolves it to a data source
                // object.
                return GetValue<ObjectId>(IDDefaultTargetProperty);
            }
			// The internal setter stores the ID without the ValidatePropertyValue call the public
			// setters make; DefaultTarget is the public way to change it.
			internal set
			{
                SetValue(IDDefaultTargetProperty, value);
					
			}
        }

        /// <summary>
		/// Gets or sets the default data source for objects that use a target database
		/// </summary>
		public ProjectDataSource DefaultTarget
        {
            get
            {
                // Resolves the stored ID through ProjectDataSources.GetOrSelect on every read.
                return ProjectDataSources.GetOrSelect(Repository, GetValue<ObjectId>(IDDefaultTargetProperty), true);
            }
            set
            {
                // Checked as an object value before its Id is taken.
                ValidateObjectPropertyValue(IDDefaultTargetProperty, value, "DefaultTarget");
                // The cast makes the null test use DataObjectBase's comparison. A null value
                // stores a null ID and clears the default target; any other value stores the data
                // source's Id.
                ObjectId newValue = ((DataObjectBase)value != null) ? value.Id : null;
                SetValue(IDDefaultTargetProperty, newValue);
            }
        }

        /// <summary>
		/// Gets the related child collection of ModelView objects
		/// </summary>
		public ModelViews ModelViews
        {
            get
            {
                // EnsureInitialized is given the backing field by ref and a factory; the factory
                // builds a collection only when the model has an Id and returns null otherwise.
                return EnsureInitialized(ref _collModelViews, () =>
                {
                    ModelViews collection = null;
                    if (Id != null)
                    {
                        collection = Repository.Factory.CreateModelViews(this, false);
                        // Filters on ModelView.IDModelProperty using the upper-cased string form
                        // of Id; for example, an Id whose ToString gives "abc" is passed as "ABC".
                        collection.Init(ModelView.IDModelProperty , Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        /// <summary>
		/// Gets the related child collection of ModelAttribute objects
		/// </summary>
		public ModelAttributes ModelAttributes
        {
            get
            {
                // Same lazy pattern with _collModelAttributes; the factory is the only place a
                // ModelAttributes instance is created for this model.
                return EnsureInitialized(ref _collModelAttributes, () =>
                {
                    ModelAttributes collection = null;
                    if (Id != null)
                    {
                        collection = Repository.Factory.CreateModelAttributes(this, false);
                        // Attributes are matched on ModelAttribute.IDModelProperty against the
                        // upper-cased Id text.
                        collection.Init(ModelAttribute.IDModelProperty , Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        /// <summary>
		/// Gets the related child collection of ModelReplication objects
		/// </summary>
		public ModelReplications ModelReplications
        {
            get
            {
                // Lazy ModelReplications; read through AddChildObject with initializeCollection
                // true, this getter is what creates the collection.
                return EnsureInitialized(ref _collModelReplications, () =>
                {
                    ModelReplications collection = null;
                    if (Id != null)
                    {
                        collection = Repository.Factory.CreateModelReplications(this, false);
                        // Replications are filtered on ModelReplication.IDModelProperty with the
                        // same upper-cased Id key.
                        collection.Init(ModelReplication.IDModelProperty , Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        /// <summary>
		/// Gets the related child collection of ModelDimension objects
		/// </summary>
		public ModelDimensions ModelDimensions
        {
            get
            {
                // Lazy ModelDimensions; a null Id makes the factory return null instead of a
                // collection.
                return EnsureInitialized(ref _collModelDimensions, () =>
                {
                    ModelDimensions collection = null;
                    if (Id != null)
                    {
                        collection = Repository.Factory.CreateModelDimensions(this, false);
                        // Dimension filter uses ModelDimension.IDModelProperty and the upper-cased
                        // Id.
                        collection.Init(ModelDimension.IDModelProperty , Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        /// <summary>
		/// Gets the related child collection of ModelSQLList objects
		/// </summary>
		public ModelSQLLists ModelSQLLists
        {
            get
            {
                // Lazy ModelSQLLists built by Repository.Factory for this model.
                return EnsureInitialized(ref _collModelSQLLists, () =>
                {
                    ModelSQLLists collection = null;
                    if (Id != null)
                    {
                        collection = Repository.Factory.CreateModelSQLLists(this, false);
                        // SQL lists are matched on ModelSQLList.IDModelProperty against the
                        // upper-cased Id text.
                        collection.Init(ModelSQLList.IDModelProperty , Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        /// <summary>
		/// Gets the related child collection of ModelRuleGroup objects
		/// </summary>
		public ModelRuleGroups ModelRuleGroups
        {
            get
            {
                // Lazy ModelRuleGroups; after Cleanup the field is null again, so this factory
                // runs anew.
                return EnsureInitialized(ref _collModelRuleGroups, () =>
                {
                    ModelRuleGroups collection = null;
                    if (Id != null)
                    {
                        collection = Repository.Factory.CreateModelRuleGroups(this, false);
                        // Rule groups are filtered on ModelRuleGroup.IDModelProperty with the
                        // upper-cased Id.
                        collection.Init(ModelRuleGroup.IDModelProperty , Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        /// <summary>
		/// Gets the related child collection of ModelCube objects
		/// </summary>
		public ModelCubes ModelCubes
        {
            get
            {
                // Lazy ModelCubes; until this is read, cube insert notifications are not routed
                // anywhere.
                return EnsureInitialized(ref _collModelCubes, () =>
                {
                    ModelCubes collection = null;
                    if (Id != null)
                    {
                        collection = Repository.Factory.CreateModelCubes(this, false);
                        // Cube filter uses ModelCube.IDModelProperty and the upper-cased Id.
                        collection.Init(ModelCube.IDModelProperty , Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        /// <summary>
		/// Gets the related child collection of ModelStoredProcedure objects
		/// </summary>
		public ModelStoredProcedures ModelStoredProcedures
        {
            get
            {
                // Lazy ModelStoredProcedures built through Repository.Factory.
                return EnsureInitialized(ref _collModelStoredProcedures, () =>
                {
                    ModelStoredProcedures collection = null;
                    if (Id != null)
                    {
                        collection = Repository.Factory.CreateModelStoredProcedures(this, false);
                        // Stored procedures are matched on ModelStoredProcedure.IDModelProperty
                        // against the upper-cased Id.
                        collection.Init(ModelStoredProcedure.IDModelProperty , Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        /// <summary>
		/// Gets the related child collection of ModelApplicationView objects
		/// </summary>
		public ModelApplicationViews ModelApplicationViews
        {
            get
            {
                // Lazy ModelApplicationViews; the factory checks Id before creating anything.
                return EnsureInitialized(ref _collModelApplicationViews, () =>
                {
                    ModelApplicationViews collection = null;
                    if (Id != null)
                    {
                        collection = Repository.Factory.CreateModelApplicationViews(this, false);
                        // Application views are filtered on ModelApplicationView.IDModelProperty
                        // with the upper-cased Id.
                        collection.Init(ModelApplicationView.IDModelProperty , Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        /// <summary>
		/// Gets the related child collection of ModelRule objects
		/// </summary>
		public ModelRules ModelRules
        {
            get
            {
                // Lazy ModelRules built for this model when first read.
                return EnsureInitialized(ref _collModelRules, () =>
                {
                    ModelRules collection = null;
                    if (Id != null)
                    {
                        collection = Repository.Factory.CreateModelRules(this, false);
                        // Rules are matched on ModelRule.IDModelProperty against the upper-cased
                        // Id text.
                        collection.Init(ModelRule.IDModelProperty , Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        /// <summary>
		/// Gets the related child collection of ModelDocumentationExcel objects
		/// </summary>
		public ModelDocumentationExcels ModelDocumentationExcels
        {
            get
            {
                // Lazy ModelDocumentationExcels; the last collection saved by
                // UpdateWithChildCollections once it has been read.
                return EnsureInitialized(ref _collModelDocumentationExcels, () =>
                {
                    ModelDocumentationExcels collection = null;
                    if (Id != null)
                    {
                        collection = Repository.Factory.CreateModelDocumentationExcels(this, false);
                        // Filter uses ModelDocumentationExcel.IDModelProperty and the upper-cased
                        // Id.
                        collection.Init(ModelDocumentationExcel.IDModelProperty , Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        /// <summary>
		/// Gets the related child collection of ModelParameterFile objects
		/// </summary>
		public ModelParameterFiles ModelParameterFiles
        {
            get
            {
                // Lazy ModelParameterFiles built through Repository.Factory.
                return EnsureInitialized(ref _collModelParameterFiles, () =>
                {
                    ModelParameterFiles collection = null;
                    if (Id != null)
                    {
                        collection = Repository.Factory.CreateModelParameterFiles(this, false);
                        // Parameter files are matched on ModelParameterFile.IDModelProperty
                        // against the upper-cased Id.
                        collection.Init(ModelParameterFile.IDModelProperty , Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        /// <summary>
		/// Gets the related child collection of ModelTable objects
		/// </summary>
		public ModelTables ModelTables
        {
            get
            {
                // Lazy ModelTables; AddChildObject reads this property only when the field is set
                // or initializeCollection is true.
                return EnsureInitialized(ref _collModelTables, () =>
                {
                    ModelTables collection = null;
                    if (Id != null)
                    {
                        collection = Repository.Factory.CreateModelTables(this, false);
                        // Tables are filtered on ModelTable.IDModelProperty with the upper-cased
                        // Id.
                        collection.Init(ModelTable.IDModelProperty , Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        /// <summary>
		/// Gets the related child collection of ModelAttributeTable objects
		/// </summary>
		public ModelAttributeTables ModelAttributeTables
        {
            get
            {
                // Lazy ModelAttributeTables, created on first read when Id is not null.
                return EnsureInitialized(ref _collModelAttributeTables, () =>
                {
                    ModelAttributeTables collection = null;
                    if (Id != null)
                    {
                        collection = Repository.Factory.CreateModelAttributeTables(this, false);
                        // Attribute tables are matched on ModelAttributeTable.IDModelProperty
                        // against the upper-cased Id.
                        collection.Init(ModelAttributeTable.IDModelProperty , Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        /// <summary>
		/// Gets the related child collection of ModelReplicationVariableSet objects
		/// </summary>
		public ModelReplicationVariableSets ModelReplicationVariableSets
        {
            get
            {
                // Lazy ModelReplicationVariableSets built through Repository.Factory.
                return EnsureInitialized(ref _collModelReplicationVariableSets, () =>
                {
                    ModelReplicationVariableSets collection = null;
                    if (Id != null)
                    {
                        collection = Repository.Factory.CreateModelReplicationVariableSets(this, false);
                        // Filter uses ModelReplicationVariableSet.IDModelProperty and the
                        // upper-cased Id.
                        collection.Init(ModelReplicationVariableSet.IDModelProperty , Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        /// <summary>
		/// Gets the related child collection of ModelScript objects
		/// </summary>
		public ModelScripts ModelScripts
        {
            get
            {
                // Lazy ModelScripts, created on first read when Id is not null.
                return EnsureInitialized(ref _collModelScripts, () =>
                {
                    ModelScripts collection = null;
                    if (Id != null)
                    {
                        collection = Repository.Factory.CreateModelScripts(this, false);
                        // Scripts are matched on ModelScript.IDModelProperty against the
                        // upper-cased Id text.
                        collection.Init(ModelScript.IDModelProperty , Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        /// <summary>
		/// Gets the related child collection of ModelDocumentationWord objects
		/// </summary>
		public ModelDocumentationWords ModelDocumentationWords
        {
            get
            {
                // Lazy ModelDocumentationWords built through Repository.Factory.
                return EnsureInitialized(ref _collModelDocumentationWords, () =>
                {
                    ModelDocumentationWords collection = null;
                    if (Id != null)
                    {
                        collection = Repository.Factory.CreateModelDocumentationWords(this, false);
                        // Filter uses ModelDocumentationWord.IDModelProperty and the upper-cased
                        // Id.
                        collection.Init(ModelDocumentationWord.IDModelProperty , Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        /// <summary>
		/// Gets the related child collection of ModelPreferredRole objects
		/// </summary>
		public ModelPreferredRoles ModelPreferredRoles
        {
            get
            {
                // Lazy ModelPreferredRoles; unlike the collections above, its filter property is
                // not IDModelProperty.
                return EnsureInitialized(ref _collModelPreferredRoles, () =>
                {
                    ModelPreferredRoles collection = null;
                    if (Id != null)
                    {
                        collection = Repository.Factory.CreateModelPreferredRoles(this, false);
                        // Preferred roles are matched on IDProjectOrModelProperty, still with this
                        // model's upper-cased Id as the value.
                        collection.Init(ModelPreferredRole.IDProjectOrModelProperty , Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        /// <summary>
		/// Gets the related child collection of ModelUserPermission objects
		/// </summary>
		public ModelUserPermissions ModelUserPermissions
        {
            get
            {
                // Lazy ModelUserPermissions, created on first read when Id is not null.
                return EnsureInitialized(ref _collModelUserPermissions, () =>
                {
                    ModelUserPermissions collection = null;
                    if (Id != null)
                    {
                        collection = Repository.Factory.CreateModelUserPermissions(this, false);
                        // User permissions are filtered on IDProjectOrModelProperty with the
                        // upper-cased Id.
                        collection.Init(ModelUserPermission.IDProjectOrModelProperty , Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        /// <summary>
		/// Gets the related child collection of ModelRole objects
		/// </summary>
		public ModelRoles ModelRoles
        {
            get
            {
                // Lazy ModelRoles; once loaded, it is the first collection invalidated and saved.
                return EnsureInitialized(ref _collModelRoles, () =>
                {
                    ModelRoles collection = null;
                    if (Id != null)
                    {
                        collection = Repository.Factory.CreateModelRoles(this, false);
                        // Roles are matched on ModelRole.IDProjectOrModelProperty against the
                        // upper-cased Id.
                        collection.Init(ModelRole.IDProjectOrModelProperty , Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        /// <summary>
		/// Gets the related child collection of ModelUserSetting objects
		/// </summary>
		public ModelUserSettings ModelUserSettings
        {
            get
            {
                // Lazy ModelUserSettings, created on first read when Id is not null.
                return EnsureInitialized(ref _collModelUserSettings, () =>
                {
                    ModelUserSettings collection = null;
                    if (Id != null)
                    {
                        collection = Repository.Factory.CreateModelUserSettings(this, false);
                        // User settings are filtered on IDProjectOrModelProperty with the
                        // upper-cased Id.
                        collection.Init(ModelUserSetting.IDProjectOrModelProperty , Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }
        #endregion

        #region Language specific methods
        /// <summary>
        /// Writes the only default this class sets into the data list, at NameProperty's index:
        /// Name starts as the empty string, not null, and the other three slots are left as the
        /// caller supplied them.
        /// </summary>
        internal override void InitializeDefaultValues(System.Collections.ArrayList data)
        {
            data[NameProperty.Index] = string.Empty;
        }
        #endregion

    }
}
