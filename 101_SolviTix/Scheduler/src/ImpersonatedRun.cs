/*
 * Launches a program as the user behind a given token. The token is first duplicated into a
 * primary token, which is what CreateProcessAsUser takes. The process then starts with no console
 * window, in the program's own folder. Both native failures surface as a Win32Exception carrying
 * the last error code. The process handles and the duplicated token are closed before returning,
 * so only the process id goes back; the caller's own token is left open.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace SolviTix.Reporting.Scheduler
{
    /// <summary>Starts a program under another account's token.</summary>
    public static class ImpersonatedRun
    {
        private const uint TOKEN_ALL_ACCESS = 0xF01FF;
        private const int SecurityImpersonation = 2;
        private const int TokenPrimary = 1;
        private const uint CREATE_NO_WINDOW = 0x08000000;

        /// <summary>
        /// Sequential Unicode layout so the string fields match the wide-character structure the
        /// native call reads.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct STARTUPINFO
        {
            public int cb;
            public string lpReserved, lpDesktop, lpTitle;
            public int dwX, dwY, dwXSize, dwYSize, dwXCountChars, dwYCountChars, dwFillAttribute, dwFlags;
            public short wShowWindow, cbReserved2;
            public IntPtr lpReserved2, hStdInput, hStdOutput, hStdError;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct PROCESS_INFORMATION
        {
            public IntPtr hProcess, hThread;
            public int dwProcessId, dwThreadId;
        }

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool DuplicateTokenEx(IntPtr token, uint access, IntPtr attributes, int impersonationLevel, int tokenType, out IntPtr newToken);

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool CreateProcessAsUser(IntPtr token, string applicationName, string commandLine, IntPtr processAttributes,
            IntPtr threadAttributes, bool inheritHandles, uint creationFlags, IntPtr environment, string currentDirectory,
            ref STARTUPINFO startupInfo, out PROCESS_INFORMATION processInformation);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr handle);

        /// <summary>Starts the program with the arguments as the token's user; returns its process id.</summary>
        public static int Run(IntPtr token, string fileName, string arguments)
        {
            IntPtr primaryToken;
            // Asking for TokenPrimary makes the copy usable by CreateProcessAsUser even when the
            // given token is an impersonation token.
            if (!DuplicateTokenEx(token, TOKEN_ALL_ACCESS, IntPtr.Zero, SecurityImpersonation, TokenPrimary, out primaryToken))
            {
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }
            try
            {
                STARTUPINFO startupInfo = new STARTUPINFO();
                // cb must hold the structure's size; every other field stays zero or null, which
                // keeps the default desktop and window settings.
                startupInfo.cb = Marshal.SizeOf(typeof(STARTUPINFO));
                PROCESS_INFORMATION processInformation;
                // The command line starts with the quoted program path, so a path with spaces
                // stays one argument. For example, C:\Tools\run.exe with arguments "-a 1" gives
                // "C:\Tools\run.exe" -a 1.
                if (!CreateProcessAsUser(primaryToken, fileName, "\"" + fileName + "\" " + arguments, IntPtr.Zero, IntPtr.Zero, false,
                                         CREATE_NO_WINDOW, IntPtr.Zero, System.IO.Path.GetDirectoryName(fileName),
                                         ref startupInfo, out processInformation))
                {
                    throw new Win32Exception(Marshal.GetLastWin32Error());
                }
                // The started process keeps running after these handles are closed; the caller
                // only gets its id.
                CloseHandle(processInformation.hThread);
                CloseHandle(processInformation.hProcess);
                return processInformation.dwProcessId;
            }
            finally
            {
                // In finally, so the duplicated token is closed whether CreateProcessAsUser
                // succeeds or throws.
                CloseHandle(primaryToken);
            }
        }
    }
}
