using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;

namespace ZalneZa.Common.UserInterface.CrashDump
{
  public class MiniCrashDump
  {
    internal const string CrashDumpFileName = "MINICRASHDUMP.dmp";

    /// <summary>
    /// This name must match the file names in the DllImport attributes below; it is used to find
    /// the loaded module when reading its version.
    /// </summary>
    private static string DbgHelpDllName
    {
      get
      {
        if (!Environment.Is64BitProcess)
          return "DbgHelp32.dll";
        return "DbgHelp64.dll";
      }
    }

    [DllImport("DbgHelp32.dll", EntryPoint = "MiniDumpWriteDump")]
    private static extern bool MiniDumpWriteDump(IntPtr handleProcess, int processId, IntPtr fileHandle, int dumpType, IntPtr excepInfo, IntPtr userInfo, IntPtr extInfo);

    [DllImport("DbgHelp64.dll", EntryPoint = "MiniDumpWriteDump")]
    private static extern bool MiniDumpWriteDump64(IntPtr handleProcess, int processId, IntPtr fileHandle, int dumpType, IntPtr excepInfo, IntPtr userInfo, IntPtr extInfo);

    private MiniCrashDump()
    {
    }

    public static string GetVersion()
    {
      string str1 = string.Empty;
      try
      {
        // A throwaway dump is written first so that the DbgHelp library gets loaded into this
        // process; otherwise it may not appear in Modules and the version would stay empty.
        MiniCrashDump.MiniCreateDump(null, MiniCrashDump.MiniDumpType.MiniDumpNormal);
        foreach (ProcessModule module in Process.GetCurrentProcess().Modules)
        {
          if (module.ModuleName.ToUpper() == MiniCrashDump.DbgHelpDllName.ToUpper())
          {
            int productMajorPart = module.FileVersionInfo.ProductMajorPart;
            // Both parts are zero-padded to two digits so that ordinal string comparison orders
            // versions correctly; for example, 6.1 becomes "06.01", which sorts after "05.01".
            string str3 = (productMajorPart.ToString("00") + "." + module.FileVersionInfo.ProductMinorPart.ToString("00").ToString(CultureInfo.CurrentCulture)).Trim();
            str1 = str3;
            break;
          }
        }
      }
      catch (Exception ex)
      {
      }
      // An empty string means the library was not found or reading failed; it compares below
      // "05.00", so callers fall back to a flag value of zero.
      return str1;
    }

    public static byte[] MiniCreateDump(Process process, CrashDumpType dumpType)
    {
      // Passing a null process dumps the current process.
      return MiniCrashDump.MiniCreateDump(process, dumpType, null);
    }

    public static byte[] MiniCreateDump(Process process, CrashDumpType dumpType, Exception exception)
    {
      int dumpFlag = 0;
      switch (dumpType)
      {
        case CrashDumpType.Mini:
          break;
        case CrashDumpType.Large:
          // The version checks are cumulative: 5.0 or higher adds the data, full-memory and handle
          // flags, and 5.1 or higher also adds unloaded modules and thread data. For example, at
          // 5.1 the flags total 1+2+4+32+256 = 295.
          string version1 = MiniCrashDump.GetVersion();
          if (string.Compare(version1, "05.00", StringComparison.OrdinalIgnoreCase) >= 0)
          {
            dumpFlag |= 1;
            dumpFlag |= 2;
            dumpFlag |= 4;
          }
          if (string.Compare(version1, "05.01", StringComparison.OrdinalIgnoreCase) >= 0)
          {
            dumpFlag |= 32;
            dumpFlag |= 256;
            break;
          }
          break;
        // Full adds the scan and private read-write memory flags on top of Large; each tier only
        // adds flags whose value the installed DbgHelp version is expected to accept.
        case CrashDumpType.Full:
          string version2 = MiniCrashDump.GetVersion();
          if (string.Compare(version2, "05.00", StringComparison.OrdinalIgnoreCase) >= 0)
          {
            dumpFlag |= 1;
            dumpFlag |= 2;
            dumpFlag |= 4;
            dumpFlag |= 16;
          }
          if (string.Compare(version2, "05.01", StringComparison.OrdinalIgnoreCase) >= 0)
          {
            dumpFlag |= 32;
            dumpFlag |= 64;
            dumpFlag |= 256;
            dumpFlag |= 512;
          }
          // Only this variant also requires the OS version to exceed 5000 (major*1000+minor); for
          // example, 6.1 gives 6001 and passes, while 5.0 gives 5000 and does not. The file
          // variant below omits this check.
          if (string.Compare(version2, "06.01", StringComparison.OrdinalIgnoreCase) >= 0)
          {
            OperatingSystem osVersion3 = Environment.OSVersion;
            int num = osVersion3.Version.Major * 1000 + osVersion3.Version.Minor;
            int minimumOsVersion = 5000;
            if (num > minimumOsVersion)
            {
              dumpFlag |= 2048;
              dumpFlag |= 4096;
              dumpFlag |= 8192;
              break;
            }
            break;
          }
          break;
      }
      return MiniCrashDump.MiniCreateDump(process, dumpFlag, exception);
    }

