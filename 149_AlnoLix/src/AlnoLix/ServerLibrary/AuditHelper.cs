using System;

using System.Data.SqlClient;

using AlnoLix.ServerAPI;
using AlnoLix.ServerLibrary;
using AlnoLix.ServerAPI.Database;
using QuateTo.Tools;

namespace AlnoLix.ServerLibrary
{
    /// <summary>
    /// Audit log
    /// </summary>
    class AuditHelper
    {

        /// <summary>
        /// log entry
        /// </summary>
        /// <param name="admin"></param>
        /// <param name="type"></param>
        /// <param name="format"></param>
        /// <param name="args"></param>
        public static void AddAuditEntry(IDWCoreAdministration admin, AuditType type, string format, params object[] args)
        {
            // The format string follows String.Format rules, so literal braces in it must be
            // doubled.
            AddAuditEntry(admin, type, String.Format(format, args));
        }
        /// <summary>
        /// log entry
        /// </summary>
        /// <param name="admin"></param>
        /// <param name="type"></param>
        /// <param name="entry"></param>
        public static void AddAuditEntry(IDWCoreAdministration admin, AuditType type, string entry)
        {
            try
            {
                // we never fail under the assumption that instead of failing we should just continue
                admin.InsertAuditEntry((int)type, (int)ZalneZaApplications.Current.Realm, ZalneZaApplications.CurrentProcessName, entry);
            }
            catch (Exception)
            {
            }
        } //AddAuditEntry
    }
}
