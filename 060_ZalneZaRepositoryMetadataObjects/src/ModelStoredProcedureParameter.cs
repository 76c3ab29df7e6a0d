/*
 * Represents one stored-procedure parameter record whose seven fields sit in RawData and are read
 * and written through the static PropertyDescriptor fields via GetValue and SetValue. It points to
 * its parent through IDModelStoredProcedure and to a data type through IDDataType. Both are stored
 * as ids, and the object-valued properties resolve them on each read through the matching
 * GetOrSelect helper. It owns no child collections, so the structural overrides do nothing, refuse
 * children or save only this object. A parent change goes through the IDModelStoredProcedure
 * setter, which stores the id before notifying the base class.
 */
using System;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Utils;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

using ZalneZa.Repository.Metadata.Exceptions;


namespace ZalneZa.Repository.Metadata.Objects
{
    // ReSharper disable once InheritdocConsiderUsage
    /// <inheritdoc />
    public class ModelStoredProcedureParameter : DataObjectBase
    {
		#region ctor
		
        /// <summary>
        /// Use it for creation of new ModelStoredProcedureParameter
        /// </summary>
        protected internal ModelStoredProcedureParameter() : base() {}

        #endregion

        #region implement abstract members
        
		/// <inheritdoc />
        public override string IdentificationName => GetValue<string>(NameProperty);

        /// <inheritdoc />
        internal override ObjectDescriptor ObjectTypeDescriptor => ObjectType;

        /// <inheritdoc />
        internal override PropertyDescriptor[] PropertyDescriptors => AllDescriptors;

        /// <inheritdoc />
        internal override int InitialCapacity => 8;
        
        #endregion

        #region structural methods

        /// <inheritdoc />
        internal override void Cleanup()
        {
   		    // With no cached child collections to drop, cleanup only has to invalidate the raw
   		    // field values.
   		    RawData.Invalidate();
        }

        /// <inheritdoc />
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
        }

        /// <inheritdoc />
        protected override void FreeChildUnchangedLazyProperties()
        {
        }

