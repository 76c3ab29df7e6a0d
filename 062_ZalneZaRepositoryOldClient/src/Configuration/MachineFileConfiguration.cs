using ZalneZa.Common.Xml;

namespace ZalneZa.Repository.OldClient.Configuration
{
    /// <summary>
    /// The accessor class for the machine configuration file - Machine.xml. This class cannot be inherited.
    /// </summary>
    /// <remarks>
    /// Configuration objects can be copied from one configuration to another using the same scope and name.
    /// This allows the transfer of a customizable configration to another setup, e.g. transfer the manipulated
    /// system configuration to the machine configuration
    /// </remarks>
    internal class MachineFileConfiguration : FileConfiguration
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MachineFileConfiguration(ClientConfiguration parent, string name, string source)
            : base(parent, ConfigurationScope.Machine, name, source)
        {
        }

        /// <summary>
        /// Gets the name of the configuration
        /// </summary>
        public override string Name
        {
            get { return "Machine"; }
            // The name is fixed, so the setter ignores assigned values.
            set {  }
        }

        /// <summary>
        /// Creates a numbered instance of this configuration to support user specific configurations
        /// </summary>
        protected override Configuration CreateInstance(string name, string source)
        {
            // Instances are created with the parent of this configuration so they stay in the same
            // configuration tree.
            return new MachineFileConfiguration(Parent, name, source);
        }
    }
}
