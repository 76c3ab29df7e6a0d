using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace ZalneZa.Common.Utils
{
	/// <summary>
	/// Can store the structure of an object to test for difference between object states at different times.
	/// </summary>
	public class ObjectSnapshot
	{
		/// <summary>
		/// Keyed by PropertyInfo from the instance's own runtime type, so only snapshots of the
		/// same runtime type share keys.
		/// </summary>
		private readonly IDictionary<PropertyInfo, object> _propertyValues = new Dictionary<PropertyInfo, object>();

		/// <summary>
		/// Create new <see cref="ObjectSnapshot"/> using the defined <paramref name="instance"/>.
		/// </summary>
		/// <param name="instance">The <paramref name="instance"/> from which the <see cref="ObjectSnapshot"/> is created</param>
		/// <returns>new <see cref="ObjectSnapshot"/></returns>
		public static ObjectSnapshot CreateFromPublicProperties(object instance)
		{
			// Property names are taken from typeof(T), but values are read from the instance's
			// runtime type. A name missing from that type is skipped.
			return new ObjectSnapshot(instance, instance.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Select(p => p.Name).ToArray());
		}

		/// <summary>
		/// Create new <see cref="ObjectSnapshot"/> using the defined <paramref name="instance"/>.
		/// </summary>
		/// <typeparam name="T">The type of the snapshot</typeparam>
		/// <param name="instance">The <paramref name="instance"/> from which the <see cref="ObjectSnapshot"/> is created</param>
		/// <returns>new <see cref="ObjectSnapshot"/></returns>
		public static ObjectSnapshot CreateFromType<T>(object instance)
		{
			return new ObjectSnapshot(instance, typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance).Select(p => p.Name).ToArray());
		}

		/// <summary>
		/// Create new <see cref="ObjectSnapshot"/> using the defined <paramref name="instance"/> and <paramref name="interfaces"/>
		/// </summary>
		/// <param name="instance">The <paramref name="instance"/> from which the <see cref="ObjectSnapshot"/> is created</param>
		/// <param name="interfaces">The <paramref name="interfaces"/> that should be used to to define the structure of the snapshot</param>
		/// <returns>new <see cref="ObjectSnapshot"/></returns>
		public static ObjectSnapshot CreateFromInterfaces(object instance, params Type[] interfaces)
		{
			var properties = interfaces.SelectMany(i => i.GetProperties(BindingFlags.Public | BindingFlags.Instance), (i, p) => p.Name).Distinct().ToArray();
			return new ObjectSnapshot(instance, properties);
		}

		/// <summary>
		/// Create new <see cref="ObjectSnapshot"/> using the defined <paramref name="objectInstance"/> and <paramref name="includedProperties"/>
		/// </summary>
		/// <param name="objectInstance">The <paramref name="objectInstance"/> from which the <see cref="ObjectSnapshot"/> is created</param>
		/// <param name="includedProperties">The <paramref name="includedProperties"/> that should be used to to define the structure of the snapshot</param>
		public ObjectSnapshot(object objectInstance, params string[] includedProperties)
		{
			if (includedProperties == null) includedProperties = new string[0];
			// Names that match no public instance property are ignored without an error.
			var properties = objectInstance.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => includedProperties.Contains(p.Name));
			foreach (var property in properties)
			{
				_propertyValues[property] = property.GetValue(objectInstance, null);
			}

			TreatNullAndEmptyStringAsEqual = true;
		}

		/// <summary>
		/// Get or set if null and empty strings should be treated as equal
		/// </summary>
		public bool TreatNullAndEmptyStringAsEqual { get; set; }

		/// <summary>
		/// Test if <see cref="ObjectSnapshot"/> is equal to other <see cref="ObjectSnapshot"/>.
		/// </summary>
		/// <param name="other">The other <see cref="ObjectSnapshot"/></param>
		/// <returns>true if equal otherwise false</returns>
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
			foreach (var kvp in _propertyValues)
			{
				object otherValue;
				if (other._propertyValues.TryGetValue(kvp.Key, out otherValue))
				{
					// With the flag on, a null string and "" count as equal. Other values use
					// object.Equals, so reference types without an override compare by identity.
					if ((TreatNullAndEmptyStringAsEqual &&
					     kvp.Key.PropertyType == typeof (string) &&
					     string.IsNullOrEmpty(otherValue as string) &&
					     string.IsNullOrEmpty(kvp.Value as string)) ||
					    Equals(otherValue, kvp.Value))
					{
						continue;
					}
					
					return false;
				}
				return false;
			}

			return true;
		}

		/// <summary>
		/// Test if this <see cref="ObjectSnapshot"/> is equal to other <see cref="ObjectSnapshot"/>. The <paramref name="obj"/> can be a <see cref="ObjectSnapshot"/> or another object
		/// </summary>
		/// <param name="obj">The <paramref name="obj"/> to test</param>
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

			if (obj.GetType() != typeof(ObjectSnapshot))
			{
				return false;
			}

			return Equals((ObjectSnapshot)obj);
		}

		/// <summary>
		/// Gets the hashcode of the snapshot.
		/// </summary>
		/// <returns>A hashcode</returns>
		public override int GetHashCode()
		{
			if (_propertyValues == null)
			{
				return 0;
			}

			// Uses the dictionary's reference hash, so equal snapshots usually get different hash
			// codes; avoid using them as hash keys.
			return _propertyValues.GetHashCode();
		}
	}
}
