using System;
using System.Runtime.InteropServices;

namespace AlnoLix.Admin.SnapIn
{
    class FolderUNCPath
    {
        /* found in winnetwk.h for winxp.... */
        private const int NO_ERROR = 0;
        private const int ERROR_MORE_DATA = 234;
        private const int ERROR_NOT_CONNECTED = 2250;
        private const int UNIVERSAL_NAME_INFO_LEVEL = 0x00000001;
        private const int MAX_PATH = 260;


        /// <summary>
        /// CharSet.Auto must match the IntPtr overload of WNetGetUniversalName below, so the string
        /// in the returned buffer is read back at the same character width it was written in.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct UNIVERSAL_NAME_INFO
        {
            [MarshalAs(UnmanagedType.LPTStr)]
            public string lpUniversalName;
        }

        /// <summary>
        /// Wnetgetuniversalname function takes a drive-based path for a network resource and returns 
        /// an UNC path for the network resource.
        /// </summary>
        /// <param name="lpLocalPath"> A pointer to a constant null-terminated string that is a
        /// drive-based path for a network resource.</param>
        /// <param name="dwInfoLevel"> The detail level of the information. </param>
        /// <param name="lpBuffer"> A pointer to a buffer that receives the structure. </param>
        /// <param name="lpBufferSize"> (IN) A pointer to a variable that specifies the size, 
        /// in bytes, of the buffer pointed to by the lpBuffer parameter. 
        /// (OUT) If the buffer size is too small, the function fills in this variable with the required buffer size. </param>
        /// <returns> If the function succeeds, the return value is NO_ERROR. </returns>
        [DllImport("mpr.dll")]
        private static extern int WNetGetUniversalName(string lpLocalPath, int dwInfoLevel, ref UNIVERSAL_NAME_INFO lpBuffer, ref int lpBufferSize);

        [DllImport("mpr.dll", CharSet = CharSet.Auto)]
        private static extern int WNetGetUniversalName(string lpLocalPath, int dwInfoLevel, IntPtr lpBuffer, ref int lpBufferSize);

        /// <summary>
        /// With no CharSet this binds to the ANSI entry point. That matches PtrToStringAnsi below,
        /// and makes MAX_PATH characters equal MAX_PATH bytes in the buffer.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern uint QueryDosDevice(string lpDeviceName, IntPtr lpTargetPath, uint ucchMax);

        /// <summary>
        /// Get the UNC path from a physical path
        /// </summary>
        /// <param name="folderPath">Physical path</param>
        /// <returns>UNC path</returns>
        public static string GetFolderUNCPath(string folderPath)
        {
            UNIVERSAL_NAME_INFO dummy = new UNIVERSAL_NAME_INFO();
            int bufferSize = Marshal.SizeOf(dummy);
            int retVal;
            // This first call has room only for the structure itself. ERROR_MORE_DATA puts the
            // required size in bufferSize, and that size is used for the second call.
            retVal = WNetGetUniversalName(folderPath, UNIVERSAL_NAME_INFO_LEVEL, ref dummy, ref bufferSize);
            if (retVal == ERROR_MORE_DATA)
            {
                IntPtr buffer = Marshal.AllocHGlobal(bufferSize);
                retVal = WNetGetUniversalName(folderPath, UNIVERSAL_NAME_INFO_LEVEL, buffer, ref bufferSize);
                if (retVal == NO_ERROR)
                {
                    // Read the structure before FreeHGlobal, because the string it refers to is
                    // stored inside the same buffer.
                    dummy = (UNIVERSAL_NAME_INFO)Marshal.PtrToStructure(buffer, typeof(UNIVERSAL_NAME_INFO));
                }
                Marshal.FreeHGlobal(buffer);
            }

            if (retVal == NO_ERROR)
                return dummy.lpUniversalName;

            // Fallback for drive letters that resolve to a local folder. For example, "X:\data"
            // splits into "X:" and "\data"; if X: resolves to "\??\C:\work", the result is
            // "C:\work\data".
            if (folderPath.Length >= 2)
            {
                string substitutedToken = folderPath.Substring(0, 2);
                string pathWithoutDrive = folderPath.Substring(2);

                // Get real drive
                IntPtr buffer = Marshal.AllocHGlobal(MAX_PATH);
                QueryDosDevice(substitutedToken, buffer, MAX_PATH);
                string driveResolved = Marshal.PtrToStringAnsi(buffer);
                Marshal.FreeHGlobal(buffer);

                if(driveResolved != null && driveResolved.StartsWith(@"\??\")) // un mapped path
                    return driveResolved.Substring(4) + pathWithoutDrive;
            }

            // Paths shorter than two characters, and paths that neither call resolves, are
            // returned unchanged.
            return folderPath;
        }
    }

}
