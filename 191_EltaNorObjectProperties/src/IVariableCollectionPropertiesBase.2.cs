using System;
using System.ComponentModel;
using AlnoLix.ObjectModel;
using QuateTo.ObjectModel;

namespace EltaNor.ObjectProperties
{
    /// <summary>
	/// Base class for creation property pages
	/// </summary>
    [TypeConverter(typeof(IVariableCollectionTypeConverter))]
    public class IVariableCollectionPropertiesBase
    {
        /// <summary>
        /// Gets the variable collection.
        /// </summary>
        public IVariables IVariableCollection
        {
            get
            {
                return _IVariableCollection;
            }
        }

        /// <summary>
        /// Set once by the constructor and only read afterwards.
        /// </summary>
        private IVariables _IVariableCollection;

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="_IVariableCollection">Variable collection</param>
        
        public IVariableCollectionPropertiesBase(IVariables _IVariableCollection)
		{
		    this._IVariableCollection = _IVariableCollection;
		}
    }

    
    /// <summary>
    /// TypeConverter that displays IVariableCollection object properties
    /// </summary>
    public class IVariableCollectionTypeConverter : TypeConverter
    {
        private IVariables _type;

        /// <summary>
        /// Method that's a hint to the property browser about what needs to be displayed.
		/// In this case, the property collection, if any, of the IVariableCollection object instance.
        /// <para>
        /// We need to return true in order for GetProperties to be called
        /// </para>
        /// </summary>
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
        /// <summary>
        /// Method that gets called to retrieve the custom property collection to display 
		/// for IVariableCollection object.
        /// <para>
        /// This method create the advanced properties collection and returns it to 
        /// the property browser UI control
        /// </para>
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            // The collection is taken from the page object each time, so the count reflects the
            // page now selected.
            _type = ((IVariableCollectionPropertiesBase)context.Instance).IVariableCollection;
            PropertyDescriptor[] Name = new PropertyDescriptor[] {
				new CountPropertyDescriptor(this, _type)
			};
            return new PropertyDescriptorCollection(Name);
        }

        #region PropertyDescriptor classes

        /// <summary>
        /// IVariableCollection Count Property
        /// </summary>
        private class CountPropertyDescriptor : SimplePropertyDescriptor
        {
            IVariableCollectionTypeConverter _parent;
            IVariables _type;

            /// <summary>
            /// Constructor
			/// </summary>
			/// <param name="_parent">IVariableCollectionTypeConverter</param>
			/// <param name="_type">IVariables</param>
            public CountPropertyDescriptor(
                IVariableCollectionTypeConverter _parent,
                IVariables _type) :
                base(typeof(IVariableCollectionPropertiesBase),
                TheResources.GetString("Name_Count"),
                typeof(int))
            {
                this._parent = _parent;
                this._type = _type;
            }

            /// <summary>
            /// Get the Description
            /// </summary>
            public override string Description
            {
                get { return TheResources.GetString("Description_Count"); }
            }

            /// <summary>
            /// Get the category
            /// </summary>
            public override string Category
            {
                get { return TheResources.GetString("Category_Advanced"); }
            }

            /// <summary>
            /// Determines whether property is editable
            /// </summary>
            public override bool IsReadOnly
            {
                get { return true; }
            }

            /// <summary>
            /// Get the value
            /// </summary>
            public override object GetValue(object component)
            {
                // Read on each grid refresh; it is read-only and follows changes in the
                // collection.
                return _type.Count;
            }

            /// <summary>
            /// Set the value
            /// </summary>
            public override void SetValue(object component, object value)
            {
            }
        }

        #endregion
    }
}
