using System;
using System.Collections.Generic;
using System.Security;
using System.Runtime.InteropServices;
using System.Collections;

using EltaNor.Common;

namespace SharedNetwork
{
    /// <summary>
    /// Enumerates machines and their shares through the Win32 NetApi functions; the computer list
    /// is cached until Reset is called.
    /// </summary>
    public sealed class NetworkBrowser
    {
        #region Structures & constants

        /// <summary>
        /// Server type bit flags for NetServerEnum; SharedComputerInfo.Type tests the same bits.
        /// </summary>
        const int SV_TYPE_WORKSTATION = 1;
        const int SV_TYPE_SERVER = 2;

        /// <summary>
        /// Field order and types must match the native SERVER_INFO_101 layout, because entries are
        /// read by fixed offsets from the returned buffer.
        /// </summary>
        [StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential)]
        [System.CLSCompliant(false)]
        public struct _SERVER_INFO_101
        {
            internal int sv101_platform_id;
            [MarshalAs(UnmanagedType.LPWStr)]
            internal string sv101_name;
            internal int sv101_version_major;
            internal int sv101_version_minor;
            internal int sv101_type;
            [MarshalAs(UnmanagedType.LPWStr)]
            internal string sv101_comment;
        }

        /// <summary>
        /// Sequential layout matching the three native fields of a level 1 share entry; reordering
        /// fields would misread every entry after the first.
        /// </summary>
        [StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential)]
        [System.CLSCompliant(false)]
        public struct _SHARE_INFO_1
        {
            [MarshalAs(UnmanagedType.LPWStr)]
            internal string shi2_netname;
            internal int shi2_type;
            [MarshalAs(UnmanagedType.LPWStr)]
            internal string shi2_remark;
        }
        #endregion

        #region D-Invokes to NetApi library
		[System.Runtime.InteropServices.DllImport("Netapi32", CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true),
		SuppressUnmanagedCodeSecurity]
		public static extern int NetServerEnum(string ServerName, int dwLevel, ref IntPtr pBuf, int dwPrefMaxLen, out int dwEntriesRead, out int dwTotalEntries, int dwServerType, string domain, out int dwResumeHandle);

		[System.Runtime.InteropServices.DllImport("Netapi32", CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true),
		SuppressUnmanagedCodeSecurity]
		public static extern int NetShareEnum(string servername, int level, ref IntPtr bufptr, int prefmaxlen, out int entriesread, out int totalentries, out int resume_handle);

		/// <summary>
		/// Buffers returned by NetServerEnum and NetShareEnum must be released with this function
		/// rather than the managed allocator.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("Netapi32", SetLastError = true),
		SuppressUnmanagedCodeSecurity]
		public static extern int NetApiBufferFree(IntPtr pBuf);
        #endregion

        private List<SharedComputerInfo> _listNetComps;
        private EltaNor.Common.IApplicationContext appContext;

        #region Constructor

        public NetworkBrowser(IApplicationContext context)
        {
            appContext = context;
        }
        /// <summary>
        /// Clears the cache so the next GetNetworkComputers call enumerates the network again.
        /// </summary>
        public void Reset()
        {
            _listNetComps = null;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Returns the cached list when one exists, so repeated calls do not query the network;
        /// returns null after a failure, and the next call then returns the empty list created
        /// before it.
        /// </summary>
        public List<SharedComputerInfo> GetNetworkComputers()
        {
            if (_listNetComps != null)
            {
                return _listNetComps;
            }
            // The list is assigned before enumeration, so a failed run still leaves a non-null
            // cache behind.
            _listNetComps = new List<SharedComputerInfo>();
            // local vars
            int SV_TYPE_ALL = SV_TYPE_WORKSTATION|SV_TYPE_SERVER;
            IntPtr bufptr = IntPtr.Zero;
            IntPtr lPtr = IntPtr.Zero;
            int entriesread = 0;
            int totalentries = 0;
            int resume_handle = 0;
            int strucSize = Marshal.SizeOf(typeof(_SERVER_INFO_101));

            SharedComputerInfo comp = null;
            try
            {
                // Level 101 selects _SERVER_INFO_101 entries; -1 asks for all data in one buffer,
                // and the null server and domain target the local machine and its primary domain.
                // A non-zero result leaves the list empty without showing a message.
                int nRet = NetServerEnum(null, 101, ref bufptr, -1, out entriesread, out totalentries, SV_TYPE_ALL, null, out resume_handle);
                if (nRet == 0)
                {
                    for (int i = 0; i < entriesread; ++i)
                    {
                        // Entries lie back to back in the buffer; for example, with an entry size
                        // of 24 bytes, entry 3 starts at offset 72.
                        lPtr = new IntPtr(bufptr.ToInt64() + (i * strucSize));
                        _SERVER_INFO_101 item = (_SERVER_INFO_101)Marshal.PtrToStructure(lPtr, typeof(_SERVER_INFO_101));
                        comp = new SharedComputerInfo(item.sv101_name, item.sv101_type, item.sv101_comment, this);
                        // Machines whose names cannot be resolved through DNS are dropped.
                        if (comp.Valid)
                        {
                            _listNetComps.Add(comp);
                        }
                    }
                }
                return _listNetComps;
            }
            catch (Exception)
            {
                if( appContext != null )
                {
                    appContext.Messages.Information(EltaNor.Forms.Resources.Strings.UIOpenSave_INFO_NetworkError);
                }
                return null;
            }
            finally
            {
                // Runs on success and on failure alike, so the native buffer is always released.
                NetApiBufferFree(bufptr);
            }
        }
        /// <summary>
        /// Retrieve shared folders of specific computer
        /// </summary>
        public ArrayList GetSharedFolders(string serverName)
        {
            ArrayList list = new ArrayList();

            IntPtr pDataBuff = IntPtr.Zero;
            IntPtr lPtr = IntPtr.Zero;
            int entriesread = 0;
            int totalentries = 0;
            int resume_handle = 0;

            int strucSize = Marshal.SizeOf(typeof(_SHARE_INFO_1));

            try
            {
                // Level 1 returns name, type and remark for each share on the named server.
                int nRet = NetShareEnum(serverName, 1, ref pDataBuff, -1, out entriesread, out totalentries, out resume_handle);
                if (nRet == 0)
                {
                    for (int i = 0; i < entriesread; ++i)
                    {
                        lPtr = new IntPtr(pDataBuff.ToInt64() + (i * strucSize));
                        _SHARE_INFO_1 item = (_SHARE_INFO_1)Marshal.PtrToStructure(lPtr, typeof(_SHARE_INFO_1));
                        // Share names ending in "$" are hidden or administrative shares and are
                        // left out of the list.
                        if (!item.shi2_netname.EndsWith("$"))
                        {
                            list.Add(new SharedResourcesInfo(item.shi2_netname, item.shi2_type, item.shi2_remark));
                        }
                    }
                }
                return list;
            }
            catch (Exception)
            {
                if( appContext != null )
                {
                    appContext.Messages.Information(EltaNor.Forms.Resources.Strings.UIOpenSave_INFO_ConnectionServerFail, serverName);
                }
                // Null signals a failure, unlike the empty list returned when the call simply
                // reports a non-zero code.
                return null;
            }
            finally
            {
                NetApiBufferFree(pDataBuff);
            }
        }
        #endregion
    }
}
