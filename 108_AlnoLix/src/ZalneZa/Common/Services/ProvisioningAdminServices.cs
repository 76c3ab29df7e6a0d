namespace ZalneZa.Common.Services {
    using System;

    /// <summary>
    /// Flags enum: targets combine bitwise, so Service | Console is 3 and None (0) means no target
    /// at all. Any new member must take an unused power of two, such as 0x08, or it will overlap
    /// existing bits.
    /// </summary>
    [Flags]
    public enum LogMode {
        /// <summary>Logging denied.</summary>
        None = 0,
        /// <summary>Log to service log writer.</summary>
        Service = 1,
        /// <summary>Log to console log writer.</summary>
        Console = 2,
        /// <summary>Log to output debug window.</summary>
        DebugOutput = 0x04,
    }
    /// <summary>
    /// Run mode of the hosting application. Values are implicit (Service 0, Console 1, Window 2),
    /// so reordering members changes the stored numbers.
    /// </summary>
    public enum ApplicationMode {
        /// <summary>
        /// Windows service host.
        /// </summary>
        Service,
        /// <summary>Command line application.</summary>
        Console,
        /// <summary>Windows GUI application.</summary>
        Window,
    }

    /// <summary>
    /// Selects how the service obtains its configuration. Values are implicit and follow
    /// declaration order, starting with Explicit at 0.
    /// </summary>
    public enum ConfigurationMode {
        /// <summary>
        /// Configuration is given explicitly rather than discovered.
        /// </summary>
        Explicit,
        /// <summary>Automatic discovery using server name.</summary>
        Discovery,
        /// <summary>Automatic discovery using Windows or Agent identity.</summary>
        DiscoveryWithIdentity,
    }
    /// <summary>
    /// Values are explicit, so members can be reordered without changing stored numbers.
    /// IdAndComputer is a separate value, not a bit combination of Id and Computer.
    /// </summary>
    public enum IdentityMode {
        /// <summary>Identity based on referenced service id.</summary>
        Id = 0,
        /// <summary>Identity based on computer name.</summary>
        Computer = 1,
        /// <summary>Identity based on referenced service id and computer name combination.</summary>
        IdAndComputer = 2,
    }
}
