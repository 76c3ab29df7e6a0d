/*
 * Sums committed memory for all running processes with a given name by walking each one's user
 * address space with VirtualQueryEx and sorting regions into private, perhaps sharable and
 * sharable bytes. The public AnalyzeProcess finds the processes by name, applies debug privilege
 * once, then passes each process handle to the private walker and stores the counts in one MemInfo
 * per process. It also builds a total across those processes. A process whose walk fails keeps its
 * partial counts in the array but is left out of the total.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

using EltaNor.WindowsSecurity;

namespace EvroLix.WebConfiguration
{
    public sealed class MemoryInfo
    {
        private const UInt32 MEM_COMMIT = 0x1000;
        private const UInt32 MEM_PRIVATE = 0x20000;
        private const UInt32 MEM_MAPPED = 0x40000;
        private const UInt32 PAGE_NOACCESS = 0x01;
        private const UInt32 PAGE_READWRITE = 0x04;
        private const UInt32 PAGE_EXECUTE_READWRITE = 0x40;
        private const UInt32 PAGE_MODIFIERS = 0x700;
        private const UInt32 USER_MEMORY_END = 0x7FFFFFFF;
        private const UInt32 SYSTEM_MEMORY_START = 0x7FFE000;

        [DllImport("Kernel32", SetLastError = true)]
        private static extern UInt32 VirtualQueryEx(
                                        IntPtr hProcess,
                                        IntPtr lpAddress,
                                        out MEMORY_BASIC_INFORMATION lpBuffer,
                                        UInt32 dwLength);

        // no ctor for MemoryInfo
        private MemoryInfo()
		{
		}

        private static bool AnalyzeProcess(IntPtr hProcess, out UInt32 nonSharableBytes, out UInt32 perhapsSharableBytes, out UInt32 sharableBytes)
        {
            // All three counts start at zero, so a failed walk still leaves defined values for the
            // caller.
            nonSharableBytes = perhapsSharableBytes = sharableBytes = 0;

            MEMORY_BASIC_INFORMATION mbi;
            UInt32 address = 0;
            while (address < USER_MEMORY_END)
            {
                UInt32 ret = VirtualQueryEx(hProcess, new IntPtr(address), out mbi, (UInt32)Marshal.SizeOf(typeof(MEMORY_BASIC_INFORMATION)));

                if(ret!=0)
                {
                    if(mbi.State == MEM_COMMIT)
                    {
                        if(mbi.Type == MEM_PRIVATE)
                        {
                            nonSharableBytes += mbi.RegionSize;
                        }
                        else
                        {
                            // XOR with all ones inverts PAGE_MODIFIERS, so the AND clears those
                            // bits and leaves the base protection; e.g. 0x104 becomes 0x04,
                            // PAGE_READWRITE.
                            UInt32 protectResult = (mbi.Protect & (PAGE_MODIFIERS^0xFFFFFFFF) );
                            if (protectResult != PAGE_NOACCESS)
                            {
                                // Mapped views count as perhaps sharable, writable non-mapped
                                // regions as non-sharable and the rest as sharable; no-access
                                // regions count nowhere.
                                if (mbi.Type == MEM_MAPPED)
                                    perhapsSharableBytes += mbi.RegionSize;
                                else if ((protectResult == PAGE_EXECUTE_READWRITE) || (protectResult == PAGE_READWRITE))
                                    nonSharableBytes += mbi.RegionSize;
                                else
                                    sharableBytes += mbi.RegionSize;
                            }
                        }
                    }
                }
                else
                {
                    // A failed query below SYSTEM_MEMORY_START fails the whole walk; at or above
                    // it the walk stops and keeps what it counted.
                    if (address < SYSTEM_MEMORY_START)
                    return false;
                    else
                        break;
                }

                // Each query describes a region from the queried address onward, so adding its
                // size moves to the next region.
                address += mbi.RegionSize;
            }
            return true;
        }

        [CLSCompliant(false)]
        public static MemInfo[] AnalyzeProcess(string sProcessName, out MemInfo totalMemInfo)
        {
            totalMemInfo = new MemInfo();
            // nProcessId of the total is used as a counter of processes whose walk succeeded,
            // incremented below.
            totalMemInfo.nProcessId = 0;
            totalMemInfo.nPrivateBytes = 0;
            totalMemInfo.nSharableBytes = 0;
            totalMemInfo.nUnknownBytes = 0;

            System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcessesByName(sProcessName);
            // No matching process gives an empty array and an all-zero total.
            if ((null == processes) || (processes.Length <= 0))
                return new MemInfo[0];

            MemInfo[] mi = new MemInfo[processes.Length];

            Win32Helpers.ApplyDebugPrivilege();
            for (int i = 0; i < processes.Length; i++)
            {
                mi[i].nProcessId = (UInt32)processes[i].Id;

                bool res = AnalyzeProcess(processes[i].Handle, out mi[i].nPrivateBytes, out mi[i].nUnknownBytes, out mi[i].nSharableBytes);

                if (res)
                {  
                    totalMemInfo.nPrivateBytes += mi[i].nPrivateBytes;
                    totalMemInfo.nUnknownBytes += mi[i].nUnknownBytes;
                    // Sharable bytes are not summed: the total keeps the largest single-process
                    // value; e.g. 3 MB and 5 MB give 5 MB.
                    if (totalMemInfo.nSharableBytes < mi[i].nSharableBytes)
                        totalMemInfo.nSharableBytes = mi[i].nSharableBytes;
                    totalMemInfo.nProcessId++;
                }
            }

            return mi;

        }

        [CLSCompliant(false)]
        public static MemInfo[] AnalyzeProcess(string sProcessName)
        {
            MemInfo totalMemInfo;
            // Convenience overload that discards the total.
            return AnalyzeProcess(sProcessName, out totalMemInfo);
        }
    }

    public class UndefinedWindowsVersionException : Exception
    {
    }
}
