using Xunit;
using ZalneZa.Repository.Sso;

namespace AlnoLix.ServerLibrary.Tests
{
    public class AssemblySsoProviderWrapperTests
    {
        public class TicketProvider
        {
            public object GetCurrentUser(out string ticket)
            {
                ticket = "T-42";
                return null;
            }
        }

        public class Plugin
        {
            public TicketProvider ISsoProvider { get; } = new TicketProvider();
        }

        [Fact]
        public void TheTicketOfTheCurrentUserReachesTheCaller()
        {
            string ticket;
            new AssemblySsoProviderWrapper(new Plugin()).GetCurrentUser(out ticket);

            Assert.Equal("T-42", ticket);
        }
    }
}
