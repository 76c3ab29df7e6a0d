/*
 * Holds helpers for the repository access class that convert raw stored-procedure results into
 * contract objects and forward per-type work to the owner's caches. Each small holder class binds
 * an object type and an owning instance, so its method can be passed as a delegate; its fields
 * must be assigned before that method is called. Static accessors pull object ids, types and
 * loading types out of rows, value lists and join definitions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Security;
using ZalneZa.Common.Utils;

using ZalneZa.Log;

using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects;

namespace ZalneZa.Repository.Core
{
    internal partial class RepositoryAccess : RepositoryBase, IRepositoryAccess, ICachedTicketAuthenticationHandler, IRepositoryAdmin
    {
        /// <summary>
        /// Reads the list by position: index 0 is the id, 1 the database timestamp, 2 the stamp
        /// status, and 3 descriptor text that is parsed. A value of another type fails its cast,
        /// and a null at index 3 throws on ToString.
        /// </summary>
        private static RefreshResult ToRefreshResult( ArrayList data)
        {
            return new RefreshResult
            {
                Id = (ObjectId)data[0],
                ObjectTypePacket = (ObjectDescriptorPacket)ObjectDescriptorId.Parse(data[3].ToString()),
                DatabaseTimeStamp = (DateTime)data[1],
                StampStatus =(int)data[2],
            };
        }

        private static readonly ObjectId NoRightsPermissionId = PermissionID.ObjectPermission.NoRights;

        /// <summary>
        /// GetCurrentMethod here is the static initializer, so the logger is named after
        /// RepositoryAccess.
        /// </summary>
        private static readonly ILogger Log = Logger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private sealed class PasswordCheck
        {
            public SecuredString newPassword;

            public bool HasNewPassword()
            {
                // Only a null Value counts as no new password, so any non-null value, even an
                // empty one, counts as new.
                return this.newPassword.Value != null;
            }
        }

        private sealed class PropertyDecryption
        {
            public ObjectDescriptor objectType;

            public RepositoryAccess owner;

            public bool DecryptProperties( DataTable dt)
            {
                return this.owner.CodedCache.DecryptProperties(this.objectType, dt);
            }
        }

        private sealed class RefreshConversion
        {
            public ObjectDescriptor objectType;

            public RepositoryAccess owner;

            public bool DecryptProperties( DataTable dt)
            {
                return this.owner.CodedCache.DecryptProperties(this.objectType, dt);
            }

            /// <summary>
            /// Uses the database id of the bound type to pick how the refresh row is converted.
            /// </summary>
            public ArrayList ConvertRefreshRow( DataRow row)
            {
                return this.owner.ObjectTypes.ConvertRefreshSpCallResult(this.objectType.DatabaseId, row);
            }
        }

        private sealed class BulkLoadCollector
        {
            public List<BulkLoadTypedObjectData> result;

            public List<DataLoadingType> loadingTypes;

            public RepositoryAccess owner;

            /// <summary>
            /// The index picks the matching loading type, so with index 2 the entry gets
            /// loadingTypes[2]; loadingTypes must hold an entry at that index.
            /// </summary>
            public void AddData( ObjectDescriptor objectType, int index, ArrayList data)
            {
                this.result.Add(new BulkLoadTypedObjectData
                {
                    Data = data,
                    ObjectTypePacket = (ObjectDescriptorPacket)objectType,
                    LoadingType = this.loadingTypes[index]
                });
            }
        }

        private sealed class TypedPropertyDecryption
        {
            public ObjectDescriptor objectType;

            public RepositoryAccess owner;

            public bool DecryptProperties( DataTable dt)
            {
                return this.owner.CodedCache.DecryptProperties(this.objectType, dt);
            }
        }

        /// <summary>
        /// The type lookup runs now, while the returned delegate converts rows later against that
        /// same entry.
        /// </summary>
        private Func<DataRow, ArrayList> GetConverter( ObjectDescriptor id)
        {
            return ObjectTypes[id].Convert;
        }

        /// <summary>
        /// In converted value lists the id sits at position 1, unlike raw rows below, where it is
        /// column 0.
        /// </summary>
        private static ObjectId GetObjectIdFromData( ArrayList r)
        {
            return DataConversion.ToObjectId(r[1]);
        }

        private static ObjectId GetObjectIdFromRow( DataRow r)
        {
            return DataConversion.ToObjectId(r.ItemArray[0]);
        }

        private static ObjectDescriptor GetJoinObjectType( BulkLoadJoinDefinition joinDef)
        {
            return joinDef.ObjectTypePacket.Unwrap();
        }

        private static DataLoadingType GetJoinLoadingType( BulkLoadJoinDefinition joinDef)
        {
            return joinDef.LoadingType;
        }

        private enum PermissionSource
        {
            /// <summary>
            /// Zero is the enum default, so an unset value reads as Unknown; the remaining members
            /// take 1 to 4.
            /// </summary>
            Unknown = 0,

            Repository,

            Model,

            ReportingObject,

            DashboardObject
        }
    }
}
