/*
 * Plain data holder that implements IObjectHistoryInfo with auto-properties; it does no
 * validation, and nothing in this class ties the values together.
 */
using System;

using AlnoLix.ServerAPI.Database;
using System.ServiceModel;
using AlnoLix.Interface.User.ProductServer;
using AlnoLix.Interface.User.ProductServer.Contract;

using System.Security.Permissions;
using System.Security.Principal;

namespace AlnoLix.ServerLibrary
{
    public class ObjectHistoryInfo : IObjectHistoryInfo
    {
        #region IObjectHistoryInfo Members

        public Guid Id
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Version History is enabled for this object
        /// </summary>
        public bool Enabled
        {
            get;
            set;
        }

        public int CountAll
        {
            get;
            set;
        }

        public int CountDate
        {
            get;
            set;
        }

        public string TableName
        {
            get;
            set;
        }
        #endregion

        /// <summary>
        /// Leaves every property at its default: Guid.Empty, null strings, false and zero counts.
        /// </summary>
        public ObjectHistoryInfo()
        {
        }
    }
}
