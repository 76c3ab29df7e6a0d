/*
 * Two-state enum, enabled and disabled, with the default values 0 and 1.
 */
namespace AlnoLix.ServerAPI.Database
{
    public enum InterfaceVersionStyle
    {
        enabled,
        disabled
    }
}
