/*
 * Exception carrying error code 1414 and the not-logged-in resource message, without format
 * arguments.
 */
using System;
using System.Resources;

using AlnoLix.Resource;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
  [Serializable]
  public class NotLoggedInException : DWCoreException
  {
    public NotLoggedInException()
      : base(1414, Strings_Exceptions.Exp_Tree_NotLoggedInException)
    {
    }

  }
}
