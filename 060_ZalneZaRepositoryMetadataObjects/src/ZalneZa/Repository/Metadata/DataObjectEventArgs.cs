/*
 * Event argument types for data object events, each adding one value: the object and its
 * repository, then the operation type, then the resulting status.
 */
using ZalneZa.Repository.Metadata.Objects;
using System;

namespace ZalneZa.Repository.Metadata
{
    public class DataObjectEventArgs : EventArgs
    {
        internal DataObjectEventArgs(DataObjectBase o)
        {
            Object = o;
            // The repository is read from the object when the arguments are built, so a null
            // object throws here.
            Repository = o.Repository;
        }

        public DataObjectBase Object { get; private set; }
        public IRepository Repository { get; private set; }
    }

    public class DataObjectOperationEventArgs : DataObjectEventArgs
    {
        internal DataObjectOperationEventArgs(DataObjectBase o, OperationCallType operationType)
            : base(o)
        {
            Type = operationType;
        }
        public OperationCallType Type { get; private set; }
    }

    public class DataObjectStateEventArgs : DataObjectOperationEventArgs
    {
        internal DataObjectStateEventArgs(DataObjectBase o, OperationCallType operationType, ObjectStatus status)
            : base(o, operationType)
        {
            Status = status;
        }

        public ObjectStatus Status { get; private set; }
    }
}
