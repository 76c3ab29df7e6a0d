/*
 * Five enumerations that give fixed integer values to object kinds that can be copied, action
 * codes, select codes, transfer operations and transfer sections. The file holds no logic. Every
 * value is set explicitly, so a stored or passed integer keeps its meaning only while these
 * numbers stay unchanged.
 */
namespace AlnoLix.ServerLibrary
{
    /// <summary>
    /// Values run from 0 to 30 with no gaps, so the default value 0 reads as SsoManualUser.
    /// </summary>
    public enum CopyObjectNames
    {
        SsoManualUser = 0,
        SsoManualGroup = 1,
        SsoCustomUser = 2,
        SsoCustomGroup = 3,
        SsoRole = 4,
        SsoPermission = 5,
        SsoRoleAuthenticationObj = 6,
        SsoManualUserManualGroup = 7,
        SsoCustomUserManualGroup = 8,
        SsoCustomGroupManualGroup = 9,
        SsoPropertyDefinitionSet = 10,
        SsoPropertyDefinition = 11,
        SsoPropertyValue = 12,
        SsoManualUserToRole = 13,
        SsoCustomUserToRole = 14,
        SsoManualGroupToRole = 15,
        SsoCustomGroupToRole = 16,
        SsoRolePermission = 17,
        AuthorizationObject = 18,
        Permission = 19,
        RegisterredApplication = 20,
        AuthorizationObjectRepositoryRole = 21,
        RepositoryRole = 22,
        RepositoryRolePermission = 23,
        RegisterredRolePermission = 24,
        Alea = 25,
        ModelRoleAuthorizationObject = 26,
        ProjectOrModelRole = 27,
        ProjectOrModelRolePermission = 28,
        RegisterredModelRolePermission = 29,
        ApplicationBookingStore = 30
    }

    /// <summary>
    /// Numbering starts at 1, so the default value 0 matches no member.
    /// </summary>
    internal enum EnumActionSPCode
    {
        Checkout = 1,
        CheckoutAll = 2,
        Checkin = 3,
        CheckinAll = 4,
        UndoCheckout = 5,
        UndoCheckoutAll = 6,
        Insert = 7,
        Update = 8,
        UpdateProperty = 9,
        Delete = 10,
        DeleteAll = 11,
        UnDelete = 12,
        UnDeleteAll = 13
    }

    /// <summary>
    /// This enum also starts at 1, so 0 names no member.
    /// </summary>
    internal enum EnumSelectSPCode
    {
        SelectID = 1,
        SelectWhere = 2,
        SelectStatus = 3,
        SelectExtended = 4,
        SelectHistory = 5,
        SelectExtendedHistory = 6,
        SelectBlanco = 7
    }

    /// <summary>
    /// Nothing is 0, so an unassigned field of this type means no transfer.
    /// </summary>
    public enum TransferOperation
    {
        Nothing = 0,
        Copy = 1,
        Replace = 2
    }

    public enum TransferSection
    {
        SSO = 0,
        COS = 1,
        APM = 2,
        ApplicationBookingStore = 3
    }
}
