/*
 * DebugTree cannot be instantiated and only exposes static WriteDBException overloads. The
 * five-argument overload has an empty body, so calls through either overload discard the message
 * and the exception.
 */
using System;
using ZalneZa.Common;
using ZalneZa.Common.Utility;
using Torvodex.Di;
using Torvodex.Di.Tree;
using ZalneZa.Security;
using ZalneZa.Common.Client;

namespace AlnoLix.Tree
{
    internal sealed class DebugTree
    {
        private DebugTree()
        { }

        public static void WriteDBException(string message, string objectType, string guid
            , string systemType, Exception exc)
        {
        }


        /// <summary>
        /// Passes empty strings for the object type, GUID and system type.
        /// </summary>
        public static void WriteDBException(string message, Exception exc)
        {
            WriteDBException(message, String.Empty, String.Empty, String.Empty, exc);
        }


    }
}
