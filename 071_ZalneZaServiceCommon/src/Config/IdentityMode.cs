namespace ZalneZa.Service.Common.Config
{
    /// <summary>
    /// This setting informs about the Performance Services generally and Performance Server specifically can
    /// be launched on several computers while having to one setting to control Performance Services.
    /// </summary>
    public enum IdentityMode
    {
        /// <summary>
        /// Services can't be set twice while on the same machine.
        /// </summary>
        Id = 0,

        /// <summary>
        /// Services can be set twice if on different computers.
        /// </summary>
        Computer = 1,

        /// <summary>
        /// Services can be set twice if on different computers and if have different Id.
        /// </summary>
        IdAndComputer = 2
    }
}
