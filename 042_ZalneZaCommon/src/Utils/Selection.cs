/*
 * Describes a set of values of T as a list of single items plus a list of ranges, parsed from and
 * printed as comma-separated text. TryParse tries each piece as a SelectionRange first and
 * otherwise converts it to T, and Contains checks items and then ranges. Equality and hashing
 * compare both lists in order, treating a null list like an empty one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Model;

namespace ZalneZa.Common.Utils
{
    [DataContract]
    public class Selection<T> where T : IComparable<T>
    {
        /// <summary>
        /// The params array is copied into a new list, so later changes to the caller's array do
        /// not reach Items.
        /// </summary>
        public Selection(params T[] items)
        {
            Items = new List<T>(items);
            Ranges = new List<SelectionRange<T>>();
        }

        public Selection()
        {
            Items = new List<T>();
            Ranges = new List<SelectionRange<T>>();            
        }

        /// <summary>
        /// Ranges are rebuilt from From and To, so the copy shares no list or range object with the
        /// source; a null source gives an empty selection.
        /// </summary>
        public Selection(Selection<T> selection) : this()
        {
            if (selection != null && selection.Items != null)
            {
                Items.AddRange(selection.Items);
            }

            if (selection != null && selection.Ranges != null)
            {
                Ranges.AddRange(selection.Ranges.Select(r => new SelectionRange<T>(r.From, r.To)));
            }
        }

        [DataMember]
        public List<T> Items { get; set; }

        [DataMember]
        public List<SelectionRange<T>> Ranges { get; set; }
		
        public bool IsEmpty
        {
            get
            {
                if (Items != null && Items.Count > 0) return false;
                if (Ranges != null && Ranges.Count > 0) return false;
                return true;
            }
        }

        public static SelectionBuilder<T> GetBuilder()
        {
            return new SelectionBuilder<T>(null);
        }

        public override string ToString()
        {
            var builder = new StringBuilder();
            if (Items != null && Items.Count > 0)
            {
                builder.Append(Items.ToCommaSeparatedList());
            }
            if (Ranges != null && Ranges.Count > 0)
            {
                if (builder.Length > 0)
                {
                    builder.Append(",");
                }

                builder.Append(Ranges.ToCommaSeparatedList());
            }
            return builder.ToString();
        }

        public static Selection<T> TryParse(string query)
        {
            // Null, empty or whitespace-only text gives null, not an empty selection.
            if (String.IsNullOrWhiteSpace(query)) return null;

            var result = new Selection<T>
            {
                Ranges = new List<SelectionRange<T>>(),
                Items = new List<T>()
            };

            var items =  query.Split(',').Select(s => s.Trim());
            foreach (var item in items)
            {
                var range = SelectionRange<T>.TryParse(item);
                if (range != null) result.Ranges.Add(range);

                else
                    try
                    {
                        // A piece that SelectionRange.TryParse rejects and ChangeType cannot
                        // convert makes the whole query return null, discarding pieces already
                        // parsed.
                        result.Items.Add((T)Convert.ChangeType(item, typeof(T)));
                    }
                    catch (Exception)
                    {
                        return null;
                    }
            }
            return result;
        }

        public bool Contains(T item)
        {
            if (IsEmpty) return false;
            if (Items != null && Items.Contains(item)) return true;
            if (Ranges != null) return Ranges.Any(range => range.IsInside(item));
            return false;
        }

        /// <summary>
        /// Order matters, so items 1,2 and items 2,1 are unequal.
        /// </summary>
        protected bool Equals(Selection<T> other)
        {
            return Items.EmptyIfNull().SequenceEqual(other.Items.EmptyIfNull()) && Ranges.EmptyIfNull().SequenceEqual(other.Ranges.EmptyIfNull());
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((Selection<T>) obj);
        }

        /// <summary>
        /// The hash reads the mutable lists, so changing Items or Ranges after adding a selection
        /// to a hash-based collection stops it being found.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                // The hash comes from the list contents in order, matching Equals.
                var itemsHash = 0;
                // For T int with Items 1 and 2 and no ranges, itemsHash goes 0, 1, then 1*397^2 =
                // 399, and the result is 399*397 = 158403.
                foreach (var item in Items.EmptyIfNull()) itemsHash = (itemsHash * 397) ^ EqualityComparer<T>.Default.GetHashCode(item);
                var rangesHash = 0;
                foreach (var range in Ranges.EmptyIfNull()) rangesHash = (rangesHash * 397) ^ EqualityComparer<SelectionRange<T>>.Default.GetHashCode(range);
                return (itemsHash * 397) ^ rangesHash;
            }
        }

        /// <summary>
        /// The static object.Equals handles null on either side before calling the override, so two
        /// null selections compare equal.
        /// </summary>
        public static bool operator ==(Selection<T> left, Selection<T> right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(Selection<T> left, Selection<T> right)
        {
            return !Equals(left, right);
        }
    }

}
