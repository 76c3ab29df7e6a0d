/*
 * Event data carrying an object-type string and an untyped payload, both set in the constructor
 * and read-only afterwards.
 */
using System;

namespace ZalneZa.Repository.Replication
{
    public sealed class ProcessCustomObjectEventArgs : EventArgs
    {
        public ProcessCustomObjectEventArgs(string objectType, object objectData)
        {
            ObjectType = objectType;
            Data = objectData;
        }

        public string ObjectType { get; private set; }
        public object  Data { get; private set; }
    }
}
