/*
 * Adapts subclasses that produce raw rows as ArrayLists to the TypedObjectData shape that
 * UserObjectsFactory expects. Each row is wrapped together with the object descriptor supplied at
 * construction, converted to ObjectDescriptorPacket. The two overrides are sealed, so subclasses
 * supply only the raw-row loaders.
 */
namespace ZalneZa.Repository.Metadata.Cache
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using ZalneZa.Common;
    using ZalneZa.Common.Validation;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Metadata.Objects;

    internal abstract class SimpleUserObjectsFactory<T, TObject, TParent> : UserObjectsFactory<T, TObject, TParent>
        where T : IdProvider<TObject>
        where TObject : DataObjectBase
        where TParent : DataObjectBase
    {
        /// <summary>
        /// Stamped on every wrapped row as its type packet, so all objects from one factory share a
        /// single descriptor.
        /// </summary>
        private readonly ObjectDescriptor _descriptor;

        protected SimpleUserObjectsFactory(ObjectDescriptor descriptor)
        {
            _descriptor = descriptor;
        }

        protected sealed override TypedObjectData GetObject(TParent parent, ObjectId objectId)
        {
            ArrayList list = GetObjectData(parent, objectId);

            if (list == null)
            {
                // A null row is passed through as null, which UserObjectsFactory.GetUserData turns
                // into a null-object placeholder.
                return null;
            }

            return new TypedObjectData
            {
                Data = list,
                ObjectTypePacket = (ObjectDescriptorPacket)_descriptor
            };
        }

        protected sealed override List<TypedObjectData> GetObjects(TParent parent)
        {
            List<ArrayList> objectData = GetObjectsData(parent);
            if (objectData == null)
            {
                // A null list is passed through as null rather than converted to an empty list.
                return null;
            }

            // One TypedObjectData is built per row, in the order given, each pairing that row with
            // the same descriptor packet.
            return objectData.Select(d => new TypedObjectData
            {
                Data = d,
                ObjectTypePacket = (ObjectDescriptorPacket)_descriptor
            }).ToList();
        }

        protected abstract ArrayList GetObjectData(TParent parent, ObjectId objectId);

        protected abstract List<ArrayList> GetObjectsData(TParent parent);
    }
}
