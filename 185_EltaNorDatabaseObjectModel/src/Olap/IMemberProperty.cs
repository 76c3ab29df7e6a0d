/*
 * Read-only metadata of one member property: its .NET type, its kind, and size limits for its
 * values (length, bytes, precision, scale).
 */
using System;

namespace EltaNor.DatabaseObjectModel.Olap
{
    /// <summary>
    /// Summary description for IMemberProperty.
    /// </summary>
    public interface IMemberProperty : IOlapObject
    {
        Type DataType
        {
            get;
        }

        /// <summary>
        /// Values come from MemberPropertyType, where Property is the same value as UserDefined.
        /// </summary>
        MemberPropertyType PropertyType
        {
            get;
        }
        long MaximumLength
        {
            get;
        }
        long MaximumBytes
        {
            get;
        }
        int Precision
        {
            get;
        }
        int NumericScale
        {
            get;
        }
    }
}
