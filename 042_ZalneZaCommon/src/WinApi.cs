/*
 * Declares P/Invoke bindings to Kernel32, Ole32 and User32, plus flag constants, process access
 * rights and Windows version markers. Each extern maps directly to the native export named in its
 * EntryPoint, and callers work with raw IntPtr handles. A handle from OpenProcess stays open until
 * the caller passes it to CloseHandle. CLSIDFromProgID is the only managed wrapper: it calls a
 * private import and widens the int result into an IntPtr.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace ZalneZa.Common
{
    /// <summary>
    /// P/Invoke signatures for Windows APIs, used throughout the SW framework.
    /// </summary>
    /// <remarks>This should be an internal framework class. However, up-level assemblies such as ZalneZa.Web
    /// must reference it to build, so we have to make it CLS-Compliant.</remarks>
    [CLSCompliant(false)]
    public class WinApi
    {
        /// <summary>
        /// SetWindowPos flags that combine with OR; NoSize | NoMove gives 0x0003, which keeps the
        /// window's size and position so only its z-order changes.
        /// </summary>
        public const uint WindowPositionNoSize = 0x0001;
        public const uint WindowPositionNoMove = 0x0002;
        /// <summary>
        /// Message code meant for PostMessage's msg argument; posting it asks the target window to
        /// close.
        /// </summary>
        public const uint MessageClose = 0x0010;

        /// <summary>
        /// Windows Vista (NT 6.0)
        /// </summary>
        public static readonly Version WindowsVista = new Version(6, 0);
        /// <summary>
        /// Windows 7 (NT 6.1) 
        /// </summary>
        public static readonly Version Windows7 = new Version(6, 1);
        /// <summary>
        /// Windows 8 (NT 6.2)
        /// </summary>
        public static readonly Version Windows8 = new Version(6, 2);

        /// <summary>
        /// DLL names are constants because DllImport attribute arguments must be compile-time
        /// values.
        /// </summary>
        private const string KernelDll = "Kernel32.dll";
        private const string OleDll = "Ole32.dll";
        private const string UserDll = "User32.dll";

        [DllImport(KernelDll, EntryPoint = "GetCurrentThreadId")]
        public static extern int GetCurrentThreadId();

        [DllImport(KernelDll, EntryPoint = "SetThreadLocale")]
        public static extern bool SetThreadLocale(int language);

        [DllImport(KernelDll, EntryPoint = "OutputDebugString")]
        public static extern void OutputDebugString(string outputString);

        /// <summary>
        /// Finds the LCID assigned to the systemLocale setting of the registry.
        /// </summary>
        /// <returns>The LCID assigned to the system locale.</returns>
        // http://msdn.microsoft.com/en-us/library/windows/desktop/dd318122(v=vs.85).aspx
        [DllImport(KernelDll, EntryPoint = "GetSystemDefaultLCID")]
        public static extern uint GetSystemDefaultLCID();

        /// <summary>
        /// Finds the LCID assigned to the userLocale setting of the registry.
        /// </summary>
        /// <returns>The LCID assigned to the userLocale.</returns>
        // http://msdn.microsoft.com/en-us/library/windows/desktop/dd318123(v=vs.85).aspx
        [DllImport(KernelDll, EntryPoint = "GetUserDefaultLCID")]
        public static extern uint GetUserDefaultLCID();

        /// <summary>
        /// desiredAccess takes ProcessAccess values cast to int. A zero handle means the call
        /// failed.
        /// </summary>
        [DllImport(KernelDll, EntryPoint = "OpenProcess")]
        public static extern IntPtr OpenProcess(int desiredAccess, bool inheritHandle, int processId);

        /// <summary>
        /// size carries the buffer capacity in characters on input and receives the written length
        /// on return, so the StringBuilder must be allocated at least that large.
        /// </summary>
        [DllImport(KernelDll, EntryPoint = "QueryFullProcessImageName")]
        public static extern bool QueryFullProcessImageName(IntPtr processHandle, uint flags, 
            StringBuilder name, ref int size);
        
        [DllImport(KernelDll, EntryPoint = "CloseHandle")]
        public static extern bool CloseHandle(IntPtr handle);

        /// <summary>
        /// The native result is an HRESULT returned inside an IntPtr, so zero means success and a
        /// negative value means failure.
        /// </summary>
        public static IntPtr CLSIDFromProgID(string progId, out Guid guid)
        {
            return new IntPtr(CLSIDFromProgIDNative(progId, out guid));
        }

        /// <summary>
        /// LPWStr marshalling passes the ProgID as a UTF-16 string, which the Ole32 export expects.
        /// </summary>
        [DllImport(OleDll, EntryPoint = "CLSIDFromProgID")]
        private static extern int CLSIDFromProgIDNative([MarshalAs(UnmanagedType.LPWStr)] string progId, out Guid guid);
        
        /// <summary>
        /// Values combine bitwise; AllAccess works out to 0x000F0000 | 0x00100000 | 0xFFFF =
        /// 0x001FFFFF.
        /// </summary>
        [Flags]
        public enum ProcessAccess : int
        {
            CreateThread = 0x0002,
            SetSessionId = 0x0004,
            VmOperation = 0x0008,
            VmRead = 0x0010,
            VmWrite = 0x0020,
            DupHandle = 0x0040,
            CreateProcess = 0x0080,
            SetQuota = 0x0100,
            SetInformation = 0x0200,
            QueryInformation = 0x0400,
            SuspendResume = 0x0800,
            QueryLimitedInformation = 0x1000,
            Synchronize = 0x00100000,
            Delete = 0x00010000,
            ReadControl = 0x00020000,
            WriteDac = 0x00040000,
            WriteOwner = 0x00080000,
            StandardRightsRequired = 0x000F0000,
            AllAccess = StandardRightsRequired | Synchronize | 0xFFFF
        }

        [DllImport(UserDll, EntryPoint = "SetForegroundWindow")]
        public static extern int SetForegroundWindow(IntPtr hwnd);

        /// <summary>
        /// flags takes the WindowPosition constants above; hwndInsertAfter sets the z-order
        /// position.
        /// </summary>
        [DllImport(UserDll, EntryPoint = "SetWindowPos")]
        public static extern int SetWindowPos(IntPtr hwnd, IntPtr hwndInsertAfter, int x, int y, int cx, int cy, uint flags);
    
        /// <summary>
        /// valor is the index of the metric to read.
        /// </summary>
        [DllImport(UserDll, EntryPoint = "GetSystemMetrics")]
        public static extern int GetSystemMetrics(int valor);

        [DllImport(UserDll, EntryPoint = "GetFocus")]
        public static extern IntPtr GetFocus();

        [DllImport(UserDll, EntryPoint = "SetFocus")]
        public static extern IntPtr SetFocus(IntPtr hwnd);

        [DllImport(UserDll, EntryPoint = "UpdateWindow")]
        public static extern bool UpdateWindow(IntPtr hwnd);

        /// <summary>
        /// flag selects which related window is returned, such as the next sibling or the owner.
        /// </summary>
        [DllImport(UserDll, EntryPoint = "GetWindow")]
        public static extern IntPtr GetWindow(IntPtr hwnd, int flag);

        /// <summary>
        /// Queues the message and returns without waiting for the target window to handle it.
        /// </summary>
        [DllImport(UserDll, EntryPoint = "PostMessage")]
        public static extern IntPtr PostMessage(IntPtr hwnd, uint msg, IntPtr wparam, IntPtr lparam);
    }
}
