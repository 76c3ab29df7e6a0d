using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace ZalneZa.Common.Console.Registry
{
    internal static class ReflectionHelper
    {
        /// <summary>
        /// Concrete <typeparamref name="T"/> types with a public parameterless constructor, from the given
        /// assembly and from the assembly that declares <typeparamref name="T"/> (its common jobs and arguments).
        /// </summary>
        internal static IEnumerable<Type> GetTypesOf<T>(Assembly assembly)
        {
            return new[] { typeof(T).Assembly, assembly }.Distinct()
                .SelectMany(a => a.GetTypes())
                .Where(t => t.IsClass && !t.IsAbstract && typeof(T).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null);
        }
    }
}
