/*
 * Reads string data from a value under HKEY_LOCAL_MACHINE through direct advapi32 calls, so the
 * key can be opened in the 64-bit registry view even from a 32-bit process. The public root
 * handles and access-mask constants are combined and passed to RegOpenKeyEx.
 * GetLocalMachineKeyValue opens, queries and closes the key in a single call.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Text;

namespace EvroLix.WebConfiguration.Tools
{
    public class Registry64
    {
        /// <summary>
        /// Predefined root key handles, passed to RegOpenKeyEx as the hKey argument.
        /// </summary>
        public static UIntPtr HKEY_CURRENT_USER = new UIntPtr(0x80000001u);
        public static UIntPtr HKEY_LOCAL_MACHINE = new UIntPtr(0x80000002u);
        public static int KEY_QUERY_VALUE = 0x0001;
        public static int KEY_SET_VALUE = 0x0002;
        public static int KEY_CREATE_SUB_KEY = 0x0004;
        public static int KEY_ENUMERATE_SUB_KEYS = 0x0008;
        /// <summary>
        /// Bit flags ORed into the access mask: KEY_WOW64_64KEY selects the 64-bit registry view
        /// and KEY_WOW64_32KEY the 32-bit view.
        /// </summary>
        public static int KEY_WOW64_64KEY = 0x0100;
        public static int KEY_WOW64_32KEY = 0x0200;
        public static int REG_DWORD = 4;


        [DllImport("advapi32.dll", EntryPoint = "RegOpenKeyExW", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern Int32 RegOpenKeyEx(UIntPtr hKey, string subKey, uint options, int sam, out UIntPtr phkResult);

        [DllImport("advapi32.dll", EntryPoint = "RegQueryValueExW", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern Int32 RegQueryValueEx(UIntPtr hKey, string lpValueName, Int32 lpReserved, out uint lpType, StringBuilder lpData, ref Int32 lpcbData);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern Int32 RegCloseKey(UIntPtr hKey);

        /// <summary>
        /// Callers get an empty string both for a missing key or value and for a value that is
        /// actually empty, so the two cannot be told apart.
        /// </summary>
        public static string GetLocalMachineKeyValue( string keyPath, string valueName )
        {
            UIntPtr result;
            // Asking for KEY_WOW64_64KEY means registry redirection for 32-bit processes does not
            // apply to this read.
            int openKey = RegOpenKeyEx( HKEY_LOCAL_MACHINE, keyPath, 0, KEY_QUERY_VALUE | KEY_WOW64_64KEY, out result );
            if (openKey == 0) // success
            {
                uint type;
                StringBuilder data = new StringBuilder(2 * 1024);
                int size = data.Capacity;
                int queryValue = RegQueryValueEx(result, valueName, 0, out type, data, ref size);
                RegCloseKey(result);
                if (queryValue == 0) // success
                    return data.ToString();
            }
            // Open or query failure returns an empty string, not null. The opened key handle is
            // closed after the query.
            return string.Empty;
        }
    }
}
