/*
 * Pairs a value with a function that produces its display name, so text output comes from that
 * function while equality and hashing depend only on the wrapped value.
 */
using System;

namespace QuateTo.Tools
{
    /// <summary>
    /// 節點條目
    /// </summary>
    /// <typeparam name="T">值类型</typeparam>
    public class NodeItem<T>
    {
        /// <summary>
        /// Set only by the constructor and exposed read-only through Value.
        /// </summary>
        private T value;
        protected Func<T, string> getName;
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="itemValue">值</param>
        /// <param name="getItemName">获取名称</param>
        public NodeItem(T itemValue, Func<T, string> getItemName)
        {
            this.value = itemValue;
            this.getName = getItemName;
        }
        public string Name
        {
            get
            {
                // The name is recomputed on every access by calling the supplied function, so it
                // reflects the value's current state.
                return getName(value);
            }
        }
        public T Value
        {
            get { return value; }
        }

        public override string ToString()
        {
            return this.Name;
        }

        public override int GetHashCode()
        {
            return value.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            NodeItem<T> node = obj as NodeItem<T>;
            if (node == null) { return false; }
            // Nodes holding equal values are equal even if their name functions differ.
            return value.Equals(node.value);
        }

        public static bool operator ==(NodeItem<T> a, NodeItem<T> b)
        {
            // The reference check comes first, so two null operands compare equal without calling
            // Equals.
            if (ReferenceEquals(a, b)) { return true; }
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null)) { return false; }
            return a.Equals(b);
        }
        public static bool operator !=(NodeItem<T> a, NodeItem<T> b)
        {
            return !(a == b);
        }
    }
}
