/*
 * Names the two security schemes, Security22x and Security23x; with no explicit values, they are 0
 * and 1 in that order.
 */
using System.Data.OleDb;
using AlnoLix.Tools;
using AlnoLix.Global;
using SessionOpenMode = AlnoLix.Tools.SSO.SessionOpenMode;
using AlnoLix.Tools.Log;
using AlnoLix.Tools.SSO;
using AlnoLix.ServerLibrary;
using LogMgr = AlnoLix.Tools.Log.LogMgrStatic;
using LogResources = AlnoLix.GlobalWeb.Properties.LogResources;
using AlnoLix.Tools.Configuration;

namespace AlnoLix.ServerAPI.Database
{
  public enum SecurityVersionEnum
  {
    Security22x,
    Security23x
  }

}
