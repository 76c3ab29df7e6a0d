/*
 * Keeps one shared ResourceManager over the OdboDriver.Strings resources of the executing
 * assembly. Either method creates it on first use, then returns the manager itself or one string
 * looked up by ID.
 */
using System.Reflection;
using System.Resources;

namespace EltaNor.ODBODriver
{
    class CResourceReader
    {
        #region members

        private static ResourceManager _rm = null;

        #endregion // members

        #region methods

        // return global resource manager
        public static ResourceManager GetResourceManager()
        {
            if (_rm == null)
            {
                _rm = new ResourceManager("OdboDriver.Strings", Assembly.GetExecutingAssembly());
            }
            return _rm;
        }

        // return string by specified ID from resource
        public static string GetString(string ID)
        {
            if (_rm == null)
            {
                _rm = new ResourceManager("OdboDriver.Strings", Assembly.GetExecutingAssembly());
            }
            // ResourceManager.GetString returns null when the resources hold no entry for ID.
            return _rm.GetString(ID);
        }
        #endregion
    }
}
