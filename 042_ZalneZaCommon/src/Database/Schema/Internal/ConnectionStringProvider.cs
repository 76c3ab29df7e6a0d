/*
 * Base for the per-provider helpers that turn a descriptor's initial connection string into
 * system-level or database-level builders. Subclasses implement the two Get methods and the two
 * Fill hooks. FillAuthentication sends a user to the matching hook according to its authentication
 * mode.
 */
using System;
using ZalneZa.Common.Database.Connection;

namespace ZalneZa.Common.Database.Schema.Internal
{
	internal abstract class ConnectionStringProvider
	{
		#region Construction

		protected ConnectionStringProvider(IDatabaseActionsDescriptor descriptor)
		{
			Descriptor = descriptor;
		}

		#endregion

		#region Properties

		protected IDatabaseActionsDescriptor Descriptor { get; private set; }

		#endregion

		#region Methods

		protected void FillAuthentication(IConnectionStringBuilder builder, DatabaseAuthentication user)
		{
			// A null user leaves the builder's copied credentials as they are.
			if (user == null)
				return;

			switch (user.AuthenticationMode)
			{
				case AuthenticationMode.Basic:
					FillBasicAuthentication(builder, user as BasicAuthentication);
					break;

				case AuthenticationMode.Windows:
					FillWindowsAuthentication(builder, user as WindowsAuthentication);
					break;

				// Reached by any authentication mode other than Basic or Windows.
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		public abstract IConnectionStringBuilder GetSystemConnectionString();

		public abstract IConnectionStringBuilder GetDatabaseConnectionString();

		protected abstract void FillBasicAuthentication(IConnectionStringBuilder builder, BasicAuthentication user);

		protected abstract void FillWindowsAuthentication(IConnectionStringBuilder builder, WindowsAuthentication user);

		#endregion
	}
}
