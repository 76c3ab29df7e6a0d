namespace ZalneZa.Common.UserInterface {
    using ZalneZa.Common.Database;
    using System;

    /// <summary>Generic control used for set/get database server connections.</summary>
    public interface IConnectionStringBuilderControl {
        /// <summary>Action to be performed when the control is going to load data from source</summary>
        void LoadData(IConnectionStringBuilder source);
        /// <summary>Action to be performed when the control is going to save data to target</summary>
        void Save(IConnectionStringBuilder target);
        /// <summary>Test the connection for the provider. If succeed show the message.</summary>
        /// <param name="showMessageDialog">Whether show or not a message dialog if the test connection succeeds.</param>
        /// <returns>Whether the connection succeeds.</returns>
        bool TestConnection(bool showMessageDialog);

        /// <summary>
        /// Builder holding the values currently entered in the control.
        /// </summary>
        IConnectionStringBuilder GetConnectionStringBuilder();

        /// <summary>
        /// Database provider that this control edits connections for.
        /// </summary>
        ProviderType ProviderType { get; }
    }
}
