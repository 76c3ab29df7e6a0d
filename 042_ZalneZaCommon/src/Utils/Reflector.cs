using System;
using System.Reflection;
using ZalneZa.Common.Exceptions;

namespace ZalneZa.Common.Utils
{
    /// <summary>
    /// Represents a reflector object of <typeparamref name="T"/> type.
    /// </summary>
    /// <typeparam name="T">Represents type of inner object that has to reflected.</typeparam>
    public class Reflector<T> where T : class
    {
        private readonly T _innerObject;

        /// <summary>
        /// Initializes a new instance of the <see cref="Reflector&lt;T&gt;"/> class.
        /// </summary>
        /// <param name="innerObject">The inner object.</param>
        public Reflector(object innerObject)
        {
            // An object that is not a T leaves the inner object null, and every later member
            // lookup then throws NullReferenceException.
            _innerObject = innerObject as T;
        }

        #region Properties

        public T InnerObject
        {
            get { return _innerObject; }
        }
        #endregion /* Properties */

        #region Methods

        #region GetFieldValue

        /// <summary>
        /// Gets the field value with specified name.
        /// </summary>
        /// <typeparam name="TV">Type of field.</typeparam>
        /// <param name="name">The name of field.</param>
        /// <returns></returns>
        public TV GetFieldValue<TV>(string name)
        {
            // Short overloads search non-public instance members only, so a public field is not
            // found here.
            return this.GetFieldValue<TV>(name, false, true);
        }

        /// <summary>
        /// Gets the field value.
        /// </summary>
        /// <typeparam name="TV">Type of field.</typeparam>
        /// <param name="name">The name.</param>
        /// <param name="isStatic">if set to <c>true</c> field is static.</param>
        /// <param name="isPrivate">if set to <c>true</c> field is private.</param>
        /// <returns></returns>
        public TV GetFieldValue<TV>(string name, bool isStatic, bool isPrivate)
        {
            // A NonPublic lookup does not return private members declared on base classes of the
            // runtime type.
            var fieldInfo = _innerObject.GetType().GetField(name, GetBindingFlags(isStatic, isPrivate));

            if (fieldInfo != null)
            {
                // The cast throws InvalidCastException on a type mismatch, and
                // NullReferenceException when a null value is cast to a non-nullable value type.
                return (TV)fieldInfo.GetValue(_innerObject);
            }
            throw new InvalidMemberException(name);
        }
        #endregion /* GetFieldValue */

        #region GetIndexerValue

        /// <summary>
        /// Gets the value of indexer property (this[]) with specified index.
        /// </summary>
        /// <typeparam name="TV">Type of indexed member.</typeparam>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        public TV GetIndexerValue<TV>(object index)
        {
            return this.GetIndexerValue<TV>(index, true);
        }

        /// <summary>
        /// Gets the type of the indexer value, whether it is private.
        /// </summary>
        /// <typeparam name="TV">Type of indexed member.</typeparam>
        /// <param name="index">The index.</param>
        /// <param name="isPrivate">if set to <c>true</c> indexer is private.</param>
        /// <returns></returns>
        public TV GetIndexerValue<TV>(object index, bool isPrivate)
        {
            // An indexer compiles to a get_Item accessor. With overloaded indexers GetMethod
            // throws AmbiguousMatchException, so use the CallMethod overload that takes parameter
            // types.
            return (TV)this.CallMethod("get_Item", false, isPrivate, index);
        }
        #endregion /* GetIndexerValue */

        #region GetPropertyValue

        /// <summary>
        /// Gets the property value with specified name.
        /// </summary>
        /// <typeparam name="TV">Type of property.</typeparam>
        /// <param name="name">The name of property.</param>
        /// <returns></returns>
        public TV GetPropertyValue<TV>(string name)
        {
            return this.GetPropertyValue<TV>(name, false, true);
        }

