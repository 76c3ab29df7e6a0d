/*
 * Represents one visual-framework subsystem as a repository metadata object. Its values sit in
 * property slots addressed through the shared VisualFrameworkSubSystem descriptor. It owns three
 * lazily built child collections: actions, icon links, and nested subsystems that point back
 * through IDParentSubSystem. Invalidation, lazy-property unloading, child-add notifications and
 * recursive updates are forwarded only to collections whose backing field is already set, so a
 * null field is skipped and not created. Parent membership is judged from IDVisualFramework and
 * IDParentSubSystem, and the setters of both properties re-apply parent changes after storing the
 * new value.
 */
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using PostSharp.Patterns.Recording;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Recordable lets PostSharp's recording feature track changes to instances, and the collection
    /// data contract serializes it under the name VisualFrameworkSubSystems.
    /// </summary>
    [Recordable]
    [CollectionDataContract(Name = @"VisualFrameworkSubSystems")]
    public class VisualFrameworkSubSystem : DataObjectBase
    {
    #region OBJECT TYPE

        /// <summary> Gets the metadata description of the related object type. </summary> 
        public static readonly ObjectDescriptorClasses.VisualFrameworkSubSystem ObjectType = ObjectDescriptors.VisualFrameworkSubSystem;

    #endregion

    #region CONSTRUCTORS

        /// <summary> Constructor. </summary>
        protected internal VisualFrameworkSubSystem()
        { }

    #endregion

    #region IDENTIFICATION NAME AND COLLECTION TYPE

        /// <summary> Gets the object identification name.  </summary>
        public override String IdentificationName
        {
            // No separate field backs the identification name: it reads the Name slot, so it
            // follows every assignment to Name.
            get { return GetValue<String>(ObjectType.Properties.Name); }
        }

        /// <summary> Gets the metadata object type. </summary>
        public override ObjectDescriptor GetObjectType()
        {
            // Every instance returns the same static descriptor, the one used to address all
            // property slots below.
            return ObjectType;
        }

        /// <summary> Metadata objects initial capacity. </summary>
        internal override Int32 InitialCapacity
        {
            // A constant handed to the base class, the same for every instance.
            get { return 7; }
        }

        /// <summary> Object cleanup </summary>
        internal override void Cleanup()
        { 
            // Dropping the references means the next read of a public collection property builds a
            // new collection through EnsureInitialized.
            _collVisualFrameworkActions = null;
            _collVisualFrameworkIconSubsystemLinks = null;
            _collVisualFrameworkSubSystems = null;
 
            // The raw property data is invalidated after the collection references are released.
            this.RawData.Invalidate();
        }

    #endregion
    
    #region COLLECTION INVALIDATION
        
        /// <summary>Invalidate collections</summary>
        internal override void InvalidateCollections(Boolean recursive, Boolean keepPrivateData, InvalidationType invalidationType)
        {
            // A null field means the collection was never materialised, so it is skipped; reading
            // the public property here instead would create it just to invalidate it.
            if(_collVisualFrameworkActions != null)
            {
                _collVisualFrameworkActions.Invalidate(recursive, keepPrivateData, invalidationType);
            }

            if(_collVisualFrameworkIconSubsystemLinks != null)
            {
                _collVisualFrameworkIconSubsystemLinks.Invalidate(recursive, keepPrivateData, invalidationType);
            }

            if(_collVisualFrameworkSubSystems != null)
            {
                _collVisualFrameworkSubSystems.Invalidate(recursive, keepPrivateData, invalidationType);
            }

        }

        /// <summary>Free child unchanged lazy properties</summary>
        protected override void FreeChildUnchangedLazyProperties()
        {  
            // Each collection that already exists gets UnloadLazyProperties(true); collections
            // never built are left alone.
            if(_collVisualFrameworkActions != null)
            {
                _collVisualFrameworkActions.UnloadLazyProperties(true);
            }

            if(_collVisualFrameworkIconSubsystemLinks != null)
            {
                _collVisualFrameworkIconSubsystemLinks.UnloadLazyProperties(true);
            }

            if(_collVisualFrameworkSubSystems != null)
            {
                _collVisualFrameworkSubSystems.UnloadLazyProperties(true);
            }
        }

        /// <summary>Handles child object added</summary>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            // The packet is unwrapped once, and the type is then compared with each child type, so
            // only the collection whose member type matches is told about the insert.
            var childObjectType = notification.ObjectTypePacket.Unwrap();

            if (_collVisualFrameworkActions != null && childObjectType.Equals(ObjectDescriptors.VisualFrameworkAction))
            {
                _collVisualFrameworkActions.OnObjectAdded(notification);
            }                  

            if (_collVisualFrameworkIconSubsystemLinks != null && childObjectType.Equals(ObjectDescriptors.VisualFrameworkIconSubsystemLink))
            {
                _collVisualFrameworkIconSubsystemLinks.OnObjectAdded(notification);
            }                  

            // The nested-subsystem collection handles inserts of this same type, building the new
            // member itself when it accepts the notification.
            if (_collVisualFrameworkSubSystems != null && childObjectType.Equals(ObjectDescriptors.VisualFrameworkSubSystem))
            {
                _collVisualFrameworkSubSystems.OnObjectAdded(notification);
            }                  

        }
        
        /// <summary>Handles child objects in bulk added</summary>
        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
            // A bulk add carries only the type and no rows, so a matching loaded collection is
            // invalidated instead of having members inserted.
            if (_collVisualFrameworkActions != null && childObjectType.Equals(ObjectDescriptors.VisualFrameworkAction))
            {
                _collVisualFrameworkActions.Invalidate(false, true);
            }
            
            if (_collVisualFrameworkIconSubsystemLinks != null && childObjectType.Equals(ObjectDescriptors.VisualFrameworkIconSubsystemLink))
            {
                _collVisualFrameworkIconSubsystemLinks.Invalidate(false, true);
            }
            
            if (_collVisualFrameworkSubSystems != null && childObjectType.Equals(ObjectDescriptors.VisualFrameworkSubSystem))
            {
                _collVisualFrameworkSubSystems.Invalidate(false, true);
            }

        }
        
        /// <summary>Registers a child object on any appropriate collection</summary>
        internal override Boolean AddChildObject(DataObjectBase dataObject, Boolean initializeCollection)
        {
            // Children are routed by their runtime descriptor, and each branch is guarded by a
            // short-circuit check. For example, an action arriving while
            // _collVisualFrameworkActions is null and initializeCollection is false returns false
            // without touching the property getter. With initializeCollection true, the getter
            // builds the collection first and Add decides the result.
            var objectType = dataObject.GetObjectType();

            if (objectType.Equals(ObjectDescriptors.VisualFrameworkAction))
            {
                return (_collVisualFrameworkActions != null || initializeCollection) && VisualFrameworkActions.Add(dataObject);
            }

            if (objectType.Equals(ObjectDescriptors.VisualFrameworkIconSubsystemLink))
            {
                return (_collVisualFrameworkIconSubsystemLinks != null || initializeCollection) && VisualFrameworkIconSubsystemLinks.Add(dataObject);
            }

            if (objectType.Equals(ObjectDescriptors.VisualFrameworkSubSystem))
            {
                return (_collVisualFrameworkSubSystems != null || initializeCollection) && VisualFrameworkSubSystems.Add(dataObject);
            }

            // A type with no matching child collection is not registered and reports false.
            return false;
        }

        /// <summary>Performs an update on the object</summary>
        internal override Boolean PerformUpdate(Boolean recursive, Boolean throwException, Boolean immediateCheckin)
        {
            // An invalid object does nothing at all and still reports success.
            if(IsValid)
            {
                 // The object's own data is written only when it is checked out or new; otherwise
                 // only its children are visited.
                 if (IsCheckedout || IsNew)
                 {
                    if(!UpdateData(throwException, immediateCheckin))
                        return false;
                 }

                // Children are updated in a fixed order: actions, then icon links, then nested
                // subsystems. The first failure returns false at once, and any collections after
                // it are not updated.
                if(recursive && _collVisualFrameworkActions != null)
                {
                    if(!_collVisualFrameworkActions.UpdateChilds(recursive, throwException, immediateCheckin))
                      return false;
                }

                if(recursive && _collVisualFrameworkIconSubsystemLinks != null)
                {
                    if(!_collVisualFrameworkIconSubsystemLinks.UpdateChilds(recursive, throwException, immediateCheckin))
                      return false;
                }

                if(recursive && _collVisualFrameworkSubSystems != null)
                {
                    if(!_collVisualFrameworkSubSystems.UpdateChilds(recursive, throwException, immediateCheckin))
                      return false;
                }
            }

            return true;
        }

    #endregion
    
    #region OBJECT PARENT

        /// <summary>Handles object parent comparison</summary>
        internal override Boolean IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // A null parent counts as a match.
            if (parentObject == null)
            {
                return true;
            }

            // A match with the visual framework counts only when ExtraCollectionFilter on
            // IDParentSubSystem also passes. A match on the parent subsystem id counts by itself.
            // If neither matches, the object does not belong.
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDVisualFramework) &&
                ExtraCollectionFilter(user, ObjectType.Properties.IDParentSubSystem))
            {
                return true;
            }

            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDParentSubSystem))
            {
                return true;
            }

            return false;
        }

        /// <summary>Handles object parent change</summary>
        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // This follows the same two rules as IsMyParent: changes are applied under the
            // framework only when the filter passes, and always under the parent subsystem.
            if (ExtraCollectionFilter(user, ObjectType.Properties.IDParentSubSystem))
            {
                ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDVisualFramework));
            }

            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDParentSubSystem));
        }

    #endregion

    #region BULK LOAD

        /// <summary>Load data from bulk</summary>
        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
            // Each child collection loads only if the dictionary holds rows of its member type.
            // Reading the property creates the collection when it is absent.
            if(bulkData.ContainsKey(VisualFrameworkAction.ObjectType))
            {
                VisualFrameworkActions.LoadDataFromBulk(bulkData);
            }

            if(bulkData.ContainsKey(VisualFrameworkIconSubsystemLink.ObjectType))
            {
                VisualFrameworkIconSubsystemLinks.LoadDataFromBulk(bulkData);
            }

            // Nested subsystems have this class's own type, so their rows are keyed by ObjectType
            // itself.
            if(bulkData.ContainsKey(ObjectType))
            {
                VisualFrameworkSubSystems.LoadDataFromBulk(bulkData);
            }

        }
        
    #endregion
 
    #region OBJECT HISTORY
        
        /// <summary> Gets the history of the object. </summary>
        public VisualFrameworkSubSystemHistories History
        {
            // A new history collection is built through the factory on every read and is not
            // cached.
            get { return Repository.Factory.CreateVisualFrameworkSubSystemHistories(Repository, this); }
        }

    #endregion

    #region RELATIONS

        /// <summary>
        /// Gets the related RVisualFrameworkSubSystem as VisualFramework object.
        /// </summary>
        public VisualFramework VisualFramework
        {
            // The framework object is looked up again on each read from the current
            // IDVisualFramework value.
            get { return VisualFrameworks.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDVisualFramework)); }
        }


        /// <summary>
        /// Serialized as a data member; stays null until the public property is first read or
        /// Cleanup clears it.
        /// </summary>
        [DataMember(Name = "VisualFrameworkActions")]
        private VisualFrameworkActions _collVisualFrameworkActions;
        
        /// <summary>Gets the related VisualFrameworkActions.</summary>
        public VisualFrameworkActions VisualFrameworkActions
        {
            // EnsureInitialized fills the field by running the lambda. The lambda yields null when
            // this object has no Id, so an object without an id gets no action collection.
            get { return EnsureInitialized(ref _collVisualFrameworkActions, 
                                  () => 
                                  { 
                                      VisualFrameworkActions result = null;

                                      if (Id != null)
                                      { 
                                          result = Repository.Factory.CreateVisualFrameworkActions(this, false);

                                          // The child collection inherits this object's
                                          // IsPartiallyLoaded flag.
                                          result.IsPartiallyLoaded = IsPartiallyLoaded;
                                          
                                          // The collection is restricted to actions whose
                                          // IDVisualFrameworkSubSystem equals this object's id,
                                          // given as upper-case text.
                                          result.Init(VisualFrameworkAction.ObjectType.Properties.IDVisualFrameworkSubSystem, Id.ToString().ToUpper());
                                      }

                                      return result;
                                  }); }
        }
                

        [DataMember(Name = "VisualFrameworkIconSubsystemLinks")]
        private VisualFrameworkIconSubsystemLinks _collVisualFrameworkIconSubsystemLinks;
        
        /// <summary>Gets the related VisualFrameworkIconSubsystemLinks.</summary>
        public VisualFrameworkIconSubsystemLinks VisualFrameworkIconSubsystemLinks
        {
            get { return EnsureInitialized(ref _collVisualFrameworkIconSubsystemLinks, 
                                  () => 
                                  { 
                                      VisualFrameworkIconSubsystemLinks result = null;

                                      if (Id != null)
                                      { 
                                          result = Repository.Factory.CreateVisualFrameworkIconSubsystemLinks(this, false);

                                          result.IsPartiallyLoaded = IsPartiallyLoaded;
                                          
                                          // The same id-based restriction is applied to the
                                          // icon-link property IDVisualFrameworkSubSystem.
                                          result.Init(VisualFrameworkIconSubsystemLink.ObjectType.Properties.IDVisualFrameworkSubSystem, Id.ToString().ToUpper());
                                      }

                                      return result;
                                  }); }
        }
                

        [DataMember(Name = "VisualFrameworkSubSystems")]
        private VisualFrameworkSubSystems _collVisualFrameworkSubSystems;
        
        /// <summary>Gets the related VisualFrameworkSubSystems.</summary>
        public VisualFrameworkSubSystems VisualFrameworkSubSystems
        {
            get { return EnsureInitialized(ref _collVisualFrameworkSubSystems, 
                                  () => 
                                  { 
                                      VisualFrameworkSubSystems result = null;

                                      if (Id != null)
                                      { 
                                          result = Repository.Factory.CreateVisualFrameworkSubSystems(this, false);

                                          result.IsPartiallyLoaded = IsPartiallyLoaded;
                                          
                                          // The restriction uses this type's own IDParentSubSystem
                                          // property, so the collection holds the subsystems
                                          // directly beneath this one.
                                          result.Init(ObjectType.Properties.IDParentSubSystem, Id.ToString().ToUpper());
                                      }

                                      return result;
                                  }); }
        }
                
    #endregion
    #region PROPERTIES

        /// <summary> Gets/sets IDVisualFramework. </summary>
        public ObjectId IDVisualFramework
        {
          get { return GetValue<ObjectId>(ObjectType.Properties.IDVisualFramework); }
          set 
          {
              // The value is validated against the descriptor before it is stored, so a rejected
              // value leaves the slot unchanged.
              ValidatePropertyValue(ObjectType.Properties.IDVisualFramework, value, "IDVisualFramework");

              SetValue<ObjectId>(ObjectType.Properties.IDVisualFramework, value);
              
              // Parent changes are applied only after SetValue, because OnObjectParentChanged
              // reads the parent ids back from the raw data.
              OnObjectParentChanged(CurrentUser);
          }
        }

        /// <summary> Gets/sets AssemblyName. </summary>
        public String AssemblyName
        {
          get { return GetValue<String>(ObjectType.Properties.AssemblyName); }
          set 
          {
              ValidatePropertyValue(ObjectType.Properties.AssemblyName, value, "AssemblyName");

              SetValue<String>(ObjectType.Properties.AssemblyName, value);
              
          }
        }

        /// <summary> Gets/sets Description. </summary>
        public String Description
        {
          get { return GetValue<String>(ObjectType.Properties.Description); }
          set 
          {
              ValidatePropertyValue(ObjectType.Properties.Description, value, "Description");

              SetValue<String>(ObjectType.Properties.Description, value);
              
          }
        }

        /// <summary> Gets/sets Identifier. </summary>
        public Int32 Identifier
        {
          get { return GetValue<Int32>(ObjectType.Properties.Identifier); }
          set 
          {
              ValidatePropertyValue(ObjectType.Properties.Identifier, value, "Identifier");

              SetValue<Int32>(ObjectType.Properties.Identifier, value);
              
          }
        }

        /// <summary> Gets/sets Name. </summary>
        public String Name
        {
          get { return GetValue<String>(ObjectType.Properties.Name); }
          set 
          {
              ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");

              SetValue<String>(ObjectType.Properties.Name, value);
              
          }
        }

        /// <summary> Gets/sets IDParentSubSystem. </summary>
        public ObjectId IDParentSubSystem
        {
          get { return GetValue<ObjectId>(ObjectType.Properties.IDParentSubSystem); }
          set 
          {
              ValidatePropertyValue(ObjectType.Properties.IDParentSubSystem, value, "IDParentSubSystem");

              SetValue<ObjectId>(ObjectType.Properties.IDParentSubSystem, value);
              
              // As with IDVisualFramework, re-parenting runs after the new value is stored.
              OnObjectParentChanged(CurrentUser);
          }
        }

        #endregion

        /// <summary> Default values initialization. </summary>
        internal override void InitializeDefaultValues(ArrayList data)
        {
            // Only AssemblyName, Identifier and Name get defaults: two empty strings and zero. The
            // parent ids and Description are left as the data list supplies them.
            data[ObjectType.Properties.AssemblyName.Index] = String.Empty;
            data[ObjectType.Properties.Identifier.Index] = 0;
            data[ObjectType.Properties.Name.Index] = String.Empty;
        }
    }
}
