using System.Reflection;
using Xunit;

namespace DraleDex.DrillbackMigrationTool.Tests
{
    public class SocialDrillbackTests
    {
        /// <summary>The text the trim pass writes back to MsgText: only the drillback container goes.</summary>
        [Fact]
        public void TrimmingTheContainerKeepsTheFormattingAroundIt()
        {
            MethodInfo trim = typeof(SocialDrillback).GetMethod("GetTrimmedMsgText", BindingFlags.Instance | BindingFlags.NonPublic);

            string trimmed = (string)trim.Invoke(new SocialDrillback(), new object[] { "<p>See <b>order 42</b></p><div class='dorveren-social-drillbackContainer'><a rel=\"?logical=1\">Order</a></div>" });

            Assert.Equal("<p>See <b>order 42</b></p>", trimmed);
        }
    }
}
