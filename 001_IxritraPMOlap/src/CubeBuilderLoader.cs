/*
 * Loads an assembly by file path or partial name and creates the cube builder factory attribute
 * declared on it, returning null when none is built.
 */
using System;
using System.Reflection;
using Ixritra.PM.Olap.Constants;

namespace Ixritra.PM.Olap
{
    public sealed class CubeBuilderLoader
    {
        public static CubeBuilderClassFactoryAttribute Load(string assemblyName)
        {
            Assembly assem = null;
            // A backslash marks a file path, loaded as is; anything else is resolved as an
            // assembly name.
            if (assemblyName.Contains("\\"))
            {
                assem = Assembly.LoadFile(assemblyName);
            }
            else
            {
                assem = Assembly.LoadWithPartialName(assemblyName);
            }


            object[] atts = assem.GetCustomAttributes(false);

            foreach (object o in atts)
            {

                // Only attributes whose immediate base class is the factory attribute match, and
                // the first match ends the search.
                if (o.GetType().BaseType == typeof(CubeBuilderClassFactoryAttribute))
                {
                    CubeBuilderClassFactoryAttribute cbcfa = null;

                    ConstructorInfo[] ci = o.GetType().GetConstructors();

                    // Invoke(null) passes no arguments, so the single constructor must take none;
                    // with several constructors, null is returned.
                    if (ci.Length == 1)
                    {
                        cbcfa = (CubeBuilderClassFactoryAttribute)ci[0].Invoke(null);
                    }

                    return cbcfa;
                }
            }

            return null;
        }
    }
}
