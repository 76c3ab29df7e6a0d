using System;
using System.Data.SqlClient;
using AlnoLix.Global;
using AlnoLix.Tools;
#if SSO || OTLS2001
using System.Data.Common;
#endif
#if OTLS2001
using Oracle.DataAccess.Client;
#endif

namespace AlnoLix.ServerAPI.Provider
{
  public interface ICommandBuilderProxy : IDisposable
  {
    void RefreshSchema();
  }
}
