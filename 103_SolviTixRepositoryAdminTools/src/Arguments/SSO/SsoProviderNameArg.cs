/*
 * Defines the sso-provider-name option as a single choice among AuthenticationSystems.All.
 * Converter matches user text to a system name without regard to case and wraps the match in a new
 * ListItem. Type returns the selected system, and Name returns its display name.
 */
using System;
using System.Linq;
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;
using ZalneZa.Common.Security;

namespace SolviTix.Repository.AdminTools.Arguments.SSO
{
	internal class SsoProviderNameArg : ListArgument<AuthenticationSystem>
	{
		public new static readonly ArgId ID = ArgId.Create("sso-provider-name");

		#region Constructors

		public SsoProviderNameArg()
			: base(SelectionType.Single, AuthenticationSystems.All, new Converter(), DefaultValueSeparator)
		{
		}

		#endregion Constructors

		#region Public properties

		public AuthenticationSystem Type => FirstItem;

		public String Name => FirstItem.DisplayName;

		#endregion Public properties

		#region Private classes

		private sealed class Converter : IListItemConverter<AuthenticationSystem>
		{
			#region Public methods

			public Boolean TryConvert(String value, out IListItem<AuthenticationSystem> item)
			{
				// The new item keeps the user's spelling as its name. For example, text that
				// differs from a system's Name only in case keeps the typed casing, while its
				// value is the matched system.
				var foundItem = AuthenticationSystems.All.FirstOrDefault(it => string.Equals(it.Name, value, StringComparison.InvariantCultureIgnoreCase));
				if (foundItem != null)
				{
					item = new ListItem<AuthenticationSystem>(value, foundItem);
				}
				else
				{
					item = null;
				}
				return item != null;
			}

			#endregion Public methods
		}

		#endregion Private classes
	}
}
