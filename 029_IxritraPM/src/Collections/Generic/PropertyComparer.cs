/*
 * Sorts objects of type T by the value of one property, read by reflection each time two items are
 * compared. Compare reads both values, then orders them in ascending order, or reverses that
 * result for descending order. The value is looked up by the property's name on each item's
 * runtime type, so both items must be non-null and expose a property with that name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace Ixritra.PM.Collections.Generic
{
	public class PropertyComparer<T> : IComparer<T>
	{
		PropertyDescriptor _property;
		ListSortDirection _direction;

		public PropertyComparer(PropertyDescriptor property, ListSortDirection direction)
		{
			if (property == null)
				throw new System.ArgumentNullException("property");

			_property = property;
			_direction = direction;
		}

		public int Compare(T object1, T object2)
		{
			// Get property values
			object value1 = GetPropertyValue(object1, _property.Name);
			object value2 = GetPropertyValue(object2, _property.Name);

			// Determine sort order
			int retValue = 0;
			if (_direction == ListSortDirection.Ascending)
			{
				retValue = CompareAscending(value1, value2);
			}
			else
			{
				retValue = CompareDescending(value1, value2);
			}

			// Return result
			return retValue;
		}

		public bool Equals(T object1, T object2)
		{
			return object1.Equals(object2);
		}

		public int GetHashCode(T obj)
		{
			return obj.GetHashCode();
		}

		// Compare two properties.
		private int CompareAscending(object object1, object object2)
		{
			int result;
			// Null values sort before non-null values.
			if (object1 == null)
			{
				// Ascending order puts null first. For example, (null, 5) gives -1 and (null,
				// null) gives 0. Descending order then places nulls last.
				result = (object2 == null) ? 0 : -1;
			}
			else if (object2 == null)
			{
				result = 1;
			}
			else if (object1 is IComparable)	// can ask the object compare itself.
			{
				result = ((IComparable) object1).CompareTo(object2);
			}
			else if (object1.Equals(object2))
			{
				result = 0;
			}
			else
			{
				// Values that are neither IComparable nor equal are ordered by their string text.
				// For example, a value whose text is "B" sorts after one whose text is "A".
				result = object1.ToString().CompareTo(object2.ToString());
			}
			return result;
		}

		// Return flipped value of compare ascending
		private int CompareDescending(object object1, object object2)
		{
			// Negating the ascending result reverses the order. For example, an ascending result
			// of -1 becomes 1.
			return CompareAscending(object1, object2) * -1;
		}

		// Get value of the property
		private object GetPropertyValue(T obj, string property)
		{
			PropertyInfo propertyInfo = obj.GetType().GetProperty(property);
			object retValue = propertyInfo.GetValue(obj, null);
			return retValue;
		}
	}
}
