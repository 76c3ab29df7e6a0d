/*
 * Wraps a value so it can be shown in a tree node, taking its displayed text from a supplied
 * function and its identity from the wrapped value. Equality, hashing and the == and != operators
 * all compare the wrapped values, so two wrappers of equal values match whatever their naming
 * functions.
 */
using System;

namespace EltaNor.Controls
{
    /// <summary>
    /// Класс для помещения объекта в ветку дерева.
    /// </summary>
    /// <typeparam name="T">ТИп, который будет лежать в ветке.</typeparam>
    public class NodeItem<T>
    {
        public NodeItem(T itemValue, Func<T, string> getItemName)
        {
            this.value = itemValue;
            this.getName = getItemName;
        }

        /// <summary>
        /// The naming function runs on every read, so the text follows later changes to the value.
        /// </summary>
        public string Name { get { return this.getName(value); } }

        private T value;
        public T Value { get { return value; } }

        protected Func<T, string> getName = null;
        
        public override string ToString()
        {
            return Name;
        }

        public override int GetHashCode()
        {
            return value.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // Objects of other types, including wrappers with a different type argument, give null
            // here and never compare equal.
            var other = obj as NodeItem<T>;
            if (other == null)
            {
                return false;
            }

            return value.Equals(other.value);
        }

        public static bool operator ==(NodeItem<T> a, NodeItem<T> b)
        {
            // Both flags are true when their argument is null.
            var aNoninull = object.ReferenceEquals(a, null);
            var bNonnull = object.ReferenceEquals(b, null);
            // Two nulls end here as equal; if only one side is null the next branch returns false,
            // so Equals is reached only with both non-null.
            if (object.ReferenceEquals(a, b))
            {
                return true;
            }
            else if (aNoninull || bNonnull)
            {
                return false;
            }
            else
            {
                return a.Equals(b);
            }
        }

        public static bool operator !=(NodeItem<T> a, NodeItem<T> b)
        {
            return !(a == b);
        }
    }
}
