using System;
using Xunit;
namespace AlnoLix.Tree.Tests
{
    public class ProbeLogin
    {
        [Fact]
        public void Probe()
        {
            var root = new Root("Data Source=localhost,1;Initial Catalog=Repository;User ID=sa;Password=x;Connect Timeout=3", AlnoLix.Tools.Configuration.DatabaseProviderType.SqlServer2000);
            Exception ex = null; bool r = false;
            try { r = root.Login("Repository", "Admin", ""); } catch (Exception e) { ex = e; } System.IO.File.WriteAllText("/tmp/tree/probe0.txt", r + " " + ex); try { r = false; ex = null; r = root.Login((string)null, "Admin", ""); } catch (Exception e) { ex = e; }
            System.IO.File.WriteAllText("/tmp/tree/probe.txt", r + " | " + (ex == null ? "none" : ex.GetType().FullName + ": " + ex.Message + " <- " + (ex.InnerException == null ? "" : ex.InnerException.GetType().FullName + ": " + ex.InnerException.Message)));
        }
    }
}
