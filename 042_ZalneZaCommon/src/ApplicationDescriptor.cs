namespace ZalneZa.Common
{
    using System;
    using System.Collections.Generic;
    using ZalneZa.Common.Utils.Converters;

    /// <summary>
    /// Identifies a distinct BI Group application.
    /// Common for both Manager and Worker.
    /// </summary>
    [Serializable]
    [System.ComponentModel.TypeConverter(typeof(ApplicationDescriptorTypeConverter))]
    public sealed class ApplicationDescriptor
    {
        /// <summary>
        /// May be the caller's own list rather than a copy; see the constructors.
        /// </summary>
        List<String> _processNames;

        /// <summary>
        /// The single name is wrapped in a new list. A null processName yields a one-element list
        /// holding null, not an empty list.
        /// </summary>
        internal ApplicationDescriptor(
            ObjectId id,
            String name,
            String description,
            ApplicationRealm realm,
            ApplicationType type,
            String processName)
            : this(id, name, description, realm, type, new List<String>() {processName})
        {}

        /// <summary>
        /// Leaves ServiceName null and the secured, reserved and infrastructure ports at 0, while
        /// DefaultPort is -1. The list is stored as given, so later changes by the caller show
        /// through ProcessNames.
        /// </summary>
        internal ApplicationDescriptor(
            ObjectId id,
            String name,
            String description,
            ApplicationRealm realm,
            ApplicationType type,
            List<String> processNames)
        {
            this.Id = id;
            this.Name = name;
            this.OfficialName = "Dorveren BI " + this.Name;
            // A null description falls back to OfficialName, so Description is never null when
            // OfficialName is set.
            this.Description = description ?? this.OfficialName;
            this.Realm = realm;
            this.Type = type;
            this.DefaultPort = -1;
            this._processNames = processNames;
        }

        /// <summary>
        /// Name is built from the realm and type, for example "R Service Worker". It passes null
        /// process names so that defaults are derived from the realm.
        /// </summary>
        internal ApplicationDescriptor(
            ObjectId id,
            String description,
            ApplicationRealm realm,
            ApplicationType type,
            Int32 defaultPort,
            Boolean has64BitProcess = false)
            : this(id,
                   String.Format("{0} Service {1}", realm.Name, type == ApplicationType.Manager ? "Manager" : "Worker"),
                   description,
                   realm,
                   type,
                   defaultPort,
                   null, // processNames
                   has64BitProcess)
        {
        }

        /// <summary>
        /// has64BitProcess is forced false. It only matters when processNames is null.
        /// </summary>
        internal ApplicationDescriptor(
            ObjectId id,
            String description,
            ApplicationRealm realm,
            ApplicationType type,
            Int32 defaultPort,
            List<String> processNames)
            : this(id,
                   String.Format("{0} Service {1}", realm.Name, type == ApplicationType.Manager ? "Manager" : "Worker"),
                   description,
                   realm,
                   type,
                   defaultPort,
                   processNames,
                   false)
        {
        }

        internal ApplicationDescriptor(
            ObjectId id,
            String name,
            String description,
            ApplicationRealm realm,
            ApplicationType type,
            Int32 defaultPort,
            List<String> processNames,
            Boolean has64BitProcess)
        {
            this.Id = id;
            this.Name = name;
            this.OfficialName = "Dorveren BI " + this.Name;
            this.Description = description ?? this.OfficialName;
            this.Realm = realm;
            this.Type = type;
            // The suffix here is "Worker", while the derived process name uses "Service" for the
            // same type.
            this.ServiceName = realm.NormalizedOfficialName +
                               (type == ApplicationType.Manager ? "Manager" : "Worker");
            this.DefaultPort = defaultPort;
            // Fixed offsets from the base port. For example, 8000 gives reserved 8001, secured
            // 8005 and infrastructure 8009. Any base port is accepted unchecked, including -1.
            this.DefaultPortReserved = defaultPort + 1;
            this.DefaultPortSecured = defaultPort + 5;
            this.DefaultInfrastructurePort = defaultPort + 9;

            // An explicit list wins outright, so has64BitProcess is ignored whenever processNames
            // is non-null.
            if (processNames != null)
            {
                this._processNames = processNames;
                return;
            }

            // For example, a worker in a realm whose NormalizedName is "X" runs as
            // "ZalneZa.X.Service". With has64BitProcess it also runs as "ZalneZa.X.Service64".
            this._processNames = new List<String> { string.Format("ZalneZa.{0}.{1}", realm.NormalizedName, type == ApplicationType.Manager ? "Manager" : "Service") };
            if (has64BitProcess)
            {
                this._processNames.Add(string.Format("ZalneZa.{0}.{1}64", realm.NormalizedName, type == ApplicationType.Manager ? "Manager" : "Service"));
            }
        }

        /// <summary>
        /// Unique identifier of the application.
        /// </summary>
        public ObjectId Id { get; private set; }

        /// <summary>
        /// Gets the application's symbolic name.
        /// </summary>
        public String Name { get; private set; }

        /// <summary>
        /// Gets a value indicating the application's official name.
        /// </summary>
        public String OfficialName { get; private set; }

        /// <summary>
        /// Gets the description of the application.
        /// </summary>
        public String Description { get; private set; }

        /// <summary>
        /// Realm to which the application belongs to.
        /// </summary>
        public ApplicationRealm Realm { get; private set; }

        /// <summary>
        /// Gets a value indicating the type of the application.
        /// </summary>
        public ApplicationType Type { get; private set; }

        /// <summary>
        /// Gets an service name associated with the application. Available only for Dorveren BI services.
        /// </summary>
        public String ServiceName { get; internal set; }

        /// <summary>
        /// Gets a default port for infrastructure service.
        /// </summary>
        public Int32 DefaultInfrastructurePort { get; private set; }

        /// <summary>
        /// Gets a default port for web related traffic.
        /// </summary>
        public Int32 DefaultPort { get; private set; }

        /// <summary>
        /// Gets a default port for SSL secured web traffic.
        /// </summary>
        public Int32 DefaultPortSecured { get; private set; }

        /// <summary>
        /// Gets a default reserved port.
        /// </summary>
        public Int32 DefaultPortReserved { get; private set; }

        /// <summary>
        /// Gets an enumerable collection of process names that the application runs as.
        /// </summary>
        public IEnumerable<String> ProcessNames { get { return this._processNames; } }

        /// <summary>
        /// Returns the string representation of the application identifier.
        /// </summary>
        /// <returns>Returns the string representation of the application identifier.</returns>
        public override String ToString()
        {
            return this.Name;
        }

        /// <summary>
        /// Gets a hash code for the current <see cref="ApplicationDescriptor"/>.
        /// </summary>
        /// <returns>A hash code that is based on the application ID.</returns>
        public override Int32 GetHashCode()
        {
            // Hashes on Id only, matching Equals, so descriptors that differ in every other field
            // still collide and compare equal.
            return this.Id.GetHashCode();
        }

        /// <summary>
        /// Determines whether the specified <see cref="ApplicationDescriptor"/> is equal to the current <see cref="ApplicationDescriptor"/>.
        /// </summary>
        /// <param name="obj">The <see cref="ApplicationDescriptor"/> to compare with the current.</param>
        /// <returns>True if the specified <see cref="ApplicationDescriptor"/> is equal to the current; otherwise, false.</returns>
        public override Boolean Equals(Object obj)
        {
            var a = obj as ApplicationDescriptor;
            if (a == null)
            {
                return false;
            }

            // fast path
            if (Object.ReferenceEquals(this, a))
            {
                return true;
            }

            // ID's
            return this.Id == a.Id;
        }

        /// <summary>
        /// Determines whether two specified instances of <see cref="ApplicationDescriptor"/> are equal.
        /// </summary>
        /// <param name="a">First instance of <see cref="ApplicationDescriptor"/>.</param>
        /// <param name="b">Second instance of <see cref="ApplicationDescriptor"/>.</param>
        /// <returns>Returns true if the values of the two parameters are equal; otherwise, false.</returns>
        public static Boolean operator ==(ApplicationDescriptor a, ApplicationDescriptor b)
        {
            var isNullA = Object.ReferenceEquals(a, null);
            var isNullB = Object.ReferenceEquals(b, null);
            if (isNullA && isNullB)
            {
                return true;
            }

            // Exactly one side is null here. The both-null case has already returned true.
            if (isNullA ^ isNullB)
            {
                return false;
            }

            // Both are non-null here, so this falls through to Id comparison.
            return a.Equals(b);
        }

        /// <summary>
        /// Determines whether two specified instances of <see cref="ApplicationDescriptor"/> are not equal.
        /// </summary>
        /// <param name="a">First instance of <see cref="ApplicationDescriptor"/>.</param>
        /// <param name="b">Second instance of <see cref="ApplicationDescriptor"/>.</param>
        /// <returns>Returns true if a and b are not equal; otherwise, false.</returns>
        public static Boolean operator !=(ApplicationDescriptor a, ApplicationDescriptor b)
        {
            return !(a == b);
        }
    }
}
