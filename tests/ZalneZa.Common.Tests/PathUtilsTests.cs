/*
 * Checks that CombinePath matches Path.Combine when the first segment is an absolute temp path.
 */
using System.IO;
using ZalneZa.Common.Utils;
using Xunit;

namespace ZalneZa.Common.Tests
{
    public class PathUtilsTests
    {
        [Fact]
        public void CombinePathKeepsARootedFirstSegmentRooted()
        {
            string root = Path.GetTempPath();

            Assert.Equal(Path.Combine(root, "reports", "2024"), PathUtils.CombinePath(root, "reports", "2024"));
        }
    }
}
