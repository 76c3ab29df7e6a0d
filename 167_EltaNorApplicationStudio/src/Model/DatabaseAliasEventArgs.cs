using System;

namespace EltaNor.ApplicationStudio.Model
{
	/// <summary>
	/// Carries the alias whose login state changed (see <see cref="DatabaseAlias"/>).
	/// </summary>
	public class DatabaseAliasEventArgs : EventArgs
	{
		public DatabaseAliasEventArgs(IDatabaseAlias alias)
		{
			Alias = alias;
		}

		public IDatabaseAlias Alias { get; private set; }
	}

	/// <summary>
	/// Carries the alias whose login failed and the failure's message.
	/// </summary>
	public sealed class DatabaseAliasLoginFailedEventArgs : DatabaseAliasEventArgs
	{
		public DatabaseAliasLoginFailedEventArgs(IDatabaseAlias alias, string errorMessage) : base(alias)
		{
			ErrorMessage = errorMessage;
		}

		public string ErrorMessage { get; private set; }
	}
}
