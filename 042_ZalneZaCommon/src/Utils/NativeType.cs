using System;
using System.Linq;

namespace ZalneZa.Common.Utils
{
    public static class NativeType
    {
        /// <summary>
        /// Finds a type by its full name in the assemblies loaded in this application domain,
        /// whatever assembly version the name was written with; null when none has it.
        /// </summary>
        public static Type FromString(string typeName)
        {
            if (string.IsNullOrWhiteSpace(typeName))
                return null;

            string fullName = typeName.Split(',')[0].Trim();
            return AppDomain.CurrentDomain.GetAssemblies()
                .Select(a => a.GetType(fullName, false))
                .FirstOrDefault(t => t != null);
        }
    }
}
