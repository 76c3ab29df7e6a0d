using System.Threading;
using EltaNor.WindowsSecurity;

namespace EvroLix.WebServices
{
    /// <summary>
    /// Named machine-wide mutex. Create must run before WaitOne, ReleaseMutex or Destroy; otherwise
    /// they hit null fields.
    /// </summary>
    public class WSMutex
    {
	    private const string Const_TorvodexWsGlobalMutexID = "ALDEDOR.COS for OVWS";
	    private static Mutex   m_refDotNetMutex		= null;	
        private static UnmanagedMutex	m_refUnmanagedMutex	= null;	

        private WSMutex() {}

        /*
	     * create the global mutex used for this shared resource
	     */
	    public static void Create() 
        {
		    // An unmanaged mutex is created under the same name before the managed one. The
		    // managed mutex opens or creates that named object, and it is the only one used for
		    // waiting.
		    m_refUnmanagedMutex = new UnmanagedMutex(Const_TorvodexWsGlobalMutexID);
		    m_refUnmanagedMutex.Create(false);

		    m_refDotNetMutex = new Mutex(false, Const_TorvodexWsGlobalMutexID);
	    }
	    
        /*
	     * destroys the global mutex used for the shared resource
	     */    
        public static void Destroy() 
        {
		    m_refDotNetMutex.Close();
		    m_refUnmanagedMutex.Close();
		    m_refDotNetMutex       = null;
		    m_refUnmanagedMutex    = null;
	    }

        /*
	     * wait for handle on shared resource
	     */
        public static void WaitOne()
        {
		    m_refDotNetMutex.WaitOne();
	    }
	    
        /*
	     *  return handle on shared resource
	     */
	    public static void ReleaseMutex() 
        {
		    m_refDotNetMutex.ReleaseMutex();
	    }
    }
}
