#region Using

using ZalneZa.Common;
using System.Runtime.Serialization;

#endregion

namespace ZalneZa.Repository.Contracts.DataContracts
{
    /// <summary>
    /// Selection type for special queries
    /// </summary>
    [DataContract]
    public enum SelectionType
    {
        /// <summary>
        /// Selects all metadata
        /// </summary>
        [EnumMember]
        SelectAll,

        /// <summary>
        /// Selects metadata objects by its ids
        /// </summary>
        [EnumMember]
        SelectById,

        /// <summary>
        /// Selects metadata objects by multiple ids
        /// </summary>
        [EnumMember]
        SelectByIds,

        /// <summary>
        /// Selects a metadata object by its name
        /// </summary>
        [EnumMember]
        SelectByName,

        /// <summary>
        /// Selects metadata objects by a property-list
        /// </summary>
        [EnumMember]
        SelectByProperty,

        /// <summary>
        /// Selects metadata objects by multiple property lists (several selection parameter lists combined with OR).
        /// </summary>
        [EnumMember]
        SelectByProperties,
        
        /// <summary>
        /// Selects metadata objects with special query (reduced backward compatibility promise).
        /// </summary>
        [EnumMember]
        SelectSpecial,

        /// <summary>
        /// Selects only authorization objects.
        /// </summary>
        [EnumMember]
        SelectAuthorizationObjects,

        // Other names the engine (056) gives the same selections.
        SelectWithPropertyCondition = SelectByProperty,
        SelectWithCustomCondition = SelectByProperties,
        SelectInSpecialCollection = SelectSpecial,
        SelectInCollectionWithUserCheck = SelectAuthorizationObjects,

        // Selections the metadata objects (060) name.
        /// <summary>
        /// Selects the objects not in the given selection.
        /// </summary>
        [EnumMember]
        NegativeSelection = SelectAuthorizationObjects + 1,
        /// <summary>
        /// Selects the children of a parent by its id.
        /// </summary>
        [EnumMember]
        ByParentId,
        /// <summary>
        /// Selects by a custom filter expression.
        /// </summary>
        [EnumMember]
        Advanced
    }
}
