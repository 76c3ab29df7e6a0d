using EltaNor.Common;

namespace AlnoLix.ObjectModel
{
    // Represents an instance of a project available in database's store
    // of projects. A project may or may not be loaded, which is determined
    // by Manager property.
    // If an error occurs during the execution of any method,
    // CosException is thrown
    public interface IProject : INamedRepositoryObject, IRepositoryObject, INamedObject, ICheckable
    {
        /// <summary>
        /// Undefined means the version is not known yet, for example for a project that has not
        /// been created.
        /// </summary>
        ReportingVersion Version { get; }

        // Returns the parent instance of ICOSConnection.
        // Each Project resides in exactly one COS, determined
        // by the instance of ICOSConnection that has been used to Logon
        // to that COS
        ICOSConnection Parent { get; }

        // Returns the managing instance of ISubSystems.
        // Each Project can have zero, one or more subsystems.
        //  Note that each project is internally working with the same
        //  universal Common Object Model (COM).
        ISubSystems SubSystems { get; }

        // Upgrades the project from its current version to the current
        // supported version
        bool Upgrade();
    }
}
