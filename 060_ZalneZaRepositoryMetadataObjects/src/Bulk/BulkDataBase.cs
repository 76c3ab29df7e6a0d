/*
 * Base for one row in a bulk insert: it holds the row as a fixed-size ArrayList of slot values,
 * gives it a new Id in slot 0, copies the parent's Id into a chosen slot, and lets the subclass
 * fill defaults. PrepareBulkExecution wraps the row with its type descriptor, adds it to a shared
 * list, and only then lets the subclass add child rows, so a parent always precedes its children.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Common;


namespace ZalneZa.Repository.Metadata.Objects.Bulk
{
    /// <summary>
    /// Base for the data of one metadata object in a bulk insert, including its child objects
    /// </summary>
    public abstract class BulkDataBase
    {
        private int _parentIndex;
        private Func<ObjectId> _parentGetter;

        /// <summary>
        /// Object type descriptor
        /// </summary>
        internal abstract ObjectDescriptor ObjectType { get; }


        /// <summary>
        /// Initialize virtual properties
        /// </summary>
        protected abstract void InitializeDefaultValues();

        protected abstract void PrepareChildData(List<TypedObjectData> dataList);

        protected BulkDataBase(int size, int parentIndex, Func<ObjectId> parentGetter)
        {
            _parentIndex = parentIndex;
            _parentGetter = parentGetter;
            // Repeat yields size null slots, so size 8 gives indexes 0 to 7, and any index at or
            // past size fails.
            Data = ArrayList.Repeat(null, size);
            Initialize();
        }

        internal ArrayList Data { get; private set; }

        public ObjectId Id
        {
            get { return (ObjectId)Data[0]; }
            set { Data[0] = value; }
        }

        private void Initialize()
        {
            // Defaults run last, so a subclass default written to the parent slot would replace
            // the parent's Id.
            Id = ObjectId.NewId();
            SetParent();
            InitializeDefaultValues();
        }

        internal void PrepareBulkExecution(List<TypedObjectData> dataList)
        {
            var objectData = new TypedObjectData()
            {
                Data = this.Data,
                ObjectTypePacket = (ObjectDescriptorPacket)ObjectType
            };
            dataList.Add(objectData);
            PrepareChildData(dataList);
        }

        private void SetParent()
        {
            // A null getter or a parentIndex of -1 leaves the parent slot unset; otherwise the
            // getter runs once, here, during construction.
            if (_parentGetter != null && _parentIndex != -1)
            {
                Data[_parentIndex] = _parentGetter.Invoke();
            }
        }
    }
}
