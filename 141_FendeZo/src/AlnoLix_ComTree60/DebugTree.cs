/*
 * Holds static exception-logging entry points whose main overload has an empty body, so calling
 * either one records nothing.
 */
using System;
using System.Runtime.InteropServices;

namespace AlnoLix_ComTree60
{
  [ComVisible(false)]
  internal sealed class DebugTree
  {
    private DebugTree()
    {
    }

    public static void WriteDBException(string message, string objectType, string guid, string systemType, Exception exc)
    {
    }

    public static void WriteDBException(string message, Exception exc)
    {
      DebugTree.WriteDBException(message, string.Empty, string.Empty, string.Empty, exc);
    }
  }
}
