/*
 * Holds one shared dictionary of named string settings, which typed getters parse and SetParameter
 * overwrites by name. Initialize must run before any other call, since every lookup goes through
 * ParameterExists, which dereferences the stored dictionary.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Collections.Generic;

namespace TellaVex.Client
{
    public class StartupParameters
    {
        private static IDictionary<string, string> initParams;

        public static void Initialize(IDictionary<string, string> initParams)
        {
            // Stores the caller's dictionary object itself, so later SetParameter calls change
            // that same dictionary.
            StartupParameters.initParams = initParams;
        }

        public static string GetParameter(string name)
        {
            if (ParameterExists(name))
            {
                return initParams[name];
            }
            // A missing name yields an empty string rather than an exception, and the typed
            // getters treat that as unparsable.
            return string.Empty;
        }

        public static void SetParameter(string name, string value)
        {
            if (ParameterExists(name))
            {
                // Removing the entry first lets Add reuse an existing name without throwing a
                // duplicate-key exception.
                initParams.Remove(name);
            }
            initParams.Add(name, value);
        }

        public static bool GetParameterBoolean(string name)
        {
            bool result = false;
            // A missing or non-boolean value, such as "yes", gives false.
            if (Boolean.TryParse(GetParameter(name), out result))
            {
                return result;
            }
            return false;
        }

        public static int GetParameterInteger(string name)
        {
            int result = 0;
            // Text outside the Int32 range, such as "3000000000", fails to parse and gives 0, the
            // same as a missing name.
            if (Int32.TryParse(GetParameter(name), out result))
            {
                return result;
            }
            return 0;
        }

        public static long GetParameterLong(string name)
        {
            long result = 0;
            if (Int64.TryParse(GetParameter(name), out result))
            {
                return result;
            }
            return 0;
        }

        public static bool ParameterExists(string nom)
        {
            return initParams.ContainsKey(nom);
        }
    }
}
