/*
 * Identifies an object by id and can restore it.
 */
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata
{
    interface IObjectRestorePoint
    {
        ObjectId Id { get; }

        void RestoreObject();
    }
}
