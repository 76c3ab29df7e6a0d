/*
 * Supplies two string entries, a name and a description, for the calculation held by an
 * ICalculationPropertiesBase. GetProperties takes the calculation from the context instance,
 * clears the cached permission and builds one descriptor per entry, each holding the calculation
 * and this converter. Both descriptors ask the converter for CachedPermission, so the permission
 * is read once and then reused until the next GetProperties call. Both write back by setting the
 * value and then calling Update.
 */
using System;
using System.Text;
using System.ComponentModel;
using Torvodex.Olap.ObjectModel;
using AlnoLix.ObjectModel;
using EltaNor.Common;
using System.Security;
using INamedObject = AlnoLix.ObjectModel.INamedObject;


namespace EltaNor.ObjectProperties
{
    public class ICalculationTypeConverter : TypeConverter
    {
        #region Fields (2) 

        private ICalculation
            _type;
        /// <summary>
        /// Kept boxed so that null can mark a permission not yet read, which an enum field could
        /// not express.
        /// </summary>
        private object
            _cachedPermission;
            
        #endregion Fields 

        #region Properties (1) 

        internal virtual ObjectPermissionAccess CachedPermission
        {
            get
            {
                // Permission is read once per calculation and reused; GetProperties clears it so
                // it is reread when _type changes.
                if(this._cachedPermission == null)
                    this._cachedPermission = _type.Permission;
                return (ObjectPermissionAccess)this._cachedPermission;
            }
        }

        #endregion Properties 

        #region Methods (2) 

        // Public Methods (2) 

        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            // Returning true lets TypeDescriptor callers expand the object and ask GetProperties
            // for its entries.
            return true;
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            PropertyDescriptor[]
                PropertyDescriptors;

            // The calculation comes from context.Instance, not from value. A null context, or an
            // instance that is not an ICalculationPropertiesBase, makes this line throw.
            this._type = ((ICalculationPropertiesBase)context.Instance).ICalculation;
            this._cachedPermission = null;

            System.Collections.ArrayList list = new System.Collections.ArrayList();
           
            // The order of adding sets the collection order: Name first, then Description.
            list.Add(new NamePropertyDescriptor(this, this._type));
            list.Add(new DescriptionPropertyDescriptor(this, this._type));

            PropertyDescriptors = (PropertyDescriptor[])list.ToArray(typeof(PropertyDescriptor));
            return new PropertyDescriptorCollection(PropertyDescriptors);
        }


        #endregion Methods 

        #region Nested Classes (2) 

        /// <summary>
        /// Shows the calculation's UniqueName and writes a validated new name back.
        /// </summary>
        private class NamePropertyDescriptor : TypeConverter.SimplePropertyDescriptor
        {
            #region Fields (2) 

            private ICalculationTypeConverter
                _parent;
            private ICalculation
                _type;
                
            #endregion Fields 
        
            #region Constructors (1) 

            public NamePropertyDescriptor(ICalculationTypeConverter _parent, ICalculation _type)
                : base(typeof(ICalculationPropertiesBase), TheResources.GetString("Name_Name"), typeof(string))
            {
                this._parent = _parent;
                this._type = _type;
            }

            #endregion Constructors 
            
            #region Properties (3) 

            public override string Description
            {
                get
                {
                    return TheResources.GetString("Description_Name");
                }
            }

            public override string Category
            {
                get
                {
                    return TheResources.GetString("Category_General");
                }
            }

            public override bool IsReadOnly
            {
                get
                {
                    // Editable only when the permission has the Modify bit. Modify combined with
                    // other flags masks to Modify, so this returns false; a permission without
                    // Modify masks to something else and returns true.
                    return !(((int)this._parent.CachedPermission & (int)ObjectPermissionAccess.Modify) == (int)ObjectPermissionAccess.Modify);
                }
            }
                
            #endregion Properties 
        
            #region Methods (2) 

            // Public Methods (2) 

            public override object GetValue(object component)
            {
                // Reads from the calculation captured at construction; the component argument is
                // ignored.
                return this._type.UniqueName;
            }


            public override void SetValue(object component, object value)
            {
                // An invalid name leaves the calculation unchanged and skips Update. The validator
                // gets the application's message collection, the 50 passed here and the
                // calculation-name rule.
                if(UniqueNameValidator.IsValid(
                    ObjectProperties.ApplicationConnection.Parent.Messages,
                    (string)value, 50, UniqueNameType.CalculationName))
                {
                    this._type.UniqueName = ((string)value);
                    this._type.Update();
                }
            }

                
            #endregion Methods 
                
		}

		/// <summary>
		/// Follows the same pattern as the name entry, but for Description, and has no validation
		/// before the write.
		/// </summary>
		private class DescriptionPropertyDescriptor : TypeConverter.SimplePropertyDescriptor
		{
			#region Fields (2) 

			private ICalculationTypeConverter
				_parent;
			private ICalculation
				_type;
                
			#endregion Fields 
		
			#region Constructors (1) 

			public DescriptionPropertyDescriptor(ICalculationTypeConverter _parent, ICalculation _type)
				: base(typeof(ICalculationPropertiesBase), TheResources.GetString("Name_Description"), typeof(string))
			{
				this._parent = _parent;
				this._type = _type;
			}

			#endregion Constructors 
			
			#region Properties (3) 

			public override string Description
			{
				get
				{
					return TheResources.GetString("Description_Description");
				}
			}

			public override string Category
			{
				get
				{
					return TheResources.GetString("Category_General");
				}
			}

			public override bool IsReadOnly
			{
				get
				{
                    return !(((int)this._parent.CachedPermission & (int)ObjectPermissionAccess.Modify) == (int)ObjectPermissionAccess.Modify);
				}
			}
                
			#endregion Properties 
		
			#region Methods (2) 

			// Public Methods (2) 

			public override object GetValue(object component)
			{
				return this._type.Description;
			}


			public override void SetValue(object component, object value)
			{
				// Any string, including null or empty, is stored as given before Update is called.
				this._type.Description = ((string)value);
				this._type.Update();
			}

			#endregion Methods 
		}

		#endregion Nested Classes 
	}
}
