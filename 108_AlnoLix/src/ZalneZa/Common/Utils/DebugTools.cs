/*
 * In DEBUG builds, holds a starting process until a debugger attaches, but only while a lock file
 * next to the executable exists. It polls once a second with no time limit, stopping when a
 * debugger is attached or the file is deleted, and prints its progress to the console.
 */
namespace ZalneZa.Common.Utils
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Threading;

    public static class DebugTools
    {
        /// <summary>
        /// Calls are removed from callers compiled without the DEBUG symbol.
        /// </summary>
        [Conditional("DEBUG")]
        public static void WaitForDebugger()
        {
            // The lock file sits beside the executable, e.g. app.exe gives app.dbg_lock.
            string lockFile = Path.ChangeExtension(PathUtils.ExecutableFullName, "dbg_lock");
            Console.WriteLine("DebugTools.WaitForDebugger: Checking file: {0}", lockFile);
            if (File.Exists(lockFile))
            {
                Console.WriteLine("File has been found @ {0}", DateTime.Now.TimeOfDay);
                for (int tick = 1; ; )
                {
                    if (Debugger.IsAttached)
                    {
                        Console.WriteLine("Debugger has been attached @ {0}", DateTime.Now.TimeOfDay);
                        break;
                    }

                    if (!File.Exists(lockFile))
                    {
                        Console.WriteLine("Debugger won't be attached @ {0}", DateTime.Now.TimeOfDay);
                        break;
                    }

                    tick++;
                    // tick is 2 on the first pass, so a message prints every second pass (about
                    // every 2 seconds), numbered 1, 2, 3 and so on, and every tenth message, at
                    // tick 20, also shows the time.
                    string ticks = (tick / 2).ToString().PadLeft(3);
                    if (tick % 20 == 0)
                    {
                        Console.WriteLine("Waiting for debugger to be attached {0} @ {1}", ticks, DateTime.Now.TimeOfDay);
                    }
                    else if (tick % 2 == 0)
                    {
                        Console.WriteLine("Waiting for debugger to be attached {0}", ticks);
                    }

                    Thread.Sleep(1000);
                }
            }
        }
    }
}