        /// <inheritdoc />
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
        }

        /// <inheritdoc />
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            // Cannot have child objects
            return false;
        }
		
        /// <inheritdoc />
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // Update self only (child objects are saved when saving parents (I + L) or when saving their parent collections directly)
            if (IsValid && (IsCheckedout || IsNew))
            {
                // throwException is passed to Update unchanged, and a false result ends the call
                // with false.
                if (!Update(throwException))
                    return false;
			}

            // Also reached when nothing was saved, so an invalid object, or one neither checked
            // out nor new, reports success.
            return true;
        }
		
        /// <inheritdoc />
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // No parent was passed -> Return true only if there is no parent, false otherwise
            if (parentObject == null)
                return true;

            // The stored parent id is read with the caller's user, and a match means this
            // parameter belongs to parentObject.
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, IDModelStoredProcedureProperty))
                return true;

            // A non-null parent whose Id differs from the stored IDModelStoredProcedure is not
            // this parameter's parent.
            return false;
        }

        /// <inheritdoc />
        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // Hands the stored parent id, read for this user, to the base class. The
            // IDModelStoredProcedure setter calls this right after writing a new value.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, IDModelStoredProcedureProperty));
        }

        #endregion

        /// <summary>
		/// Container for the history records of the ModelStoredProcedureParameter object. 
        /// </summary>
        public ModelStoredProcedureParameterHistories History => Repository.Factory.CreateModelStoredProcedureParameterHistories(Repository, this);

        #region Properties

        /// <summary>
		/// Data type identifier
        /// </summary>
        public static readonly PropertyDescriptor IDDataTypeProperty = new PropertyDescriptor("IDDataType", 1, false, 0);

        /// <summary>
		/// Parent object identifier
        /// </summary>
        public static readonly PropertyDescriptor IDModelStoredProcedureProperty = new PropertyDescriptor("IDModelStoredProcedure", 2, false, 0);

        /// <summary>
		/// Object name
        /// </summary>
        public static readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 3, false, 50);

        /// <summary>
		/// Object description
        /// </summary>
        public static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 4, true, 200);

        /// <summary>
		/// Ordinal number
        /// </summary>
        public static readonly PropertyDescriptor OrdinalProperty = new PropertyDescriptor("Ordinal", 5, false, 0);

        /// <summary>
		/// Direction
        /// </summary>
        public static readonly PropertyDescriptor DirectionProperty = new PropertyDescriptor("Direction", 6, false, 0);

        /// <summary>
		/// Default value
        /// </summary>
        public static readonly PropertyDescriptor DefaultValueProperty = new PropertyDescriptor("DefaultValue", 7, false, 255);

        #endregion

        #region Champs

        /// <inheritdoc />
        public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ModelStoredProcedureParameter", "ModelStoredProcedureParameter", IDModelStoredProcedureProperty, null);

        /// <summary>
        /// Returned by PropertyDescriptors and lists the seven descriptors in index order 1 to 7. A
        /// descriptor left out of this array is not reported by PropertyDescriptors.
        /// </summary>
        private static readonly PropertyDescriptor[] AllDescriptors = new[] {
            IDDataTypeProperty,
            IDModelStoredProcedureProperty,
            NameProperty,
            DescriptionProperty,
            OrdinalProperty,
            DirectionProperty,
            DefaultValueProperty };

        #endregion

        #region Relations
        /// <summary>
		/// Associated lookup value from DatabaseProviderDataTypes collection
        /// </summary>
        public ObjectId DataTypeID
        {
            // Raw data type id, returned even when empty, unlike the DataType getter, which throws
            // on an empty id.
            get => GetValue<ObjectId>(IDDataTypeProperty);
            // Writes the id without the ValidateObjectPropertyValue check that the DataType setter
            // performs, and can only be called from inside the assembly.
            internal set => SetValue<ObjectId>(IDDataTypeProperty, value);
        }

        /// <summary>
		/// Associated type (DatabaseProviderDataType) object
        /// </summary>
        /// <seealso cref="IDDataTypeProperty"/>
        public DatabaseProviderDataType DataType
        {
            get
			{
				// The lookup needs an id, so the stored IDDataType is read and tested first.
				var id = GetValue<ObjectId>(IDDataTypeProperty);
				// InitializeDefaultValues gives IDDataType no default, so reading DataType on a
				// new parameter before a type is assigned throws here.
				if (ObjectId.IsNullOrEmpty(id))
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "DataType");
				
                // Only the id is stored, so the object is fetched through
                // DatabaseProviderDataTypes.GetOrSelect each time this getter runs.
                return DatabaseProviderDataTypes.GetOrSelect(Repository, id);
			}

            set
            {
                // The object is checked against IDDataTypeProperty before anything is written.
                ValidateObjectPropertyValue(IDDataTypeProperty, value, "DataType");

                // Stores only the object's Id, and the DataType getter resolves it back through
                // the lookup above.
                SetValue(IDDataTypeProperty, value.Id);
            }
        }

        /// <summary>
		/// Parent object identifier
        /// </summary>
        /// <seealso cref="IDModelStoredProcedureProperty"/>
        public ObjectId IDModelStoredProcedure
        {
            // Plain id read; the ModelStoredProcedure property resolves the same stored id to the
            // parent object.
            get => GetValue<ObjectId>(IDModelStoredProcedureProperty);

            set
            {
                ValidatePropertyValue(IDModelStoredProcedureProperty, value, "IDModelStoredProcedure");

                // The new id must be in RawData before OnObjectParentChanged runs, because that
                // method reads it back from RawData rather than receiving the value.
                SetValue(IDModelStoredProcedureProperty, value);
                OnObjectParentChanged(CurrentUser);
            }
        }

        /// <summary>
		/// Parent object
        /// </summary>
        /// <seealso cref="IDModelStoredProcedureProperty"/>
        public ModelStoredProcedure ModelStoredProcedure => ModelStoredProcedures.GetOrSelect(Repository, GetValue<ObjectId>(IDModelStoredProcedureProperty));
        #endregion

        #region Members

        /// <summary>
		/// Object name
        /// </summary>
        public string Name
        {
            get => GetValue<string>(NameProperty);

            set
            {
                // Name is also returned as IdentificationName, and the parameters collection finds
                // members by it, comparing both sides upper-cased.
                ValidatePropertyValue(NameProperty, value, "Name");

                SetValue(NameProperty, value);
            }
        }

        /// <summary>
		/// Object description
        /// </summary>
        public string Description
        {
            get => GetValue<string>(DescriptionProperty);

            set
            {
                // Description is the only descriptor here built with true as its third argument,
                // and InitializeDefaultValues gives it no default.
                ValidatePropertyValue(DescriptionProperty, value, "Description");

                SetValue(DescriptionProperty, value);
            }
        }

        /// <summary>
		/// Ordinal number
        /// </summary>
        public int Ordinal
        {
            get => GetValue<int>(OrdinalProperty);

            set
            {
                // New parameters start with Ordinal 0, and this setter does not compare it with
                // the ordinals of sibling parameters.
                ValidatePropertyValue(OrdinalProperty, value, "Ordinal");

                SetValue(OrdinalProperty, value);
            }
        }

        /// <summary>
		/// Direction
        /// </summary>
        public int Direction
        {
            get => GetValue<int>(DirectionProperty);

            set
            {
                // Direction is kept as a plain int with 0 as its default, and this class gives its
                // values no meaning.
                ValidatePropertyValue(DirectionProperty, value, "Direction");

                SetValue(DirectionProperty, value);
            }
        }

        /// <summary>
		/// Default value
        /// </summary>
        public string DefaultValue
        {
            get => GetValue<string>(DefaultValueProperty);

            set
            {
                // DefaultValue is held as a string whatever the parameter's data type, and starts
                // as an empty string.
                ValidatePropertyValue(DefaultValueProperty, value, "DefaultValue");

                SetValue(DefaultValueProperty, value);
            }
        }

        #endregion

        #region default values
        
		/// <inheritdoc />
        internal override void InitializeDefaultValues(System.Collections.ArrayList data)
        {
            // Fills the slots of a new object by each descriptor's Index. Both ids and Description
            // are left unset, and ModelStoredProcedureParameters.Add assigns
            // IDModelStoredProcedure right after InitNewObject.
            data[NameProperty.Index] = string.Empty;
            data[OrdinalProperty.Index] = 0;
            data[DirectionProperty.Index] = 0;
            data[DefaultValueProperty.Index] = string.Empty;
        }
        
        #endregion
    }
}
