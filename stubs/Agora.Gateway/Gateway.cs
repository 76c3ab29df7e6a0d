// Stands in for the Agora engine's gateway (Agora.Gateway): the session, user, product, query and
// culture services the DataLink driver (022) and the DataLink list designer (186) call, written from their calls. No Agora engine is
// installed here: a session cannot be started, so nothing logs on and no query runs.
using System;
using Agora.Engine;

namespace Agora.Gateway
{
    public class csAgora
    {
        private readonly csSystem system = new csSystem();
        private readonly csUsers users = new csUsers();
        private readonly csSerduct serduct = new csSerduct();
        private readonly csCulture culture = new csCulture();

        public csSystem System { get { return system; } }
        public csUsers Users { get { return users; } }
        public csSerduct Serduct { get { return serduct; } }
        public csCulture Culture { get { return culture; } }
    }

    public class csSystem
    {
        public bool SilentRunning { get; set; }

        public bool SessionActive { get; private set; }

        /// <summary>No engine answers: the session does not start and the error says why.</summary>
        public bool SessionStart(csEngineConstants.LS_APPLICATION application, ref string error, string dataSource)
        {
            error = "The Agora engine is not installed on this machine; the data source '" + dataSource + "' cannot be opened.";
            return false;
        }

        public bool SessionShutdown(ref string error)
        {
            SessionActive = false;
            return true;
        }
    }

    public class csUsers
    {
        public bool LogonDone { get; private set; }

        public csDtoUser.LS_USER_VALIDATE Logon(string user, string password, csDtoUser.LS_USER_VALIDATE_MODE mode, int attempts, ref string error, ref string errorProperty)
        {
            error = "No Agora session is active.";
            return csDtoUser.LS_USER_VALIDATE.LS_USER_VALIDATE_FAILED;
        }
    }

    public class csSerduct
    {
        private readonly csSerductSystem system = new csSerductSystem();
        private readonly csProduct product = new csProduct();
        private readonly csQuery query = new csQuery();

        public csSerductSystem System { get { return system; } }
        public csProduct Product { get { return product; } }
        public csQuery Query { get { return query; } }
    }

    public class csSerductSystem
    {
        public bool StartDone { get; private set; }

        public bool Start(ref string error)
        {
            error = "No Agora session is active.";
            return false;
        }

        public bool Shutdown(ref string error)
        {
            StartDone = false;
            return true;
        }
    }

    public class csProduct
    {
        public csDtoProductList ListGet()
        {
            throw new InvalidOperationException("No Agora session is active.");
        }
    }

    public class csQuery
    {
        public csDtoQueryFeedBackList ExecuteSQL(string sql, ref csDtoRecordSet recordSet)
        {
            throw new InvalidOperationException("No Agora session is active.");
        }

        public void GetReferenceNames(string sql, ref string[] references)
        {
            throw new InvalidOperationException("No Agora session is active.");
        }

        public void UpdateSqlWithReferenceNames(ref string sql)
        {
            throw new InvalidOperationException("No Agora session is active.");
        }
    }

    public class csCulture
    {
        public csEngineConstants.LS_LANGUAGE Language { get; set; }
    }
}
