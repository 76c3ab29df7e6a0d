/*
 * Wraps a named System.Threading.Mutex so it can be created later, and closed, under the name
 * given at construction.
 */
using System.Threading;

namespace EltaNor.WindowsSecurity
{
    /// <summary>A named machine-wide mutex, created and closed by name.</summary>
    public class UnmanagedMutex
    {
        private readonly string m_Name;
        private Mutex m_Mutex;

        public UnmanagedMutex(string name)
        {
            m_Name = name;
        }

        public void Create(bool initiallyOwned)
        {
            m_Mutex = new Mutex(initiallyOwned, m_Name);
        }

        public void Close()
        {
            // Close does nothing before Create or after an earlier Close, because the field is
            // cleared once the mutex is closed.
            if (m_Mutex != null)
            {
                m_Mutex.Close();
                m_Mutex = null;
            }
        }
    }
}
