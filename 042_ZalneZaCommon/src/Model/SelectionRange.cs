using System;
using System.Runtime.Serialization;
using ZalneZa.Common.Utils;

namespace ZalneZa.Common.Model
{
    /// <summary>
    /// An inclusive range of a selection, written "From-To" (for example "5-9").
    /// </summary>
    [DataContract]
    public class SelectionRange<T> where T : IComparable<T>
    {
        public SelectionRange(T from, T to)
        {
            From = from;
            To = to;
        }

        [DataMember]
        public T From { get; set; }

        [DataMember]
        public T To { get; set; }

        public bool IsInside(T item)
        {
            return item.CompareTo(From) >= 0 && item.CompareTo(To) <= 0;
        }

        /// <summary>
        /// Returns null when the text is no range. The separator is searched from the second
        /// character on, so a leading minus sign stays with the first value.
        /// </summary>
        public static SelectionRange<T> TryParse(string text)
        {
            if (string.IsNullOrWhiteSpace(text) || text.Length < 3)
                return null;

            int separator = text.IndexOf('-', 1);
            if (separator < 0)
                return null;

            try
            {
                var from = (T)Convert.ChangeType(text.Substring(0, separator).Trim(), typeof(T));
                var to = (T)Convert.ChangeType(text.Substring(separator + 1).Trim(), typeof(T));
                return new SelectionRange<T>(from, to);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public override string ToString()
        {
            return string.Format("{0}-{1}", From, To);
        }

        public override bool Equals(object obj)
        {
            var other = obj as SelectionRange<T>;
            return other != null && Equals(From, other.From) && Equals(To, other.To);
        }

        public override int GetHashCode()
        {
            return ((From != null ? From.GetHashCode() : 0) * 397) ^ (To != null ? To.GetHashCode() : 0);
        }
    }

    /// <summary>
    /// Fills a selection item by item and range by range.
    /// </summary>
    public class SelectionBuilder<T> where T : IComparable<T>
    {
        public SelectionBuilder(Selection<T> selection)
        {
            Selection = selection ?? new Selection<T>();
        }

        public Selection<T> Selection { get; private set; }

        public SelectionBuilder<T> Add(T item)
        {
            Selection.Items.Add(item);
            return this;
        }

        public SelectionBuilder<T> Add(T from, T to)
        {
            Selection.Ranges.Add(new SelectionRange<T>(from, to));
            return this;
        }
    }
}
