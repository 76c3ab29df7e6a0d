/*
 * Provides the process entry point. It subscribes diagnostic handlers for assembly,
 * reflection-only assembly and type resolution, runs Program.StartApplication and returns its exit
 * code. Any exception escaping the application is printed to the console with its inner-exception
 * chain and becomes exit code -1, and a finally block removes the handlers on every path. The
 * handlers only print the requested name and requesting assembly, then return null, so they
 * resolve nothing themselves.
 */
using System;
using System.Reflection;

namespace SolviTix.Repository.AdminTools {
    
    /// <summary>
    /// This class is used to avoid immediate assembly loading of types referencing
    /// other assemblies
    /// </summary>
    internal static class ProgramLoader {
         /// <summary>
         /// Entry point, run in a single-threaded apartment; both catch blocks print the exception
         /// the same way and return -1.
         /// </summary>
         [STAThread]
        private static int Main(string[] args) {
            int res;
            
            try {
                // Subscribed before StartApplication, so resolution requests raised while it runs
                // are printed.
                AppDomain.CurrentDomain.AssemblyResolve                 += OnCurrentDomainAssemblyResolve;
                AppDomain.CurrentDomain.ReflectionOnlyAssemblyResolve   += OnCurrentDomainReflectionOnlyAssemblyResolve;
                AppDomain.CurrentDomain.TypeResolve                     += OnCurrentDomainTypeResolve;

                res = Program.StartApplication(args);

            } catch (System.IO.FileNotFoundException ex) {
                // we don't have logger initialized at this point
                // we CANNOT use Logger.Error here

                WriteLineError(ex);
                res = -1;
                
            } catch (Exception ex) {
                // we don't have logger initialized at this point
                // we CANNOT use Logger.Error here

                WriteLineError(ex);
                res = -1;
            }

            finally {
                AppDomain.CurrentDomain.AssemblyResolve -= OnCurrentDomainAssemblyResolve;
                AppDomain.CurrentDomain.ReflectionOnlyAssemblyResolve -= OnCurrentDomainReflectionOnlyAssemblyResolve;
                AppDomain.CurrentDomain.TypeResolve -= OnCurrentDomainTypeResolve;
                AppDomain.CurrentDomain.AssemblyLoad -= OnCurrentDomainAssemblyLoad;
            }
            return res;
        }

        /// <summary>
        /// Returning null means this handler supplies no assembly for the type; a null requesting
        /// assembly is shown as &lt;null&gt;.
        /// </summary>
        private static System.Reflection.Assembly OnCurrentDomainTypeResolve(object sender, ResolveEventArgs e) {
            WriteLineError("TypeResolve: Name = '{0}', Requesting Assembly = '{1}'", e.Name, e.RequestingAssembly != null ? e.RequestingAssembly.GetName().FullName : "<null>");
            return null;

        }

        private static System.Reflection.Assembly OnCurrentDomainReflectionOnlyAssemblyResolve(object sender, ResolveEventArgs e) {
            WriteLineError("ReflectionOnlyAssemblyResolve: Name = '{0}', Requesting Assembly = '{1}'", e.Name, e.RequestingAssembly != null ? e.RequestingAssembly.GetName().FullName : "<null>");
            return null;
        }

        private static void OnCurrentDomainAssemblyLoad(object sender, AssemblyLoadEventArgs e) {
            WriteLineInfo("AssemblyLoad: Loaded assembly = '{0}'", e.LoadedAssembly != null ? e.LoadedAssembly.GetName().FullName : "<null>");
        }

        /// <summary>
        /// Prints each assembly-resolve request in red and returns null, so this handler never
        /// supplies the assembly.
        /// </summary>
        private static Assembly OnCurrentDomainAssemblyResolve(object sender, ResolveEventArgs e) {
            WriteLineError("AssemblyResolve: Name = '{0}', Requesting Assembly = '{1}'", e.Name, e.RequestingAssembly != null ? e.RequestingAssembly.GetName().FullName : "<null>");
            return null;
        }

        private static void WriteLineError(string format, params object[] args) {
            WriteLine(ConsoleColor.Red, null, format, args);
        }
        
        /// <summary>
        /// Passes no format, so only the exception chain is printed.
        /// </summary>
        private static void WriteLineError(Exception e) {
            WriteLine(ConsoleColor.Red, e, null, null);
        }
        
        private static void WriteLineError(Exception e, string format, params object[] args) {
            WriteLine(ConsoleColor.DarkYellow, e, format, args);
        }

        private static void WriteLineInfo(string format, params object[] args) {
            WriteLine(ConsoleColor.DarkYellow, null, format, args);
        }

        /// <summary>
        /// Prints the formatted message in the given color when a format is present, then the
        /// exception and each inner exception in turn. The finally block restores the console color
        /// even if formatting or writing throws. Example: an exception wrapping one inner exception
        /// prints a MAIN EXCEPTION line and then one INNER EXCEPTION line, each followed by its
        /// stack trace when present.
        /// </summary>
        private static void WriteLine(ConsoleColor foreColor, Exception e, string format, params object[] args) {
            try {
                if (!string.IsNullOrEmpty(format)) {
                    Console.ForegroundColor = foreColor;
                    Console.WriteLine(string.Format(format, args));
                }
                
                if (e != null) {
                    WriteSingleException("MAIN EXCEPTION : ", e);
                    
                    e = e.InnerException;
                    while (e != null) {
                        WriteSingleException("INNER EXCEPTION: ", e);
                        e = e.InnerException;
                    }
                }
            } finally {
                Console.ResetColor();
            }
        }

        /// <summary>
        /// Writes the type name and message in red, then resets the color before the stack trace,
        /// which is skipped when empty, as for an exception that was never thrown.
        /// </summary>
        private static void WriteSingleException(string prefix, Exception ex) {
            // the exception message
            Console.ForegroundColor = ConsoleColor.Red;
            Console.WriteLine("{0}{1}: {2}", prefix, ex.GetType().Name, ex.Message);

            if (!string.IsNullOrEmpty(ex.StackTrace)) {
                Console.ResetColor();
                Console.WriteLine(ex.StackTrace);
            }
        }
    }
}
