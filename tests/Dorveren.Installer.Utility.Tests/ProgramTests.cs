/*
 * Calls the installer utility's Main with no arguments and expects zero, its answer for a machine
 * already in a farm.
 */
using Dorveren.Installer.Utility;
using Xunit;

namespace Dorveren.Installer.Utility.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void MainAnswersZeroWhenTheMachineIsInAFarm()
        {
            Assert.Equal(0, Program.Main(new string[0]));
        }
    }
}
