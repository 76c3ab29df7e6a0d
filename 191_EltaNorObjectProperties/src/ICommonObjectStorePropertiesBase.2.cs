using System;
using System.ComponentModel;
using AlnoLix.ObjectModel;

namespace EltaNor.ObjectProperties
{
    /// <summary>
	/// Base class for creation property pages
	/// </summary>
    [TypeConverter(typeof(ICommonObjectStoreTypeConverter))]
    public class ICommonObjectStorePropertiesBase
    {
        /// <summary>
        /// Gets the common object store connection.
        /// </summary>
        public ICOSConnection ICommonObjectStore
        {
            get
            {
                return _iICommonObjectStore;
            }
        }

        /// <summary>
        /// Set once by the constructor and only read afterwards.
        /// </summary>
        private ICOSConnection _iICommonObjectStore; 


        /// <summary>
        /// Class constructor
        /// </summary>
        public ICommonObjectStorePropertiesBase(
			ICOSConnection _ICommonObjectStore)
		{
            _iICommonObjectStore = _ICommonObjectStore;
		}
    }

    /// <summary>
    /// TypeConverter that displays ICommonObjectStore object properties
    /// </summary>
    public class ICommonObjectStoreTypeConverter : TypeConverter
    {
        private ICOSConnection _type;
        
        /// <summary>
        /// Method that's a hint to the property browser about what needs to be displayed.
		/// In this case, the property collection, if any, of the ICommonObjectStore object instance.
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
		/// for ICommonObjectStore object.
        /// <para>
        /// This method create the advanced properties collection and returns it to 
        /// the property browser UI control
        /// </para>
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            // Every descriptor except Connected reads from the connection's Parent store;
            // Connected reads the connection itself.
            _type = ((ICommonObjectStorePropertiesBase)context.Instance).ICommonObjectStore;
            
            // The grid shows these in this order unless it sorts them.
            PropertyDescriptor[] Name = new PropertyDescriptor[] {
				new NamePropertyDescriptor(this, _type.Parent),
				new DescriptionPropertyDescriptor(this, _type.Parent),
				new ConnectedPropertyDescriptor(this, _type),
				new PortPropertyDescriptor(this, _type.Parent),
                new ServerNamePropertyDescriptor(this, _type.Parent),
				new LoginAutomaticallyPropertyDescriptor(this, _type.Parent)				
			};
            return new PropertyDescriptorCollection(Name);
        }

        #region PropertyDescriptor classes

        /// <summary>
        /// ICommonObjectStore Name Property.
        /// </summary>
        private class NamePropertyDescriptor : SimplePropertyDescriptor
        {
            ICommonObjectStoreTypeConverter _parent;
            ICommonObjectStore _type;

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="_parent">ICommonObjectStoreTypeConverter</param>
            /// <param name="_type">ICommonObjectStore</param>
            public NamePropertyDescriptor(
                ICommonObjectStoreTypeConverter _parent,
                ICommonObjectStore _type) :
                base(typeof(ICommonObjectStorePropertiesBase),
                TheResources.GetString("Name_Name"),
                typeof(string))
            {
                this._parent = _parent;
                this._type = _type;
            }

            /// <summary>
            /// Get the Description
            /// </summary>
            public override string Description
            {
                get { return TheResources.GetString("Description_Name"); }
            }

            /// <summary>
            /// Get the Category
            /// </summary>
            public override string Category
            {
                get { return TheResources.GetString("Category_General"); }
            }

            /// <summary>
            /// Determines whether property is editable
            /// </summary>
            public override bool IsReadOnly
            {
                // Store details are shown for reference only; they cannot be edited from this
                // page.
                get { return true; }
            }

            /// <summary>
            /// Get the value
            /// </summary>
            public override object GetValue(object component)
            {
                return _type.Name;
            }

            /// <summary>
            /// Set the value
            /// </summary>
            public override void SetValue(object component, object value)
            {
            }
        }

        /// <summary>
        /// ICommonObjectStore Description Property.
        /// </summary>
        private class DescriptionPropertyDescriptor : SimplePropertyDescriptor
        {
            ICommonObjectStoreTypeConverter _parent;
            ICommonObjectStore _type;

            /// <summary>
            /// Class constructor
            /// </summary>
            /// <param name="_parent">ICommonObjectStoreTypeConverter</param>
            /// <param name="_type">ICommonObjectStore</param>
            public DescriptionPropertyDescriptor(
                ICommonObjectStoreTypeConverter _parent,
                ICommonObjectStore _type) :
                base(typeof(ICommonObjectStorePropertiesBase),
                TheResources.GetString("Name_Description"),
                typeof(string))
            {
                this._parent = _parent;
                this._type = _type;
            }

            /// <summary>
            /// Get the description
            /// </summary>
            public override string Description
            {
                get { return TheResources.GetString("Description_Description"); }
            }

