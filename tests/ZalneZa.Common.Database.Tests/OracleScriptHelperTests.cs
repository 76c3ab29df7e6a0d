/*
 * Checks how OracleScriptHelper.PrepareScript splits a script into statements.
 */
using System.Linq;
using ZalneZa.Common.Database.Script;
using Xunit;

namespace ZalneZa.Common.Database.Tests
{
    public class OracleScriptHelperTests
    {
        [Fact]
        public void ScriptSplitsOnlyAtSlashLinesAndKeepsTheLineBreakAfterAComment()
        {
            // The "--" comment is removed but its line break is kept, the "~" inside quotes stays,
            // the trailing ";" is dropped, and only the "/" line splits the script.
            var statements = OracleScriptHelper.PrepareScript("select name--the label\nfrom items where code = 'a~b';\n/\ndelete from items\n").ToList();

            Assert.Equal(new[] { "select name\nfrom items where code = 'a~b'", "delete from items" }, statements);
        }
    }
}
