using System.Linq;

namespace Dorveren.CompanyOn.Core.Impl.Common
{
        /// <summary>
        /// App initialization type 
        /// Implicitly - when the app is launched from the app catalog
        /// Explicitly - when the app is launched from Add Parts
        /// </summary>
        public enum AppInitMessage
        {
            Implicit,
            Explicit
        }
    

}