        /// <summary>
        /// Try to get the property value with specified name.
        /// </summary>
        /// <typeparam name="TV">Type of property.</typeparam>
        /// <param name="name">The name of property.</param>
        /// <returns></returns>
        public bool GetPropertyValue<TV>(string name, out TV result)
        {
            result = default(TV);

            try
            {
                // Unlike the short GetPropertyValue, this form searches public members only. Only
                // a missing member returns false; cast errors and exceptions from the getter still
                // propagate.
                result = this.GetPropertyValue<TV>(name, false, false);

                return true;
            }
            catch (InvalidMemberException )
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the property value.
        /// </summary>
        /// <typeparam name="TV">Type of property.</typeparam>
        /// <param name="name">The name.</param>
        /// <param name="isStatic">if set to <c>true</c> property is static.</param>
        /// <param name="isPrivate">if set to <c>true</c> property is private.</param>
        /// <returns></returns>
        public TV GetPropertyValue<TV>(string name, bool isStatic, bool isPrivate)
        {
            var propertyInfo = _innerObject.GetType().GetProperty(name, GetBindingFlags(isStatic, isPrivate));

            if (propertyInfo != null)
            {
                // The binding flags select the property, but its getter can have its own
                // visibility, so the public accessor is tried first and then a non-public one.
                var methodInfo = propertyInfo.GetGetMethod() ?? propertyInfo.GetGetMethod(true);
                if (methodInfo != null)
                    return (TV)methodInfo.Invoke(_innerObject, null);
            }
            throw new InvalidMemberException(name);
        }
        #endregion /* GetPropertyValue */

        #region SetPropertyValue

        /// <summary>
        /// Set the property value with specified name and value.
        /// </summary>
        public bool SetPropertyValue<TV>(string name, TV value)
        {
            try
            {
                // Public instance properties only. A property with no setter also reports false,
                // but exceptions thrown by the setter itself still propagate.
                this.SetPropertyValue(name, value, false, false);

                return true;
            }
            catch (InvalidMemberException)
            {
                return false;
            }
        }

        /// <summary>
        /// Sets the property value with specified name and value.
        /// </summary>
        /// <typeparam name="TV">Type of property.</typeparam>
        /// <param name="name">The name of property.</param>
        /// <param name="value">The <paramref name="value"/> to be assigned to the property.</param>
        /// <param name="isStatic"><c>true</c> if property is static.</param>
        /// <param name="isPrivate"><c>true</c> if property is private.</param>
        public void SetPropertyValue<TV>(string name, TV value, bool isStatic, bool isPrivate)
        {
            var propertyInfo = _innerObject.GetType().GetProperty(name, GetBindingFlags(isStatic, isPrivate));

            if (propertyInfo != null)
            {
                // A property with a non-public setter, such as private set, is still written
                // through the non-public fallback.
                var methodInfo = propertyInfo.GetSetMethod() ?? propertyInfo.GetSetMethod(true);
                if (methodInfo != null)
                {
                    methodInfo.Invoke(_innerObject, new object[] { value });

                    return;
                }
            }
            throw new InvalidMemberException(name);
        }
        #endregion /* SetPropertyValue */

        #region CallMethod

        /// <summary>
        /// Calls field/property/method with specified name.
        /// </summary>
        /// <param name="name">The name of field/property/method.</param>
        /// <returns></returns>
        public object CallMethod(string name)
        {
            // Despite the name, this looks up methods only. It searches non-public instance
            // members and calls the method with no arguments.
            return this.CallMethod(name, false, true);
        }

        /// <summary>
        /// Calls field/property/method with specified name.
        /// </summary>
        /// <param name="name">The name of field/property/method.</param>
        /// <param name="isStatic">if set to <c>true</c> field/property/method is static.</param>
        /// <param name="isPrivate">if set to <c>true</c> field/property/method is private.</param>
        /// <returns></returns>
        public object CallMethod(string name, bool isStatic, bool isPrivate)
        {
            // The null binds to the object[] overload because that is the more specific
            // conversion, so the method is invoked with no arguments.
            return this.CallMethod(name, isStatic, isPrivate, null);
        }

        /// <summary>
        /// Calls field/property/method with specified name and parameter.
        /// </summary>
        /// <param name="name">The name of field/property/method.</param>
        /// <param name="parameter">The parameter.</param>
        /// <returns></returns>
        public object CallMethod(string name, object parameter)
        {
            return this.CallMethod(name, false, true, parameter);
        }

        /// <summary>
        /// Calls field/property/method with specified name and parameter.
        /// </summary>
        /// <param name="name">The name of field/property/method.</param>
        /// <param name="isStatic">if set to <c>true</c> field/property/method is static.</param>
        /// <param name="isPrivate">if set to <c>true</c> field/property/method is private.</param>
        /// <param name="parameter">The parameter.</param>
        /// <returns></returns>
        public object CallMethod(string name, bool isStatic, bool isPrivate, object parameter)
        {
            // Wraps a single argument; an array passed through this overload becomes one argument,
            // not the argument list.
            return this.CallMethod(name, isStatic, isPrivate, new object[] { parameter });
        }

        /// <summary>
        /// Calls field/property/method with specified name and parameters.
        /// </summary>
        /// <param name="name">The name of field/property/method.</param>
        /// <param name="parameters">The method parameters.</param>
        /// <returns></returns>
        public object CallMethod(string name, object[] parameters)
        {
            return this.CallMethod(name, false, true, parameters);
        }

        /// <summary>
        /// Calls field/property/method with specified name and parameters.
        /// </summary>
        /// <param name="name">The name of field/property/method.</param>
        /// <param name="isStatic">if set to <c>true</c> field/property/method is static.</param>
        /// <param name="isPrivate">if set to <c>true</c> field/property/method is private.</param>
        /// <param name="parameters">The method parameters.</param>
        /// <returns></returns>
        public object CallMethod(string name, bool isStatic, bool isPrivate, object[] parameters)
        {
            // GetMethod without parameter types throws AmbiguousMatchException when the name is
            // overloaded. Invoke wraps exceptions from the target in TargetInvocationException.
            var methodInfo = _innerObject.GetType().GetMethod(name, GetBindingFlags(isStatic, isPrivate));

            if (methodInfo != null)
            {
                return methodInfo.Invoke(_innerObject, parameters);
            }
            throw new InvalidMemberException(name);
        }

        /// <summary>
        /// Calls field/property/method with specified name and parameters.
        /// </summary>
        /// <param name="name">The name of field/property/method.</param>
        /// <param name="isStatic">if set to <c>true</c> field/property/method is static.</param>
        /// <param name="isPrivate">if set to <c>true</c> field/property/method is private.</param>
        /// <param name="parameters">The method parameters.</param>
        /// <param name="parametersTypes">The method parameters types.</param>
        /// <returns></returns>
        public object CallMethod(string name, bool isStatic, bool isPrivate, object[] parameters, Type[] parametersTypes)
        {
            // Parameter types select one overload, and the parameters array must match them in
            // count and order.
            var methodInfo = _innerObject.GetType().GetMethod(name, GetBindingFlags(isStatic, isPrivate), null, parametersTypes, null);

            if (methodInfo != null)
            {
                return methodInfo.Invoke(_innerObject, parameters);
            }
            throw new InvalidMemberException(name);
        }
        #endregion /* CallMethod */

        #region Private methods

        /// <summary>
        /// Gets the binding flags.
        /// </summary>
        /// <param name="isStatic">if set to <c>true</c> field/property/method is static.</param>
        /// <param name="isPrivate">if set to <c>true</c> field/property/method is private.</param>
        /// <returns></returns>
        private static BindingFlags GetBindingFlags(bool isStatic, bool isPrivate)
        {
            // Exactly one of Static or Instance and one of NonPublic or Public is set, so a lookup
            // never covers public and non-public members together.
            var flags = BindingFlags.Default;

            if (isStatic)
            {
                flags |= BindingFlags.Static;
            }
            else
            {
                flags |= BindingFlags.Instance;
            }

            if (isPrivate)
            {
                flags |= BindingFlags.NonPublic;
            }
            else
            {
                flags |= BindingFlags.Public;
            }

            return flags;
        }
        #endregion

        #endregion /* Methods */
    }
}
