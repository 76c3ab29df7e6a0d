using System;
using System.ComponentModel;

using EltaNor.Common;
using ZalneZa.Common.Utils;

namespace EltaNor.ObjectProperties
{
    /// <summary>
    /// PropertyDescriptor type.
    /// </summary>
    public class PropertyDescriptor<T> : System.ComponentModel.PropertyDescriptor
    {
        #region Publics

        /// <summary>
        /// PropertyDescriptor Changed Event.
        /// </summary>
        public event EventHandler<EventArgs> Changed;

        #endregion

        #region Privates

        private readonly object _obj;
        private readonly string _description;
        private readonly string _category;
        private readonly bool _readOnly;
        private readonly string _propertyName;
        private readonly Type _componentType;
        private readonly Type _propertyType;

        #endregion

        /// <summary>
        /// The constructor.
        /// </summary>
        public PropertyDescriptor(
            object obj,
            string propertyName,
            bool readOnly,
            string name,
            string description,
            string category)
        : base(name, new Attribute[0])
        {
            // The descriptor is bound to this object; the component passed to GetValue and
            // SetValue is ignored.
            this._obj = obj;
            this._propertyName = propertyName;
            this._readOnly = readOnly;
            this._description = description;
            this._category = category;
            this._componentType = obj.GetType();
            this._propertyType = typeof(T);
        }

        #region Publics

        /// <summary>
        /// The method determines that Read Only.
        /// </summary>
        public override bool IsReadOnly 
        {
            get { return _readOnly; }
        }

        /// <summary>
        /// The method determines PD's Category
        /// </summary>
        public override string Category
        {
            get { return _category; }
        }

        /// <summary>
        /// PD Description
        /// </summary>
        public override string Description
        {
            get { return _description; }
        }

        /// <summary>
        /// The method for getting value from the obj by propertyName.
        /// </summary>
        public override object GetValue(object component)
        {
            Reflector<object> reflector = new Reflector<object>(_obj);

            T val;
            // If the reflected read fails, the default of T is shown.
            return reflector.GetPropertyValue<T>(_propertyName, out val) ? val : default(T);
        }

        /// <summary>
        /// The method for setting value to the obj.
        /// </summary>
        public override void SetValue(object component, object value)
        {
            Reflector<object> reflector = new Reflector<object>(_obj);
            // The cast throws when the value is not a T; when the write fails, no change event is
            // raised.
            if (!reflector.SetPropertyValue(_propertyName, (T)value)) 
                return;

            RaiseChanged();
        }

        /// <summary>
        /// This method checks reset values.
        /// </summary>
        public override bool CanResetValue(object component)
        {
            DefaultValueAttribute dva =
                (DefaultValueAttribute)this.Attributes[typeof(DefaultValueAttribute)];
            // The attribute list is empty at construction, so without added attributes reset is
            // never offered.
            return dva != null && dva.Value.Equals(GetValue(component));
        }

        /// <summary>
        /// This method resets values.
        /// </summary>
        public override void ResetValue(object component)
        {
            DefaultValueAttribute dva =
                (DefaultValueAttribute)this.Attributes[typeof(DefaultValueAttribute)];
            if (dva != null)
                SetValue(component, dva.Value);
        }

        /// <summary>
        /// The method checks values.
        /// </summary>
        public override bool ShouldSerializeValue(object component)
        {
            // Values are never marked for serialization.
            return false;
        }

        /// <summary>
        /// Getting Component's type.
        /// </summary>
        public override Type ComponentType
        {
            get { return _componentType; }
        }

        /// <summary>
        /// Getting Property's type.
        /// </summary>
        public override Type PropertyType
        {
            get { return _propertyType; }
        }

        /// <summary>
        /// This method for changed event when you change of pd.
        /// </summary>
        public void RaiseChanged()
        {
            if (Changed != null) 
                Changed(this, EventArgs.Empty);
        }
        #endregion
    }
}
