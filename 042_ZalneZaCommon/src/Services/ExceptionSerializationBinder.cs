namespace ZalneZa.Common.Services
{
    using System;
    using System.IO;
    using System.Runtime.Serialization;
    using System.Reflection;
    using System.Linq;

    /// <summary>
    /// Serialization binder that fixes assembly version of our exception objects.
    /// The serialized exception contains old version of assembly name. That leads to wcf exception
    /// that tells that it could not find specific assembly (version mismatch). That means 
    /// that process cannot deserilize exception on the other side. This binder fixes the issue. 
    /// </summary>
    internal class ExceptionSerializationBinder : SerializationBinder
    {
        private static string[] _ourAssemblyMarkers = new[] { "Dorveren.", "Torvodex." };

        public override Type BindToType(string assemblyName, string typeName)
        {
            // Strips the version from our own assembly names and binds to whatever version is
            // present here.
            var serializedAssemblyName = new AssemblyName(assemblyName);

            // Not ours, no fix.
            if (!IsOurAssembly(serializedAssemblyName))
            {
                return GetType(serializedAssemblyName, typeName);
            }

            var currentAssemblyName = GetCurrentAssemblyName(serializedAssemblyName);
            return GetType(currentAssemblyName, typeName);
        }

        /// <summary>
        /// Checks whether the assembly name is our, we need to fix it only in this case since 
        /// any other assembly should be present at desired version.
        /// </summary>
        /// <param name="assemblyName">The name of assembly that needs to be fixed.</param>
        /// <returns>True if we NEED to fix it, false otherwise.</returns>
        private Boolean IsOurAssembly(AssemblyName assemblyName)
        {
            var assemblyNameUpperCase = assemblyName.Name.ToUpperInvariant();
            var markersUpperCase = _ourAssemblyMarkers.Select(marker => marker.ToUpperInvariant());
            // Case-insensitive prefix test against the markers, for example "zalneza.common"
            // matches.
            return markersUpperCase.Any(assemblyNameUpperCase.StartsWith);
        }

        private Type GetType(AssemblyName assemblyName, String typeName)
        {
            // Type.GetType returns null when the type or assembly cannot be found.
            return Type.GetType(String.Format("{0}, {1}", typeName, assemblyName.FullName));
        }

        private AssemblyName GetCurrentAssemblyName(AssemblyName serializedAssemblyName)
        {
            // Try get assemnlby from ones loaded in domain.
            var loadedAssembly = FindInLoadedAssemblies(serializedAssemblyName);
            if (loadedAssembly == null)
            {
                // try dynamically load assembly.
                loadedAssembly = TryLoadAssembly(serializedAssemblyName);
            }

            if (loadedAssembly != null)
            {
                return loadedAssembly.GetName();
            }

            // There is no idea where the assembly is, return corrupted one making it die appear down the stack.
            return serializedAssemblyName;
        }

        private Assembly FindInLoadedAssemblies(AssemblyName assemblyName)
        {
            var loadedAssemblies = AppDomain.CurrentDomain.GetAssemblies();
            // An exact name-and-version match wins; only then is any loaded version with the same
            // name taken.
            var sameAssemblyName = loadedAssemblies.FirstOrDefault(
                assembly => AreAssemblyNamesEqual(assembly.GetName(), assemblyName, true));
            if (sameAssemblyName == null)
            {
                sameAssemblyName = loadedAssemblies.FirstOrDefault(
                    assembly => AreAssemblyNamesEqual(assembly.GetName(), assemblyName, false));
            }

            return sameAssemblyName;
        }

        private Boolean AreAssemblyNamesEqual(AssemblyName assemblyName1, AssemblyName assemblyName2, Boolean useVersions)
        {
            if (assemblyName1.Name != assemblyName2.Name)
            {
                return false;
            }
            if (useVersions && assemblyName1.Version != assemblyName2.Version)
            {
                return false;
            }
            return true;
        }

        private Assembly TryLoadAssembly(AssemblyName assemblyName)
        {
            try
            {
                // Try load corresponding version.
                return LoadAssembly(assemblyName, true);

            }
            catch (FileLoadException)
            {
                // Assembly has wrong version, try get its name.
                return LoadAssembly(assemblyName, false);

            }
            catch (FileNotFoundException)
            {
                // Cannot find assembly of that type, try get its name.
                return LoadAssembly(assemblyName, false);
            }
        }

        private Assembly LoadAssembly(AssemblyName assemblyName, Boolean useVersion)
        {
            if (!useVersion)
            {
                // Changes the caller's AssemblyName; after the retry the serialized name no longer
                // has a version.
                assemblyName.Version = null;
            }

            return Assembly.Load(assemblyName);
        }
    }
}
