using System;
using System.Collections.Generic;

namespace ZalneZa.Repository.SsoApi {

    //WARNING: the ISsoProviderBase interface is designed to load an unitialized object
    //         for transformation (etc. TransformConfiguration) so be cautious with method invocations
    //         (SsoProviderBase class internal state could be not initialized)
    public interface ISsoProviderBase {

        /// <summary>
        /// These three GUIDs identify the provider and the object types it uses for users and
        /// groups.
        /// </summary>
        Guid ProviderType { get; }
        Guid ProviderUserType { get; }
        Guid ProviderGroupType { get; }

        /// <summary>
        /// Logger and Cryptography are set-only injection points that the host assigns.
        /// </summary>
        ISsoProviderLog Logger { set; }
        ISsoCryptography Cryptography { set; }

        List<Tuple<string, Type>> GetConfigurationDefinition();
        /// <summary>
        /// Converts stored configuration values for the given interface version. Because instances
        /// may be uninitialized, this must not depend on Configure having run.
        /// </summary>
        string TransformConfiguration(string interfaceVersion, List<Tuple<string, string>> values);

        /// <summary>
        /// Returns false when the parameters are not accepted. GetConfiguration produces the string
        /// form for a given interface version.
        /// </summary>
        bool Configure(string parameters);
        string GetConfiguration(string interfaceVersion);

        /// <summary>
        /// Sets up the user context from credentials. Close releases the provider state.
        /// </summary>
        bool InitializeContext(string userName, string password);
        void Close();
    }
}
