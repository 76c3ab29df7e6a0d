/*
 * Holds a data source's host and port, with the text parsing left to subclasses, and tracks
 * whether any source is set. Update sends null or empty text to MakeEmpty and any other text to
 * Parse, and wraps any parse failure in a CommonException. Equality and hashing compare the host
 * case-insensitively and the port exactly, and only between objects of the same runtime type.
 */
using System;
using System.Net;
using ZalneZa.Common.Exceptions;

namespace ZalneZa.Common.Database.Connection {
    public abstract class DataSourceDescriptionBase {

        public abstract string Host
        {
            get;
            set;
        }
        public abstract int? Port
        {
            get;
            set;
        }

        public bool IsEmpty {
            get;
            private set;
        }

        protected abstract void Parse(string dataSource);

        protected DataSourceDescriptionBase() {
            IsEmpty = true;
        }


        public void Update(string dataSource) {
            if(string.IsNullOrEmpty(dataSource)) {
                IsEmpty = true;
                MakeEmpty();
            }
            else {
                try {
                    Parse(dataSource);
                }
                catch {
                    // The bare catch turns any exception into one that carries the offending text,
                    // and IsEmpty keeps its earlier value.
                    throw new CommonException(GetType(), "Data source '{0}' has invalid format.", dataSource);
                }
                IsEmpty = false;
            }
        }

        protected virtual void MakeEmpty() {
            Port = null;
            Host = null;
        }

        internal static string ConvertLocalHostToDnsName(string hostName) {
            if(string.IsNullOrWhiteSpace(hostName)) {
                return hostName;
            }
            // Matches the three spellings in any letter case, so "LocalHost" becomes the machine's
            // own name from Dns.GetHostName.
            if (hostName.ToLower() == "localhost" || hostName.ToLower() == "(local)" || hostName.ToLower() == "local") {
                return Dns.GetHostName();
            }
            return hostName;
        }

        protected bool Equals( DataSourceDescriptionBase other ) {
            if(!string.Equals(Host, other.Host, StringComparison.OrdinalIgnoreCase)) {
                return false;
            }
            // Nullable equality treats two missing ports as equal but a missing port and 1433 as
            // different.
            if(!Port.Equals(other.Port)) {
                return false;
            }
            return true;
        }

        public override bool Equals( object obj ) {
            if(ReferenceEquals(null, obj)) {
                return false;
            }
            if(ReferenceEquals(this, obj)) {
                return true;
            }
            if(obj.GetType() != this.GetType()) {
                return false;
            }
            return Equals((DataSourceDescriptionBase)obj);
        }

        public static bool operator == (DataSourceDescriptionBase left, DataSourceDescriptionBase right) {
            // Static object.Equals returns true for two nulls and false for one null. Otherwise it
            // calls the virtual Equals, so the runtime type check still applies.
            return Equals(left, right);
        }

        public static bool operator != (DataSourceDescriptionBase left, DataSourceDescriptionBase right) {
            return !Equals(left, right);
        }

        public override int GetHashCode() {
            // Upper-casing matches the case-insensitive host comparison so equal objects hash
            // alike; host "db" with port 5432 hashes "DB5432".
            string res = (Host ?? string.Empty).ToUpperInvariant();
            if(Port.HasValue) {
                res = res + Port.Value;
            }
            return res.GetHashCode();
        }
    }
}
