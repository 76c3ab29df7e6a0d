/*
 * Looks up a culture entry and its image index by name while the thread runs under Turkish
 * culture. Under that culture, case mapping turns 'I' into a dotless 'ı', so a name such as
 * "it-IT" would be missed by a lookup that follows the thread culture.
 */
using System.Globalization;
using System.Threading;
using Xunit;

namespace AlnoLix.Tools.Tests
{
    public class DWCoreCultureInfosTests
    {
        [Fact]
        public void CultureWithAnUpperCaseIIsFoundUnderATurkishThreadCulture()
        {
            CultureInfo previous = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("tr-TR");
            try
            {
                Assert.Equal("it-IT", DWCoreCultureInfos.GetDWCoreCultureInfo("it-IT").CultureInfo.Name);
                Assert.NotEqual(-1, DWCoreCultureInfos.GetDWCoreCulterInfoImageIndex("it-IT"));
            }
            finally
            {
                // The culture is restored in finally so Turkish culture cannot leak into later
                // tests on this thread, even when an assertion fails.
                Thread.CurrentThread.CurrentCulture = previous;
            }
        }
    }
}
