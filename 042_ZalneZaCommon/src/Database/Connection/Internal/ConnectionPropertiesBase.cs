using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace ZalneZa.Common.Database.Connection.Internal
{
    /// <summary>
    /// Base of the property tables. Derived tables fill their ConnectionProperty properties with
    /// Prop or Unsupported; enumerating a table yields its supported properties.
    /// </summary>
    internal abstract class ConnectionPropertiesBase : IEnumerable<ConnectionProperty>
    {
        protected static ConnectionProperty Unsupported
        {
            get { return ConnectionProperty.Unsupported; }
        }

        /// <summary>
        /// A setting with no default; the first name is the key written out.
        /// </summary>
        protected static ConnectionProperty Prop(params string[] names)
        {
            return new ConnectionProperty(null, names);
        }

        protected static ConnectionProperty Prop(object defaultValue, params string[] names)
        {
            return new ConnectionProperty(defaultValue, names);
        }

        public IEnumerator<ConnectionProperty> GetEnumerator()
        {
            return GetType().GetProperties()
                .Where(p => p.PropertyType == typeof(ConnectionProperty))
                .Select(p => (ConnectionProperty)p.GetValue(this, null))
                .Where(p => p != null && p != ConnectionProperty.Unsupported)
                .GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