    public static byte[] MiniCreateDump(Process process, MiniCrashDump.MiniDumpType dumpType)
    {
      return MiniCrashDump.MiniCreateDump(process, (int) dumpType, null);
    }

    public static byte[] MiniCreateDump(Process process, MiniCrashDump.MiniDumpType dumpType, Exception exception)
    {
      return MiniCrashDump.MiniCreateDump(process, (int) dumpType, exception);
    }

    /// <summary>
    /// Writes the dump to a temporary file, reads it back and deletes it. Every failure, including
    /// a write that reports false, is swallowed and yields an empty array rather than null.
    /// </summary>
    public static byte[] MiniCreateDump(Process process, int dumpFlag, Exception exception)
    {
      byte[] buffer = new byte[0];
      try
      {
        if (process == null)
          process = Process.GetCurrentProcess();
        string tempFileName = Path.GetTempFileName();
        using (FileStream fileStream = new FileStream(tempFileName, FileMode.Create, FileAccess.ReadWrite))
        {
          bool flag;
          // The 64-bit entry point must match the process bitness, because the library file is
          // chosen by name in the import attributes.
          if (Environment.Is64BitProcess)
            flag = MiniCrashDump.MiniDumpWriteDump64(process.Handle, process.Id, fileStream.SafeFileHandle.DangerousGetHandle(), dumpFlag, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
          else
            flag = MiniCrashDump.MiniDumpWriteDump(process.Handle, process.Id, fileStream.SafeFileHandle.DangerousGetHandle(), dumpFlag, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
          if (flag)
          {
            // The native call leaves the stream position at the end of the dump, so it has to be
            // rewound before reading.
            fileStream.Seek(0L, SeekOrigin.Begin);
            buffer = new byte[fileStream.Length];
            // The cast to int limits the buffer to 2 GB.
            fileStream.Read(buffer, 0, (int) fileStream.Length);
          }
        }
        File.Delete(tempFileName);
      }
      catch (Exception ex)
      {
      }
      return buffer;
    }

    public static string MiniCreateDumpFile(Process process, CrashDumpType dumpType)
    {
      return MiniCrashDump.MiniCreateDumpFile(process, dumpType, null);
    }

    public static string MiniCreateDumpFile(Process process, CrashDumpType dumpType, Exception exception)
    {
      int dumpFlag = 0;
      switch (dumpType)
      {
        case CrashDumpType.Mini:
          break;
        case CrashDumpType.Large:
          string version1 = MiniCrashDump.GetVersion();
          if (string.Compare(version1, "05.00", StringComparison.OrdinalIgnoreCase) >= 0)
          {
            dumpFlag |= 1;
            dumpFlag |= 2;
            dumpFlag |= 4;
          }
          if (string.Compare(version1, "05.01", StringComparison.OrdinalIgnoreCase) >= 0)
          {
            dumpFlag |= 32;
            dumpFlag |= 256;
            break;
          }
          break;
        case CrashDumpType.Full:
          string version2 = MiniCrashDump.GetVersion();
          if (string.Compare(version2, "05.00", StringComparison.OrdinalIgnoreCase) >= 0)
          {
            dumpFlag |= 1;
            dumpFlag |= 2;
            dumpFlag |= 4;
            dumpFlag |= 16;
          }
          if (string.Compare(version2, "05.01", StringComparison.OrdinalIgnoreCase) >= 0)
          {
            dumpFlag |= 32;
            dumpFlag |= 64;
            dumpFlag |= 256;
            dumpFlag |= 512;
          }
          if (string.Compare(version2, "06.01", StringComparison.OrdinalIgnoreCase) >= 0)
          {
            dumpFlag |= 2048;
            dumpFlag |= 4096;
            dumpFlag |= 8192;
            break;
          }
          break;
      }
      return MiniCrashDump.MiniCreateDumpFile(process, dumpFlag, exception);
    }

    public static string MiniCreateDumpFile(Process process, MiniCrashDump.MiniDumpType dumpType)
    {
      return MiniCrashDump.MiniCreateDumpFile(process, (int) dumpType, null);
    }

    public static string MiniCreateDumpFile(Process process, MiniCrashDump.MiniDumpType dumpType, Exception exception)
    {
      return MiniCrashDump.MiniCreateDumpFile(process, (int) dumpType, exception);
    }

    /// <summary>
    /// Returns the path of a dump file that the caller now owns, or null on any failure. In the
    /// null case the temporary file is deleted.
    /// </summary>
    public static string MiniCreateDumpFile(Process process, int dumpFlag, Exception exception)
    {
      string path = null;
      string tempFileName = null;
      try
      {
        if (process == null)
          process = Process.GetCurrentProcess();
        tempFileName = Path.GetTempFileName();
        using (FileStream fileStream = new FileStream(tempFileName, FileMode.Create, FileAccess.ReadWrite))
        {
          bool flag;
          if (Environment.Is64BitProcess)
            flag = MiniCrashDump.MiniDumpWriteDump64(process.Handle, process.Id, fileStream.SafeFileHandle.DangerousGetHandle(), dumpFlag, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
          else
            flag = MiniCrashDump.MiniDumpWriteDump(process.Handle, process.Id, fileStream.SafeFileHandle.DangerousGetHandle(), dumpFlag, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
          if (flag)
          {
            // The stream is closed before the path is handed out, so the caller can open the file
            // without a sharing conflict.
            fileStream.Close();
            path = tempFileName;
          }
        }
        if (path == null)
        {
          try
          {
            File.Delete(tempFileName);
          }
          catch (Exception ex)
          {
          }
        }
      }
      catch (Exception ex)
      {
        // The temporary file may not exist yet if the failure came before it was created; the
        // delete is guarded, and its own exceptions are ignored.
        if (tempFileName != null)
        {
          try
          {
            File.Delete(tempFileName);
          }
          catch (Exception ex2)
          {
          }
        }
      }
      return path;
    }

    /// <summary>
    /// The values are bit flags and are OR-ed together into the native dumpType argument.
    /// </summary>
    public enum MiniDumpType
    {
      MiniDumpNormal = 0,
      MiniDumpWithDataSegs = 1,
      MiniDumpWithFullMemory = 2,
      MiniDumpWithHandleData = 4,
      MiniDumpFilterMemory = 8,
      MiniDumpScanMemory = 16,
      MiniDumpWithUnloadedModules = 32,
      MiniDumpWithIndirectlyReferencedMemory = 64,
      MiniDumpFilterModulePaths = 128,
      MiniDumpWithProcessThreadData = 256,
      MiniDumpWithPrivateReadWriteMemory = 512,
      MiniDumpWithoutOptionalData = 1024,
      MiniDumpWithFullMemoryInfo = 2048,
      MiniDumpWithThreadInfo = 4096,
      MiniDumpWithCodeSegs = 8192,
    }
  }
}
