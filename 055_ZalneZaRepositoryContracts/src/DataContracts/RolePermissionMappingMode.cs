#region Using

using System.Runtime.Serialization;

#endregion

namespace ZalneZa.Repository.Contracts.DataContracts
{
    /// <summary>
    /// Role permission mapping mode.
    /// </summary>
    [DataContract]
    public enum RolePermissionMappingMode
    {
        /// <summary>
        /// Repository permission mapping.
        /// </summary>
        [EnumMember]
        MasterRole = 1,

        /// <summary>
        /// Report designer permission mapping.
        /// </summary>
        [EnumMember]
        ReportDesignerRole = 2
    }
}
