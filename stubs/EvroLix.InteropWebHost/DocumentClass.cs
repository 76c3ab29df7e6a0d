// Stands in for the interop class of MISOVWEB.Document, the native web host's out-of-process COM server
// (EvroLix.WebHost), which is not on this machine: creating it fails as creating an unregistered COM class does.
using System.Runtime.InteropServices;

namespace EvroLix.InteropWebHost
{
    public class DocumentClass
    {
        /// <summary>REGDB_E_CLASSNOTREG: no server is registered for MISOVWEB.Document.</summary>
        private const int ClassNotRegistered = unchecked((int)0x80040154);

        public DocumentClass()
        {
            throw new COMException("Retrieving the COM class factory for MISOVWEB.Document failed: class not registered.", ClassNotRegistered);
        }

        /// <summary>Runs one ov_command XML; the result, the HTML and its parameters come back.</summary>
        public virtual void Execute(string command, out string result, out string html, out object htmlParams)
        {
            throw new COMException("MISOVWEB.Document is not registered.", ClassNotRegistered);
        }
    }
}
