/*
 * Looks up localized text in StringResourcePMC, keyed by the caller's type or the enum's full
 * name; the PMCLog overloads return the raw text.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using SolviTix.Common.Resources;

namespace SolviTix.Common
{
    class h
    {
        public static string PMC(string s)
        {
            // Frame 1 is the method that called PMC, and its type becomes the lookup context.
            StackFrame sf = new StackFrame(1, false);
            string localizationInfo = sf.GetMethod().ReflectedType.ToString();
            return StringResourcePMC.Singleton.GetString(s, localizationInfo);
        }

        public static string PMC(Enum e)
        {
            return StringResourcePMC.Singleton.GetString(e.ToString(), UICultureResourceManager.GetFullName(e));
        }

        public static string PMCLog(string s)
        {
            return s;
        }

        public static string PMCLog(Enum e)
        {
            return e.ToString();
        }

    }
}
