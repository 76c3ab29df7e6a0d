using System;
using EltaNor.Common.Exceptions;
using EltaNor.Common;

namespace AlnoLix.ObjectModel
{
    // Represents a single subsystem within a project (existing
    // ones include Common, OLAP, Reporting and Security).
    // If an error occurs during the execution of any method,
    // CosException is thrown
    public interface ISubSystem : IDisposable
    {
        // Returns an unique identifier of the instance (of the class that
        // implements ISubSystem)
        Guid ID { get; }

        // Returns the type of the subsystem
        SubSystemType Type { get; }

        // Returns the user-defined name of the instance (of the class that
        // implements ISubSystem)
        string Name { get; }

        // Returns the user-defined description of the instance (of the class that
        // implements ISubSystem)
        string Description { get; }

        // Returns the instance of IProject interface
        // against which this subsystem instance holds
        IProject Parent { get; }

        // Returns the IContextObjects instance that references
        // all the objects in all of the namespaces that belong to this
        // subsystem
        IContextObjects ContextObjects { get; }

        // Returns the DWRoot instance this subsystem belongs to
        IObjectModelRoot ObjectModelRoot { get; }
        /// <summary>
        /// These are per-subsystem views of the same root services.
        /// </summary>
        IApplicationInfo ApplicationInfo { get; }
        IApplicationLog ApplicationLog { get; }
        IMessageStack MessageStack { get; }
    }
}
