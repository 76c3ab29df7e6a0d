/*
 * Checks that DataRowCache does not keep a failed load. A loader that throws on its first call
 * makes the first GetOrAdd rethrow. The next GetOrAdd for the same type, id and options then calls
 * the loader again and returns its row.
 */
using System;
using System.Collections;
using System.IO;
using ZalneZa.Common;
using ZalneZa.Log;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using Xunit;

namespace ZalneZa.Repository.Core.Tests
{
    public class DataRowCacheTests
    {
        [Fact]
        public void ARowWhoseFirstLoadFailedIsLoadedOnTheNextLookup()
        {
            // The cache writes through the process's log client, as a host has one.
            var log = new FileLogClient { LogFileFolder = Path.GetTempPath(), Level = LogLevel.Error };
            try
            {
                using (var cache = new DataRowCache())
                {
                    var id = ObjectId.NewId();
                    var row = new ArrayList { id, "Sales" };
                    var calls = 0;
                    Func<ArrayList> loader = () =>
                    {
                        // The post-increment compares before counting, so only the first call
                        // throws and every later call returns the same row.
                        if (calls++ == 0)
                            throw new InvalidOperationException("The database could not be reached.");
                        return row;
                    };

                    Assert.Throws<InvalidOperationException>(() => cache.GetOrAdd(ObjectDescriptors.Project, id, DataLoadingType.Basic, DataReturnType.Row, loader));
                    // Checks for the same instance: the cache hands back the loader's list itself,
                    // not a copy.
                    Assert.Same(row, cache.GetOrAdd(ObjectDescriptors.Project, id, DataLoadingType.Basic, DataReturnType.Row, loader));
                }
            }
            finally
            {
                log.Close();
            }
        }
    }
}
