/*
 * Defines the command-line argument that names a repository; it is accepted under several long
 * aliases, and its value must pass the same check that is used for user names.
 */
namespace SolviTix.Repository.AdminTools.Arguments.Repository
{
	using System.Collections.Generic;
	using ZalneZa.Common.CommandLine;
	using ZalneZa.Common.CommandLine.Arguments;

	/// <summary>
	/// Argument definition describing repository name.
	/// </summary>
	internal class RepositoryNameArg : Argument
	{
		#region Fields

		public static readonly ArgId ID = ArgId.Create("repository-name");
		private static readonly string[] longNames = { "repository", "dwcore", "dwcore-name", "cos", "cos-name" };

		#endregion Fields

		#region Properties

		protected override IEnumerable<string> LongNames
		{
			get
			{
				return longNames;
			}
		}

		#endregion Properties

		#region Methods

		protected override bool IsValueValid(string value)
		{
			// A value that fails the user-name rule makes this argument invalid, so repository
			// names are held to exactly that rule.
			bool isValid = ArgumentValueValidator.IsUserNameValid(value);

			return isValid;
		}

		#endregion Methods
	}
}