            /// <summary>
            /// Get the Category
            /// </summary>
            public override string Category
            {
                get { return TheResources.GetString("Category_General"); }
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
                return _type.Description;
            }

            /// <summary>
            /// Set the value
            /// </summary>
            public override void SetValue(object component, object value)
            {
            }
        }

        /// <summary>
        /// ICommonObjectStore connected Property
        /// </summary>
        private class ConnectedPropertyDescriptor : SimplePropertyDescriptor
        {
            ICommonObjectStoreTypeConverter _parent;
            ICOSConnection _type;

            /// <summary>
            /// Constructor
            /// </summary>
			/// <param name="_parent">ICommonObjectStoreTypeConverter</param>
			/// <param name="_type">ICOSConnection</param>
            public ConnectedPropertyDescriptor(
                ICommonObjectStoreTypeConverter _parent,
                ICOSConnection _type) :
                base(typeof(ICommonObjectStorePropertiesBase),
                TheResources.GetString("Name_COSConnected"),
                typeof(bool))
            {
                this._parent = _parent;
                this._type = _type;
            }

            /// <summary>
            /// Get the Description
            /// </summary>
            public override string Description
            {
                get { return TheResources.GetString("Description_COSConnected"); }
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
                // Read live, so the state shown is current each time the grid refreshes.
                return _type.Connected;
            }

            /// <summary>
            /// Set the value
            /// </summary>
            public override void SetValue(object component, object value)
            {
            }
        }

        /// <summary>
        /// ICommonObjectStore PortNumber Property
        /// </summary>
        private class PortPropertyDescriptor : SimplePropertyDescriptor
        {
            ICommonObjectStoreTypeConverter _parent;
            ICommonObjectStore _type;

            /// <summary>
            /// Constructor
			/// </summary>
			/// <param name="_parent">ICommonObjectStoreTypeConverter</param>
			/// <param name="_type">ICommonObjectStore</param>
            public PortPropertyDescriptor(
                ICommonObjectStoreTypeConverter _parent,
                ICommonObjectStore _type) :
                base(typeof(ICommonObjectStorePropertiesBase),
                TheResources.GetString("Name_Port"),
                typeof(int))
            {
                this._parent = _parent;
                this._type = _type;
            }

            /// <summary>
            /// Get the description
            /// </summary>
            public override string Description
            {
                get { return TheResources.GetString("Description_Port"); }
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
                // Shown as an int, so the grid displays it as a number.
                return _type.PortNumber;
            }

            /// <summary>
            /// Set the value
            /// </summary>
            public override void SetValue(object component, object value)
            {
            }
        }

        /// <summary>
        /// ICommonObjectStore Server Property
        /// </summary>
        private class ServerNamePropertyDescriptor : SimplePropertyDescriptor
        {
            ICommonObjectStoreTypeConverter _parent;
            ICommonObjectStore _type;

            /// <summary>
            /// Constructor
			/// </summary>
			/// <param name="_parent">ICommonObjectStoreTypeConverter</param>
			/// <param name="_type">ICommonObjectStore</param>
            public ServerNamePropertyDescriptor(
                ICommonObjectStoreTypeConverter _parent,
                ICommonObjectStore _type) :
                base(typeof(ICommonObjectStorePropertiesBase),
                TheResources.GetString("Name_ServerName"),
                typeof(string))
            {
                this._parent = _parent;
                this._type = _type;
            }

            /// <summary>
            /// Get the description
            /// </summary>
            public override string Description
            {
                get { return TheResources.GetString("Description_ServerName"); }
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
                return _type.ServerName;
            }

            /// <summary>
            /// Set the value
            /// </summary>
            public override void SetValue(object component, object value)
            {
            }
        }

        /// <summary>
        /// ICommonObjectStore LoginAutomatically Property
        /// </summary>
        private class LoginAutomaticallyPropertyDescriptor : SimplePropertyDescriptor
        {
            ICommonObjectStoreTypeConverter _parent;
            ICommonObjectStore _type;

            /// <summary>
            /// Constructor
            /// </summary>
			/// <param name="_parent">ICommonObjectStoreTypeConverter</param>
			/// <param name="_type">ICommonObjectStore</param>
            public LoginAutomaticallyPropertyDescriptor(
                ICommonObjectStoreTypeConverter _parent,
                ICommonObjectStore _type) :
                base(typeof(ICommonObjectStorePropertiesBase),
                TheResources.GetString("Name_LoginAutomatically"),
                typeof(bool))
            {
                this._parent = _parent;
                this._type = _type;
            }

            /// <summary>
            /// Get the description
            /// </summary>
            public override string Description
            {
                get { return TheResources.GetString("Description_LoginAutomatically"); }
            }

            /// <summary>
            /// Get the Category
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
                // Shown for reference only; it cannot be edited from this page.
                get { return true; }
            }

            /// <summary>
            /// Get the value
            /// </summary>
            public override object GetValue(object component)
            {
                return null;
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
