using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using ZalneZa.Common.Exceptions;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Utils
{
    /// <summary>
    /// Loads a plug-in assembly by name, on first use, and creates objects from it, so the caller
    /// needs no compile-time reference to the plug-in. The assembly is looked for in the given
    /// folders, then beside this assembly, then by the runtime's own probing. A signed assembly
    /// is bound with this assembly's public key and the given version.
    /// </summary>
    public class AssemblyLoader
    {
        private readonly string _assemblyName;
        private readonly Version _version;
        private readonly bool _isSigned;
        private readonly List<string> _paths;
        private Assembly _assembly;

        public AssemblyLoader(string assemblyName)
            : this(assemblyName, null, false, null)
        {
        }

        public AssemblyLoader(string assemblyName, bool isSigned, IEnumerable<string> paths)
            : this(assemblyName, null, isSigned, paths)
        {
        }

        public AssemblyLoader(string assemblyName, Version version, bool isSigned, IEnumerable<string> paths)
        {
            ArgumentValidator.IsNotNullOrWhiteSpace("assemblyName", assemblyName);
            _assemblyName = assemblyName;
            _version = version;
            _isSigned = isSigned;
            _paths = (paths ?? Enumerable.Empty<string>()).Where(p => !string.IsNullOrEmpty(p)).ToList();
            _paths.Add(Path.GetDirectoryName(typeof(AssemblyLoader).Assembly.Location));
        }

        public Assembly Assembly
        {
            get { return _assembly ?? (_assembly = Load()); }
        }

        /// <summary>
        /// Creates an instance of the first concrete class of the assembly that is a T, with the
        /// constructor (public or not) that fits the arguments.
        /// </summary>
        public T CreateObjectByType<T>(params object[] args)
        {
            var type = Assembly.GetTypes().FirstOrDefault(t => t.IsClass && !t.IsAbstract && typeof(T).IsAssignableFrom(t));
            if (type == null)
                throw new CommonException(GetType(), LogId.CreatingObjectByReflection, "Assembly '{0}' holds no class of type {1}.", _assemblyName, typeof(T).Name);

            return Create<T>(type, true, args);
        }

        /// <summary>
        /// The class is given by its full name, or by its bare name when that has no namespace.
        /// </summary>
        public T CreateObjectByClassName<T>(string className, params object[] args)
        {
            return CreateObjectByClassName<T>(className, false, true, args);
        }

        public T CreateObjectByClassName<T>(string className, bool ignoreCase, bool nonPublic, params object[] args)
        {
            ArgumentValidator.IsNotNullOrWhiteSpace("className", className);

            var comparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            var type = Assembly.GetType(className, false, ignoreCase) ??
                       Assembly.GetTypes().FirstOrDefault(t => string.Equals(t.Name, className, comparison));
            if (type == null)
                throw new CommonException(GetType(), LogId.CreatingObjectByReflection, "Assembly '{0}' holds no class '{1}'.", _assemblyName, className);

            return Create<T>(type, nonPublic, args);
        }

        private static T Create<T>(Type type, bool nonPublic, object[] args)
        {
            var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.CreateInstance;
            if (nonPublic)
                flags |= BindingFlags.NonPublic;

            return (T)Activator.CreateInstance(type, flags, null, args, null);
        }

        private Assembly Load()
        {
            foreach (var path in _paths)
            {
                var file = Path.Combine(path, _assemblyName + ".dll");
                if (File.Exists(file))
                    return Assembly.LoadFrom(file);
            }

            var name = new AssemblyName(_assemblyName);
            if (_isSigned)
            {
                name.Version = _version;
                name.SetPublicKeyToken(typeof(AssemblyLoader).Assembly.GetName().GetPublicKeyToken());
            }

            try
            {
                return Assembly.Load(name);
            }
            catch (Exception ex)
            {
                throw new CommonException(GetType(), LogId.AssemblyFileMissing, ex, "Assembly '{0}' cannot be loaded.", _assemblyName);
            }
        }
    }
}
