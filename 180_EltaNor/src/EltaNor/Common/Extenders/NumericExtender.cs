/*
 * Tells whether a type is one of eleven built-in numeric types.
 */
using System;
using System.Linq;

namespace EltaNor.Common.Extenders
{
    public static class NumericExtender
    {
        public static Boolean IsNumeric(this Type type)
        {

            Type[] types = {
                           typeof(byte),
                           typeof(decimal),
                           typeof(double),
                           typeof(Int16),
                           typeof(Int32),
                           typeof(Int64),
                           typeof(SByte),
                           typeof(Single),
                           typeof(UInt16),
                           typeof(UInt32),
                           typeof(UInt64)
                    };

            // Only exact matches count, so typeof(int?), enum types, char and bool all return
            // false. The array is rebuilt on every call.
            return types.Any(x => x == type);
        }
    }
}
