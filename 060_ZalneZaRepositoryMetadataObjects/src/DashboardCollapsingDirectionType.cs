namespace ZalneZa.Repository.Metadata.Objects
{
   using System;
   using System.Collections;
   using System.Collections.Generic;
   using System.Linq.Expressions;
   using ZalneZa.Common;
   using ZalneZa.Common.Security;
   using ZalneZa.Common.Validation;
   using ZalneZa.Repository.Common.Metadata;
   using ZalneZa.Repository.Contracts.DataContracts;
   using ZalneZa.Repository.Contracts.DataContracts.Notifications;
   using ZalneZa.Repository.Metadata.Objects.Bulk;

    /// <summary>
    /// Provides a 'DashboardCollapsingDirectionType' object.
    /// </summary>
   /// <remarks>
   /// See online help or <see cref="ObjectDescriptors.DashboardCollapsingDirectionType">metadata model</see> for details.
   /// </remarks>
   public class DashboardCollapsingDirectionType : DataObjectBase
    {
        #region Ctors

        /// <summary>
        /// Initializes a new instance of the <see cref="DashboardCollapsingDirectionType"/> class.
        /// </summary>
        protected internal DashboardCollapsingDirectionType()
        {
        }

        #endregion

        #region Overrides


        /// <summary>
        /// Gets the name for this object that can be displayed in the UI.
        /// </summary>
        public override String IdentificationName
        {
            get
            {
                 // The display name is the same stored Name value that the Name property returns.
                 return this.GetValue<String>(ObjectType.Properties.Name);

            }
        }
      

        /// <summary>
        /// Returns the object descriptor base.
        /// </summary>
        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        #endregion
      
        #region Statics

      /// <summary>
      /// Gets the object descriptor of this object type.
      /// </summary>
      /// <value>The object type.</value>
      public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.DashboardCollapsingDirectionType ObjectType =  ObjectDescriptors.DashboardCollapsingDirectionType;

        #endregion

        #region Internal members

        /// <summary>
        /// collection initial capacity.
        /// </summary>
        internal override int InitialCapacity
        {
            // Starting capacity handed to the base collection for this type.
            get { return 4; }
        }
      
        internal override void Cleanup()
        {
            // Only the raw data is invalidated, because this type holds no child collections to
            // clear.
            RawData.Invalidate();
        }

        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
        }

        protected override void FreeChildUnchangedLazyProperties()
        {
        }

      internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
      {
         // The child type is unwrapped but not used, so an added child changes nothing here.
         var childType = notification.ObjectTypePacket.Unwrap();
      }

      internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
      {
      }

      
        /// <summary>
        /// The child is never stored and false is always returned, whatever object is passed.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, Boolean initializeCollection)
        {
            ObjectDescriptor childObjectType = dataObject.GetObjectType();
            bool isLazyFill = false;
        
            return isLazyFill;

      

        }

        /// <summary>
        /// Data is written only for a valid object that is checked out or new; all other states
        /// return true without writing.
        /// </summary>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {

          if (IsValid)
          {
             if (IsCheckedout || IsNew)
             {
                // A failed write returns false only when UpdateData itself reports failure,
                // depending on throwException.
                if (!UpdateData(throwException, immediateCheckin))
                {
                   return false;
                }
             }
          }

         // The recursive flag is not used because this type has no children to update.
         return true;

         
        }

        /// <summary>
        /// True only when no parent is given, so these objects are treated as having no parent
        /// object.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            if (parentObject == null)
            {
              return true;
            }
            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
        }

      internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
      {
      }

       #endregion
       
        #region Open object properties
        /// <summary>
        /// Gets/sets the value of the Name property.
        /// </summary>
        /// <value>The Name property value.</value>
        public String Name
        {
            get
            {
                return this.GetValue<String>(ObjectType.Properties.Name);
            }
            set
            {
                // Validation runs before SetValue, so a rejected value is never stored.
                this.ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");
                this.SetValue(ObjectType.Properties.Name, value);
            }
        }

        /// <summary>
        /// Gets/sets the value of the Description property.
        /// </summary>
        /// <value>The Description property value.</value>
        public String Description
        {
            get
            {
                return this.GetValue<String>(ObjectType.Properties.Description);
            }
            set
            {
                this.ValidatePropertyValue(ObjectType.Properties.Description, value, "Description");
                this.SetValue(ObjectType.Properties.Description, value);
            }
        }
        /// <summary>
        /// Gets/sets the value of the Enum property.
        /// </summary>
        /// <value>The Enum property value.</value>
        public Int32 Enum
        {
            get
            {
                return this.GetValue<Int32>(ObjectType.Properties.Enum);
            }
            set
            {
                this.ValidatePropertyValue(ObjectType.Properties.Enum, value, "Enum");
                this.SetValue(ObjectType.Properties.Enum, value);
            }
        }
        #endregion

        /// <summary>
        /// Name starts empty and Enum at zero; Description is left unset and may read back as null.
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data)
        {
            data[ObjectType.Properties.Name.Index] = String.Empty;


            data[ObjectType.Properties.Enum.Index] = 0;
        }

      

      
    }
}
