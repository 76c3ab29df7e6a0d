/*
 * Supplies assemblies the runtime cannot find on its own by handling AppDomain.AssemblyResolve.
 * The constructor builds an ordered list of two loaders and can attach at once: the first reads
 * embedded resources, the second checks names merged into the running executable. On each request
 * the handler reduces the requested name to its simple name and asks each loader in turn, stopping
 * at the first hit. It then raises ResolveResult with that loader's name, or an empty string when
 * none matched. Attach and Detach add and remove the same handler, while the Empty instance
 * overrides both to do nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace SolviTix.Repository.AdminTools
{
    public class AppDomainAssemblyResolver
    {
        /// <summary>
        /// Shared no-op instance whose Attach and Detach never touch the AppDomain event.
        /// </summary>
        public static readonly AppDomainAssemblyResolver Empty = new AppDomainAssemblyResolverEmpty();
        public event EventHandler<ResolveAssemblyEventArgs> ResolveResult;

        public AppDomainAssemblyResolver(
            bool autoAttach,
            IEnumerable<string> mergedAssemblies,
            string embeddedResourceFolder = "")
        {
            // Order matters: a name found among the embedded resources is loaded from there even
            // if it is also listed as merged.
            _loaders = new List<IAssemblyLoader>();

            IAssemblyLoader embeddedLoader = new EmbeddedLoader(embeddedResourceFolder);
            _loaders.Add(embeddedLoader);

            IAssemblyLoader mergedLoader = new MergedLoader(mergedAssemblies);
            _loaders.Add(mergedLoader);

            // When autoAttach is false, the caller must call Attach before any resolution happens.
            if (autoAttach)
            {
                Attach();
            }
        }

        /// <summary>
        /// Leaves the loader list unset; it is used by the Empty subclass, which never attaches.
        /// </summary>
        private AppDomainAssemblyResolver() { }

        private readonly List<IAssemblyLoader> _loaders;

        public virtual void Attach()
        {
            AppDomain.CurrentDomain.AssemblyResolve +=
                OnAssemblyResolve;
        }

        public virtual void Detach()
        {
            AppDomain.CurrentDomain.AssemblyResolve -=
                OnAssemblyResolve;
        }

        private Assembly OnAssemblyResolve(
            object sender,
            ResolveEventArgs args)
        {
            Assembly result = null;
            string resolver = string.Empty;
            string an = new AssemblyName(args.Name).Name;

            foreach (IAssemblyLoader loader in _loaders)
            {
                if (loader.TryLoad(an, out result))
                {
                    resolver = loader.Name;
                    break;
                }
            }

            // Raised for misses too, with resolver still empty, so listeners see failed lookups as
            // well.
            FireResolveResult(an, resolver);

            // Returning null tells the runtime that this handler could not supply the assembly.
            return result;
        }

        private void FireResolveResult(string assemblyname, string resolver)
        {
            if (ResolveResult != null)
            {
                ResolveResult(this, new ResolveAssemblyEventArgs(assemblyname, resolver));
            }
        }

        #region Nested classes

        private interface IAssemblyLoader
        {
            string Name { get; }

            bool TryLoad(
                string assemblyName,
                out Assembly assembly);
        }

        /// <summary>
        /// Resolves an assembly that comes with the Resource in this application.
        /// </summary>
        private class EmbeddedLoader :
            IAssemblyLoader
        {
            public const string Id = "Embedded";
            private readonly string _embeddedResourceFolder;
            private readonly Dictionary<string, Assembly> _embeddedAssemblies;

            internal EmbeddedLoader(string embeddedResourceFolder)
            {
                _embeddedResourceFolder = embeddedResourceFolder ?? string.Empty;
                _embeddedAssemblies = new Dictionary<string, Assembly>();
            }

            public string Name
            {
                get { return Id; }
            }

            public bool TryLoad(
                string assemblyName,
                out Assembly assembly)
            {
                // With folder "Libs" and name "Foo", the manifest resource looked up is
                // "Libs.Foo.dll", so the folder must match how the resources are named.
                string resource =
                    string.Format("{0}.{1}.dll", _embeddedResourceFolder, assemblyName);
                // Loaded assemblies are cached by resource name, so a repeated request returns the
                // same Assembly instead of loading the bytes again.
                if (!_embeddedAssemblies.TryGetValue(resource, out assembly))
                {
                    Stream dependentStream =
                        Assembly.GetExecutingAssembly().
                            GetManifestResourceStream(resource);
                    if (dependentStream != null)
                    {
                        // A resource whose bytes fail to load yields null and is not cached, so it
                        // is tried again on the next request.
                        assembly = LoadNoThrow(dependentStream);
                        if (assembly != null)
                        {
                            _embeddedAssemblies.Add(resource, assembly);
                        }
                    }
                }

                return assembly != null;
            }

            /// <summary>
            /// Reads the resource into a byte array sized to the stream length and loads from those
            /// bytes; any exception is swallowed and reported as null.
            /// </summary>
            private static Assembly LoadNoThrow(Stream stream)
            {
                try
                {
                    var assemblyData = new byte[stream.Length];
                    stream.Read(assemblyData, 0, assemblyData.Length);
                    return Assembly.Load(assemblyData);
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Resolves an assembly that has been merged into the executable.
        /// </summary>
        private class MergedLoader : IAssemblyLoader
        {
            public const string Id = "Merged";
            private readonly string[] _mergedAssemblies;

            internal MergedLoader(IEnumerable<string> mergedAssemblies)
            {
                _mergedAssemblies = mergedAssemblies == null
                    ? new string[0]
                    : mergedAssemblies.ToArray();
            }

            public string Name
            {
                get { return Id; }
            }

            public bool TryLoad(
                string assemblyName,
                out Assembly assembly)
            {
                // Matching is an exact, case-sensitive comparison against the simple name; a
                // listed name resolves to the executing assembly itself.
                if (_mergedAssemblies.Contains(assemblyName))
                {
                    assembly = Assembly.GetExecutingAssembly();
                }
                else
                {
                    assembly = null;
                }

                return assembly != null;
            }
        }

        private class AppDomainAssemblyResolverEmpty :
            AppDomainAssemblyResolver
        {
            public override void Attach()
            {
                // Do nothing
            }

            public override void Detach()
            {
                // Do nothing
            }
        }

        public class ResolveAssemblyEventArgs :
            EventArgs
        {
            internal ResolveAssemblyEventArgs(
                string assemblyName,
                string resolver)
            {
                this.AssemblyName = assemblyName;
                this.Resolver = resolver;
            }

            public string AssemblyName { get; private set; }
            public string Resolver { get; private set; }
        }

        #endregion // Nested classes
    }
}
