/*
 * Maps each EPermissionType member to a fixed ObjectId and back. The extension method Id picks the
 * static field for a member, and the internal Convert method finds the member whose field equals a
 * given id. Both directions share the eleven fields declared at the top of the class. Id returns
 * null for values it does not list, and Convert returns Unknown for ids it does not recognise.
 */
using System;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Security;
using ZalneZa.Repository.Common;//RepositoryRights

namespace ZalneZa.Repository.Metadata.Objects
{
#region extend	
    /// <summary>
    /// MetaData type of Permission
    /// </summary>
    /// ＜remarks＞
    /// This object extension need to do the convert between EPermissionType [ENUM] and ObjectId. 
    /// The reason for we need to use both ENUM and ObjectId is for Cross platform compatibility. 
    /// ＜/remarks＞
    public static class ExtenderEPermissionType
    {
        /// <summary>
        /// There are eleven fixed ids, one for each permission member. Convert matches ids only
        /// against these fields, so each string has to stay distinct and unchanged for stored ids
        /// to read back as the same member.
        /// </summary>
        static readonly ObjectId Unknown = new ObjectId("f6d539c1-986d-4231-8ea1-8d31cb6f8e8c");
        static readonly ObjectId RepositoryPermission = new ObjectId("c48801c7-21a2-4ed5-9cd5-c3dd7bf0cf1f");
        static readonly ObjectId ReportCatalogPermission = new ObjectId("d0ebf788-393a-4c4d-997f-99b022538488");
        static readonly ObjectId ObjectPermission = new ObjectId("2b0a30ea-e817-419a-9f18-067f9b658aa0");
        static readonly ObjectId ProjectPermission = new ObjectId("bc499a06-9120-40ff-a14b-30aa5a199554");
        static readonly ObjectId AleaPermission = new ObjectId("9b23562e-be72-4cdf-a97c-d5cd65660d8c");
        static readonly ObjectId VisualFrameworkPermission = new ObjectId("f03c8294-e44a-47e1-9866-4710cdd8e61c");
        static readonly ObjectId ApplicationDataPermission = new ObjectId("f5c5d539-d8e6-42a6-8364-bb9c5df012bf");
        static readonly ObjectId DashboardPermission = new ObjectId("785da6ae-1bf7-4469-81fa-04c507591d66");
        static readonly ObjectId ModelingServicePermission = new ObjectId("e78284dd-8625-4171-8973-2275075ddad4");
        static readonly ObjectId DataLinkPermission = new ObjectId("555d670a-73aa-4ca9-b4a5-6373b222f7a7");

        /// <summary>
        /// Convert from [ENUM] to [ObjectId].
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static ObjectId Id(this EPermissionType type)
        {
            // Each case returns the shared field for its member, so
            // Id(EPermissionType.DashboardPermission) followed by Convert gives
            // DashboardPermission again.
            switch (type)
            {
                case EPermissionType.Unknown:
                    return Unknown;
                case EPermissionType.RepositoryPermission:
                    return RepositoryPermission;
                case EPermissionType.ReportCatalogPermission:
                    return ReportCatalogPermission;
                case EPermissionType.ObjectPermission:
                    return ObjectPermission;
                case EPermissionType.ProjectPermission:
                    return ProjectPermission;
                case EPermissionType.AleaPermission:
                    return AleaPermission;
                case EPermissionType.VisualFrameworkPermission:
                    return VisualFrameworkPermission;
                case EPermissionType.ApplicationDataPermission:
                    return ApplicationDataPermission;
                case EPermissionType.DashboardPermission:
                    return DashboardPermission;
                case EPermissionType.ModelingServicePermission:
                    return ModelingServicePermission;
                case EPermissionType.DataLinkPermission:
                    return DataLinkPermission;
                // A value not named above, such as a cast integer or a member added without a
                // case, returns null.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Convert from [ObjectId] to [ENUM]
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        internal static EPermissionType Convert(ObjectId id)
        {
            // The fields are tested in declaration order, and the first match decides the result.
            // DataLinkPermission is found on the eleventh comparison, and an unmatched id runs all
            // eleven tests.
            if (id == Unknown)
            {
                return EPermissionType.Unknown;
            }
            else if (id == RepositoryPermission)
            {
                return EPermissionType.RepositoryPermission;
            }
            else if (id == ReportCatalogPermission)
            {
                return EPermissionType.ReportCatalogPermission;   
            }
            else if (id == ObjectPermission)
            {
                return EPermissionType.ObjectPermission;    
            }
            else if (id == ProjectPermission)
            {
                return EPermissionType.ProjectPermission;    
            }
            else if (id == AleaPermission)
            {
                return EPermissionType.AleaPermission;    
            }
            else if (id == VisualFrameworkPermission)
            {
                return EPermissionType.VisualFrameworkPermission;    
            }
            else if (id == ApplicationDataPermission)
            {
                return EPermissionType.ApplicationDataPermission;    
            }
            else if (id == DashboardPermission)
            {
                return EPermissionType.DashboardPermission;    
            }
            else if (id == ModelingServicePermission)
            {
                return EPermissionType.ModelingServicePermission;    
            }
            else if (id == DataLinkPermission)
            {
                return EPermissionType.DataLinkPermission;    
            }
            else
            {
                // An unrecognised id becomes Unknown rather than causing an error, so it cannot be
                // told apart from a stored Unknown permission type.
                return EPermissionType.Unknown;
            }
    
        }
    }
#endregion
}
