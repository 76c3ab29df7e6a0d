/*
 * Wraps an OLAP database so that cacheable MDX query results go into an OlapCache taken from the
 * factory at construction. Results are keyed by catalog name plus query text, and results found
 * there are served without asking the server. Results that are not cacheable go straight to the
 * base class. Writeback, calculation changes and aborted transactions clear the cache entries for
 * this alias. Connect and Disconnect register and unregister the alias with the cache only when
 * the base call succeeds.
 */
using System;
using System.Data;

namespace EltaNor.DatabaseObjectModel.Cache
{
    using Common;
    using Common.Extenders;
    using ZalneZa.Common.Extenders;

    using DatabaseInterfaces;
    using DatabaseInterfaces.ODBO;

    using Olap;

    internal class CachedOlapDatabase: OlapDatabase
    {
        OlapCache _cache;

        public CachedOlapDatabase(DatabaseFactory _factory, ProviderType provider, Guid id, string aliasName, string databaseName, IDatabaseDriver driver)
            : base(_factory, provider, id, aliasName, databaseName, driver)
        {
            _cache = _factory.Cache;
        }

        internal OlapCache Cache { get { return _cache; } }

        public override IMemberDataReader ExecuteQuery(string mdx, CalcProperties properties)
        {
            if(properties.Cacheable == false)
                return base.ExecuteQuery(mdx, properties);

            // ModifyQuery takes the text by reference, so the cache key below is built from the
            // text as it stands after this call.
            ModifyQuery(ref mdx);

            using(factory.Root.ApplicationLog.Time(TimeId.CachedDatabaseExecuteMDX, "CachedDatabase::ExecuteMDX:\n{0}", mdx.CutForLogging()))
            {
                // The catalog name is prefixed so the same MDX against two catalogs gets two
                // entries; catalog "Sales" with "SELECT ..." gives the key "SalesSELECT ...".
                string catalogQueryKey = CatalogName + mdx;

                // A non-null result is a hit: the stored DataSet is wrapped in a new reader and
                // the server is not queried.
                DataSet dataArray = _cache.Get(catalogQueryKey, properties.AliasName, properties.CubeName);
                if(dataArray != null)
                {
                    return new CachedMemberDataReader(dataArray);
                }

                CachedMemberDataReader reader = null;
                try
                {
                    IODBODataReader idReader = ExecuteQueryInternal(mdx, properties, false);
                    // When the driver returns no reader, null goes back to the caller and nothing
                    // is cached.
                    if(idReader == null)
                        return null;

                    reader = new CachedMemberDataReader(idReader);

                    // The size estimate counts two bytes per key character, as .NET strings are
                    // UTF-16; a 10,000-byte DataSet with a 50-character key gives 10,100.
                    int memoryNeeded = reader.DataSetSize + 2 * catalogQueryKey.Length;
                    _cache.Add(properties.AliasName, properties.CubeName, catalogQueryKey, reader.DataSet, memoryNeeded, properties.Volatile);
                    return reader;
                }
                catch
                {
                    // If the query, the reader build or the cache Add throws, a reader that was
                    // already built is disposed before the exception is rethrown.
                    if(reader != null)
                        reader.Dispose();
                    throw;
                }
            }
        }

        public override bool ExecuteUpdateQuery(string sMDX)
        {
            bool result = base.ExecuteUpdateQuery(sMDX);
            // The cache is cleared after the write, whether or not it succeeded; a non-null reason
            // is logged as the prefix of the message.
            var reason = _cache.ClearAliasCache(name, true);
            if(reason != null)
                factory.Root.ApplicationLog.Info(LogId.CachedDatabaseAliasClearedInfo, "{0}Reason: Writeback.", reason);
            return result;
        }

        public override bool ExecuteQueryNoResult(string sMDX)
        {
            bool result = base.ExecuteQueryNoResult(sMDX);
            var reason = _cache.ClearAliasCache(name, false);
            if(reason != null)
                factory.Root.ApplicationLog.Info(LogId.CachedDatabaseAliasClearedInfo, "{0}Reason: Adding, removing or editing Calculation.", reason);
            return result;
        }
        public override bool AbortTransaction()
        {
            bool result = base.AbortTransaction();
            var reason = _cache.ClearAliasCache(name, true);
            if(reason != null)
                factory.Root.ApplicationLog.Info(LogId.CachedDatabaseAliasClearedInfo, "{0}Reason: Transaction performed on Alias.", reason);
            return result;
        }

        public override bool Connect()
        {
            bool result = base.Connect();
            // The alias is registered only after a successful connect, and Disconnect below
            // unregisters it only on success.
            if(result)
                _cache.ConnectAlias(name, this);
            return result;
        }

        public override bool Disconnect()
        {
            bool result = base.Disconnect();
            if(result)
                _cache.DisconnectAlias(name);
            return result;
        }

    }
}
