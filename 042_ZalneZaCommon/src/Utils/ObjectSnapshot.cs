using System;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;

namespace ZalneZa.Common.Utils
{
    /// <summary>
    /// Represents a snapshot of object with all of the specified property names.
    /// </summary>
    public class ObjectSnapshot
    {
        private readonly IDictionary<PropertyInfo, object> _propertyValues = new Dictionary<PropertyInfo, object>();

        /// <summary>
        /// Creates an instance of <see cref="ObjectSnapshot" /> class.
        /// </summary>
        /// <param name="objectInstance">Instance to snapshot.</param>
        /// <param name="includedProperties">The names of properties to include in the snapshot.</param>
        public ObjectSnapshot(object objectInstance, params string[] includedProperties)
        {
            // A null name list yields an empty snapshot, and an empty snapshot equals any other
            // non-null snapshot. A null instance throws NullReferenceException from GetType.
            if (includedProperties == null)
            {
                includedProperties = new string[] { };
            }

            // Names with no public instance property on the runtime type are skipped without
            // error. Name matching is case-sensitive.
            var properties = objectInstance.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public)
                .Where(p => includedProperties.Contains(p.Name));

            foreach (var property in properties)
            {
                // Values are read once, here, so later reassignments on the object do not change
                // this snapshot. An exception from a getter propagates out of the constructor.
                this._propertyValues[property] = property.GetValue(objectInstance, null);
            }
            this.TreatNullAndEmptyStringAsEqual = true;
        }

        /// <summary>
        /// Creates a new instance of <see cref="ObjectSnapshot" /> class with all the public properties of a specified instance.
        /// </summary>
        /// <param name="instance">Instance to snapshot.</param>
        /// <returns></returns>
        public static ObjectSnapshot CreateFromPublicProperties(object instance)
        {
            return new ObjectSnapshot(instance, instance.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public).Select(p => p.Name).ToArray());
        }

        /// <summary>
        /// Creates a new instance of <see cref="ObjectSnapshot"/> class with all the public properties of a type <typeparamref name="T"/> from instance.
        /// </summary>
        /// <typeparam name="T">Generic type to snapshot.</typeparam>
        /// <param name="instance">Instance to snapshot.</param>
        /// <returns></returns>
        public static ObjectSnapshot CreateFromType<T>(object instance)
        {
            // Names come from T, but values are read from the instance's runtime type, so a T
            // property that the instance lacks publicly is skipped.
            return new ObjectSnapshot(instance, typeof(T).GetProperties(BindingFlags.Instance | BindingFlags.Public).Select(p => p.Name).ToArray());
        }

        /// <summary>
        /// Creates a new instance of <see cref="ObjectSnapshot" /> class with all the specified interface properties of a instance.
        /// </summary>
        /// <param name="instance">Instance to snapshot.</param>
        /// <param name="interfaces">The type of interfaces to snapshot.</param>
        /// <returns></returns>
        public static ObjectSnapshot CreateFromInterfaces(object instance, params Type[] interfaces)
        {
            // Note: returns only those properties who are defined on implementing type too as only those are useful for comparisions.
            var interfaceProperies = interfaces.SelectMany(i => i.GetProperties(BindingFlags.Instance | BindingFlags.Public)).Select(p => p.Name).Distinct().ToArray();

            // Explicit interface implementations are not public on the class, so the constructor's
            // filter skips them.
            return new ObjectSnapshot(instance, interfaceProperies);
        }

        /// <summary>
        /// Gets or sets a value indicating whether Snapshot should treat a null and an empty string as the same. Defaults to True.
        /// </summary>
        /// <value>
        /// True if [treat null and empty string as equal]; otherwise, false.
        /// </value>
        public bool TreatNullAndEmptyStringAsEqual
        {
            get;
            set;
        }

        /// <summary>
        /// Only properties captured in this snapshot are compared, and only this snapshot's
        /// TreatNullAndEmptyStringAsEqual applies, so a.Equals(b) can differ from b.Equals(a).
        /// </summary>
        public bool Equals(ObjectSnapshot other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            foreach (KeyValuePair<PropertyInfo, object> kvp in this._propertyValues)
            {
                object value;
                // Keys are PropertyInfo objects, so a property matches only when the other
                // snapshot holds the same PropertyInfo. A missing key counts as a difference.
                if (other._propertyValues.TryGetValue(kvp.Key, out value))
                {
                    // special handling for null and empty strings.
                    if (this.TreatNullAndEmptyStringAsEqual)
                    {
                        if (kvp.Key.PropertyType == typeof(string))
                        {
                            // With the flag on, a Name that was null before and "" after reports
                            // no change.
                            if (string.IsNullOrEmpty(value as string) && string.IsNullOrEmpty(kvp.Value as string))
                            {
                                continue;
                            } 
                        }
                    }

                    // The static object.Equals treats two nulls as equal and otherwise uses the
                    // value's own Equals.
                    if (Equals(value, kvp.Value))
                    {
                        continue;
                    }
                }
                
                return false;
            }

            return true;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // The exact type check means instances of a derived class never equal an
            // ObjectSnapshot.
            if (obj.GetType() != typeof(ObjectSnapshot))
            {
                return false;
            }

            return Equals((ObjectSnapshot)obj);
        }

        public override int GetHashCode()
        {
            if (this._propertyValues == null)
            {
                return 0;
            }

            // Equals compares only this snapshot's properties, so snapshots with different
            // property sets can be equal; a constant hash keeps hashing consistent with Equals.
            return 0;
        }
    }
}
