using System;
using System.Collections.Generic;
using System.Linq;


namespace ZalneZa.Common.Console.Arguments {
    /// <summary>
    /// Base class for arguments with a value from a defined universe
    /// </summary>
    public abstract class EnumArgument<T> : ListArgument<T>
        where T : struct
    {
        protected EnumArgument(SelectionType type)
            : base(type, null, ",") {
            CheckEnumerationTypeOrThrow();
        }
        protected EnumArgument(SelectionType type, IEnumerable<T> universe)
            : base(type, universe, null, ",") {
            CheckEnumerationTypeOrThrow();
        }
        /// <summary>
        /// Return bitmask value combined from all of the universe values
        /// </summary>
        /// <remarks>Assume that Enums used with this argument are defined as bitmasks</remarks>
        public T AsFlags {
            get {
                // Items are ORed after boxing, so each enum value must unbox to int and is assumed
                // to be a bit flag. For example, items 1 and 4 give 5, and no items give 0.
                int mask =
                    Enumerable.Cast<object>(Items)
                              .Aggregate(0, (current, item) => current | (int) item);
                return (T) (object) mask;
            }
        }
    }
}
