/*
 * Creates the COM tree's objects directly from managed code. A logon validity range is written to
 * its string form and read back into a new object. Two logins on Root that must fail are checked:
 * each must throw COMTreeException wrapping the cause, and neither may leave the root connected.
 */
using System;
using AlnoLix_ComTree60;
using FendeZo;
using Xunit;

namespace AlnoLix.ComTree60.Tests
{
	// The COM tree's objects created directly, as a scripting client creates them through COM.
	public class ComTreeTests
	{
		[Fact]
		public void LogonValidityIsStoredAndReadBackAsTheUserObjectKeepsIt()
		{
			ValidityDate validity = new ValidityDate();
			validity.StartDate = new DateTime(2026, 1, 1);
			validity.EndDate = new DateTime(2026, 12, 31);
			string stored = validity.Serialize();

			ValidityDate read = new ValidityDate();
			read.Deserialize(stored);

			Assert.True(read.IsStartSet);
			Assert.True(read.IsEndSet);
			Assert.Equal(new DateTime(2026, 1, 1), read.StartDate);
			Assert.Equal(new DateTime(2026, 12, 31), read.EndDate);
			// The range is checked with a day inside it and with the day just before the start and
			// just after the end, so both bounds are tested.
			Assert.True(read.IsValidDate(new DateTime(2026, 6, 1)));
			Assert.False(read.IsValidDate(new DateTime(2025, 12, 31)));
			Assert.False(read.IsValidDate(new DateTime(2027, 1, 1)));
		}

		[Fact]
		public void LoginWithAnUnknownDatabaseTypeIsRefusedWithTheTreeErrorCode()
		{
			Root root = new Root();

			// The cast integer is not expected to be one of the named provider types, so the root
			// should refuse the login before connecting.
			COMTreeException error = Assert.Throws<COMTreeException>(
				() => root.LoginBasicDirect("Data Source=localhost", (EDatabaseProviderType)7, "user", "secret"));

			Assert.IsType<InvalidDatabaseProviderType>(error.InnerException);
			// The sum is larger than int.MaxValue, so the cast needs unchecked and wraps to the
			// negative int that HResult holds.
			Assert.Equal(unchecked((int)(0x82000000 + 1415)), error.HResult);
			Assert.False(root.Connected);
			// After the refusal, CosID must still be Guid.Empty.
			Assert.Equal(Guid.Empty, root.CosID);
		}

		[Fact]
		public void LoginToAnUnreachableRepositoryEndsInTheConnectionErrorAndLeavesTheRootDisconnected()
		{
			Root root = new Root();

			COMTreeException error = Assert.Throws<COMTreeException>(() => root.LoginBasicDirect(
				"Data Source=localhost;Initial Catalog=ComTreeTest;User ID=sa;Password=x;Connect Timeout=3",
				EDatabaseProviderType.SqlServer2000, "admin", "secret"));

			Assert.IsType<AlnoLix.Tools.DWCoreMissingRepositoryException>(error.InnerException);
			Assert.False(root.Connected);
			// A failed connection must not leave a User object on the root.
			Assert.Null(root.User);
		}
	}
}
