/*
 * Converts a value of one type to another, contravariant in the input and covariant in the output.
 */
using System;
using System.Data.Common;

namespace ZalneZa.Common.Utils
{
    public interface IEnumConverter<in TFrom, out TTo>
    {
        TTo Convert(TFrom value);
    }
}
