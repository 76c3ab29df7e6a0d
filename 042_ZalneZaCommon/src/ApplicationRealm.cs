/*
 * Defines a fixed, closed set of application realms. Each realm carries an id, a display name, a
 * prefixed official name and a flag that marks it as a service. Every instance is built once in
 * the static constructor and then collected into a shared list in a set order. Lookups go through
 * that list, by id or by name, where spaces are removed and case is ignored. Equality and hashing
 * use the id alone, so a realm compares equal by identity of its id, not by name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Security.Principal;
using System.Security;
using ZalneZa.Common.Utils.Converters;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common
{
    [TypeConverter(typeof(ApplicationRealmTypeConverter))]
    [Serializable]
    public sealed class ApplicationRealm
    {
        #region Fields

        /// <summary>
        /// Prefix plus a space forms OfficialName, e.g. "Dorveren BI" + " " + "OLAP" gives "Dorveren BI
        /// OLAP".
        /// </summary>
        internal const string OfficialPrefix = "Dorveren BI";
        /// <summary>
        /// Filled only by the static constructor; its insertion order is the order All and Services
        /// yield.
        /// </summary>
        static List<ApplicationRealm> _realms;

        public static readonly ApplicationRealm Unknown;
        public static readonly ApplicationRealm Configuration;
        public static readonly ApplicationRealm Log;
        public static readonly ApplicationRealm Audit;
        public static readonly ApplicationRealm Monitor;
        public static readonly ApplicationRealm Scheduler;
        public static readonly ApplicationRealm Repository;
        public static readonly ApplicationRealm Olap;
        public static readonly ApplicationRealm ApplicationStudio;
        public static readonly ApplicationRealm OfficePlus;
        public static readonly ApplicationRealm Designer;
        public static readonly ApplicationRealm Applications;
        public static readonly ApplicationRealm ApplicationEngine;
        public static readonly ApplicationRealm Administration;
        public static readonly ApplicationRealm WebFramework;
        public static readonly ApplicationRealm Modeling;
        public static readonly ApplicationRealm DataLink;
        #endregion

        #region Constructor

        static ApplicationRealm()
        {
            // Unknown is kept out of _realms, so All, Services and both Get overloads never return
            // it. Its null name yields OfficialName "Dorveren BI " and makes NormalizedName throw.
            Unknown = new ApplicationRealm(ObjectId.Empty, null, false);
            // These assignments must run before the list is built below, or the list would hold
            // null entries for fields not yet set.
            Configuration = new ApplicationRealm("C23EF044-B33C-4D81-82EE-7732892753AC", "Configuration", true);
            Log = new ApplicationRealm("C5A72180-E8CF-4C28-B185-17ADF369AC0D", "Log", true);
            Audit = new ApplicationRealm("F99B7960-EF3F-4B4F-A5A5-610009DC9F03", "Audit", true);
            Monitor = new ApplicationRealm("9311CB85-76A9-4AD1-96DC-FD747BA9F5A7", "Monitor", true);
            Scheduler = new ApplicationRealm("FEE6F1B3-F9D7-4098-8497-7F54CC442B61", "Scheduler", true);
            Repository = new ApplicationRealm("BA7CE2BA-8804-4616-95CF-613D1F81D0BA", "Repository", true);
            Olap = new ApplicationRealm("DFD2B4CC-CDDD-4CB1-90CF-AAF4780B54A0", "OLAP", true);
            ApplicationStudio = new ApplicationRealm("B37C9FCC-1CC3-45F0-92B3-46B0ED14F663", "Application Studio", true);
            // OfficePlus, Designer and Applications are the listed realms built with isService
            // false, so Services leaves out exactly these three.
            OfficePlus = new ApplicationRealm("604FC40E-7644-42CD-864C-D271174F3B95", "Office Plus", false);
            Designer = new ApplicationRealm("618AE90C-1A09-42DD-BB34-255F9CCDE398", "Designer", false);
            Applications = new ApplicationRealm("FD6D1434-502C-4AAA-AD95-21C9453CBF27", "Applications", false);
            ApplicationEngine = new ApplicationRealm("B17082FF-3FE6-4570-99F0-4828971CF4E0", "Application Engine", true);
            Administration = new ApplicationRealm("52B0ECF6-6D65-4F89-92D1-0F19F6AAE049", "Administration", true);
            // The field is WebFramework but the name is "Dashboards", so Get("Dashboards") finds
            // it and Get("WebFramework") returns null.
            WebFramework = new ApplicationRealm("EEA90D39-EC68-4331-9BB7-42B0ABEC5EB0", "Dashboards", true);
            Modeling = new ApplicationRealm("CAD34D26-6561-48CE-9171-D2F8B6B20679", "Modeling", true);
            DataLink = new ApplicationRealm("7F6DBCD7-4D34-401E-BA04-C7C99121F6D9", "DataLink", true);

            _realms = new List<ApplicationRealm>();
            _realms.Add(Configuration);
            _realms.Add(Log);
            _realms.Add(Audit);
            _realms.Add(Monitor);
            _realms.Add(Scheduler);
            _realms.Add(Repository);
            _realms.Add(Olap);
            _realms.Add(ApplicationStudio);
            _realms.Add(OfficePlus);
            _realms.Add(Designer);
            _realms.Add(Applications);
            _realms.Add(ApplicationEngine);
            _realms.Add(Administration);
            _realms.Add(WebFramework);
            _realms.Add(Modeling);
            _realms.Add(DataLink);
        }

        private ApplicationRealm(string id, string name, bool isService)
            : this(new ObjectId(id), name, isService)
        {
        }

        private ApplicationRealm(ObjectId id, string name, bool isService)
        {
            this.Id = id;
            this.Name = name;
            // Computed once here, e.g. name "Log" gives OfficialPrefix + " Log".
            this.OfficialName = OfficialPrefix + " " + name;
            this.IsService = isService;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Yields the shared list itself, 16 realms in construction order.
        /// </summary>
        public static IEnumerable<ApplicationRealm> All
        {
            get { return _realms; }
        }

        public static IEnumerable<ApplicationRealm> Services
        {
            // The filter is deferred and runs again on each enumeration.
            get { return _realms.Where(r => r.IsService); }
        }

        public ObjectId Id { get; private set; }
        public string Name { get; private set; }
        public string OfficialName { get; private set; }
        public bool IsService { get; private set; }
        /// <summary>
        /// Recomputed on each access, e.g. "Application Studio" gives "ApplicationStudio".
        /// </summary>
        public string NormalizedName { get { return NormalizeName(Name); } }
        public string NormalizedOfficialName { get { return NormalizeName(OfficialName); } }

        #endregion

        #region Methods

        public static ApplicationRealm Get(ObjectId id)
        {
            ArgumentValidator.IsNotNull("id", id);

            // Returns null when no listed realm has this id.
            return _realms.FirstOrDefault(realm => realm.Id == id);
        }

        public static ApplicationRealm Get(string name)
        {
            ArgumentValidator.IsNotNull("name", name);

            // The input and each realm name are both stripped of spaces, then compared ignoring
            // case. So "office plus", "OfficePlus" and "Office Plus" all find OfficePlus, while
            // "Office-Plus" finds nothing.
            var normalizedName = NormalizeName(name);

            // The normalized names are distinct, so at most one realm can match.
            var realm = _realms.FirstOrDefault(r => String.Equals(r.NormalizedName, normalizedName, StringComparison.InvariantCultureIgnoreCase));

            return realm;
        }

        public override bool Equals(object obj)
        {
            var realm = obj as ApplicationRealm;
            // Within Equals, this comparison uses the overloaded operator, which tests null with
            // ReferenceEquals before it calls Equals, so it does not recurse.
            if (realm == null)
            {
                return false;
            }

            // Only Id is compared; Name, OfficialName and IsService play no part.
            return this.Id == realm.Id;
        }

        public override int GetHashCode()
        {
            // Hashes the same field Equals compares, so equal realms hash alike and can serve as
            // dictionary keys.
            return Id.GetHashCode();
        }

        public override string ToString()
        {
            // Returns the short Name, not OfficialName; for Unknown this is null.
            return Name;
        }

        public static bool operator ==(ApplicationRealm a, ApplicationRealm b)
        {
            // Both null counts as equal; exactly one null as unequal; otherwise the check falls to
            // the id comparison in Equals.
            if (Object.ReferenceEquals(a, null) &&
                Object.ReferenceEquals(b, null))
            {
                return true;
            }
            if (Object.ReferenceEquals(a, null) ||
                Object.ReferenceEquals(b, null)) 
            {
                return false;
            }
            return a.Equals(b);
        }

        public static bool operator !=(ApplicationRealm a, ApplicationRealm b)
        {
            return !(a == b);
        }
        #endregion


        private static string NormalizeName(string name)
        {
            // Only the space character is removed; tabs and other whitespace stay.
            return name.Replace(" ", string.Empty);
        }
    }
}
