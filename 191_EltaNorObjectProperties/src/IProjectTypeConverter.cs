using System;
using System.ComponentModel;
using AlnoLix.ObjectModel;

namespace EltaNor.ObjectProperties
{
    /// <summary>
	/// TypeConverter that displays IProject object properties given to the designer
	/// </summary>
    public class IProjectTypeConverter : TypeConverter
    {
        private IProject _type;
        /// <summary>
        /// Held as object so null means "not read yet"; it is read once per project.
        /// </summary>
        private object _cachedPermission;

        internal virtual ObjectPermissionAccess CachedPermission
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                if (_cachedPermission == null)
                {
                    _cachedPermission = _type.Permission;
                }
                return (ObjectPermissionAccess)_cachedPermission;
            }
        }

        /// <summary>
        /// Method that's a hint to the property browser about what needs to be displayed
        /// <para>
        /// In this case we need to return true in order for GetProperties to be called
        /// </para>
        /// </summary>
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Method that gets called to retrieve the custom property collection to display 
        /// for IProject.
        /// <para>
        /// This method create the advanced properties collection and returns it to 
        /// the property browser UI control
        /// </para>
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            // The project is taken from the grid's selected page object on every call, and the
            // cached permission is cleared when the project changes.
            IProject project = ((IProjectPropertiesBase)context.Instance).IProject;
            if (!ReferenceEquals(project, _type))
            {
                _cachedPermission = null;
            }
            _type = project;
            PropertyDescriptor[] Name = new PropertyDescriptor[] {
				new NamePropertyDescriptor(this, _type),
				new DescriptionPropertyDescriptor(this, _type)
			};
            return new PropertyDescriptorCollection(Name);
        }

        /// <summary>
        /// Property description class
        /// </summary>
        private class NamePropertyDescriptor : SimplePropertyDescriptor
        {
            IProjectTypeConverter _parent;
            IProject _type;

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="_parent">IProjectTypeConverter</param>
            /// <param name="_type">IProject</param>
            public NamePropertyDescriptor(
                IProjectTypeConverter _parent,
                IProject _type) :
                base(typeof(IProjectPropertiesBase),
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
                // Unlike reports, a project needs only Write permission to be edited, not a
                // check-out.
                get { return !(((_parent.CachedPermission & ObjectPermissionAccess.Modify) == ObjectPermissionAccess.Modify)); }
            }

            /// <summary>
            /// Get the value
            /// </summary>
            public override object GetValue(object component)
            {
                return _type.UniqueName;
            }

            /// <summary>
            /// Set the value
            /// </summary>
            public override void SetValue(object component, object value)
            {
                // Edits the UniqueName and saves at once through Update.
                _type.UniqueName = (string)value;
                _type.Update();
            }
        }

        #region PropertyDescriptor classes

        /// <summary>
        /// Property description class
        /// </summary>
        private class DescriptionPropertyDescriptor : SimplePropertyDescriptor
        {
            IProjectTypeConverter _parent;
            IProject _type;

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="_parent">IProjectTypeConverter</param>
            /// <param name="_type">IProject</param>
			public DescriptionPropertyDescriptor(
                IProjectTypeConverter _parent,
                IProject _type) :
                base(typeof(IProjectPropertiesBase),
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
                get { return !(((_parent.CachedPermission & ObjectPermissionAccess.Modify) == ObjectPermissionAccess.Modify)); }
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
                // Saved as entered, without the multi-line escaping that report descriptions use.
                _type.Description = (string)value;
                _type.Update();
            }
        }
        #endregion
    }
}
