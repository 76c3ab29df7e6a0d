using System;
using System.Collections.Generic;

namespace QuateTo.Tools.Authentication
{
    /// <summary>
    /// The login methods offered on the sign-in screen, in the order shown.
    /// </summary>
    public class COSLoginControlProviders : List<COSLoginControlProvider>
    {
        /// <summary>
        /// The provider of the given type, or null when none is offered.
        /// </summary>
        public COSLoginControlProvider this[Guid providerType]
        {
            get { return Find(provider => provider.ProviderType == providerType); }
        }
    }
}
