using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using ZalneZa.Repository.Sso;
using ZalneZa.Repository.SsoApi;

namespace ZalneZa.Repository.SsoProvider
{
	/// <summary>
	/// Abstract base class for the SSO UI provider.
	/// </summary>
	internal abstract class SsoProviderUi : SsoProviderBase, ISsoProviderUi
	{
		#region Private fields

		private ISsoProviderMessage _messages;
		
		/// <summary>
		/// Built on first read of Icons and kept for the lifetime of this instance.
		/// </summary>
		private ImageList _icons;

		#endregion
		
		#region Private abstract properties

		/// <summary>
		/// Gets the value indicating wheter the user name is required.
		/// </summary>
		protected abstract bool RequiresUserName { get; }

		/// <summary>
		/// Gets the value indicating whether the user password is required.
		/// </summary>
		protected abstract bool RequiresUserPassword { get; }

		/// <summary>
		/// Gets the value indicating wheter the current user is known and the sign in
		/// dialog can therefore be skipped.
		/// </summary>
		protected abstract bool KnowsCurrentUser { get; }

		#endregion
		
		#region Protected methods

		/// <summary>
		/// Create the user control for the mandatory and additional settings.
		/// </summary>
		/// <returns>User control for the mandatory and additional settings.</returns>
		protected abstract SsoSettingsControl CreateSettingsControl();

		/// <summary>
		/// Creates the register form for searching and adding provider users and groups.
		/// </summary>
		/// <returns></returns>
		protected abstract SsoRegisterForm CreateRegisterForm(ISsoProviderHelp providerHelp);
		#endregion
		
		#region Public constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="SsoProviderUi"/> class.
		/// </summary>
		/// <param name="providerType">Type of the SSO provider.</param>
		protected SsoProviderUi(SsoDefinition.Provider providerType)
			: base(providerType)
		{
			// Provider is set by the base constructor, so the name can only be looked up after
			// base(providerType) has run.
			ProviderName = SsoDefinition.GetProviderName(Provider);
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="SsoProviderUi"/> class with members
		/// in order to give the opportunity to handle all SSO providers in the same way.
		/// </summary>
		/// <param name="providerId">Id of the SSO provider.</param>
		/// <param name="providerGroupId">Id of the SSO provider group.</param>
		/// <param name="providerUserId">Id of the SSO provider user.</param>
		/// <param name="providerName">Name of the SSO provider, without the prefix Dorveren.</param>
		protected SsoProviderUi(Guid providerId, Guid providerGroupId, Guid providerUserId, string providerName)
			: base(providerId, providerGroupId, providerUserId)
		{
			// Store the provider name
			ProviderName = providerName;
		}

		#endregion

		#region Public properties

		/// <summary>
		/// Gets a value indicating whether a user name is required to log
		/// in to the particular SSO provider.
		/// </summary>
		public bool NeedsUserName
		{
			get { return RequiresUserName; }
		}

		/// <summary>
		/// Gets a value indicating whether a password is required to log
		/// in to the particular SSO provider.
		/// </summary>
		public bool NeedsPassword
		{
			get { return RequiresUserPassword; }
		}

		/// <summary>
		/// Gets a value indicating whether the SSO provider is able to find
		/// the current user in the system.
		/// </summary>
		public bool SupportsCurrentUser
		{
			get { return KnowsCurrentUser; }
		}

		/// <summary>
		/// Gets the picture of the SSO provider showing its type and connection.
		/// </summary>
		public Image ProviderIconLarge
		{
			get { return Images.ProviderLarge; }
		}

		/// <summary>
		/// Gets the picture of the SSO provider showing its type and connection.
		/// </summary>
		public Image ProviderIconSmall
		{
			get { return Images.Provider; }
		}

		/// <summary>
		/// Gets the picture of the group type.
		/// </summary>
		public Image GroupIconLarge
		{
			get { return Images.GroupLarge; }
		}

		/// <summary>
		/// Gets the picture of the group type.
		/// </summary>
		public Image GroupIconSmall
		{
			get { return Images.Group; }
		}

		/// <summary>
		/// Gets the picture of the user type.
		/// </summary>
		public Image UserIconLarge
		{
			get { return Images.UserLarge; }
		}

		/// <summary>
		/// Gets the picture of the user type.
		/// </summary>
		public Image UserIconSmall
		{
			get { return Images.User; }
		}
		
		/// <summary>
		/// Sets the target that shows the user messages.
		/// </summary>
		public ISsoProviderMessage Messages
		{
			set { _messages = value; }
		}

		/// <summary>
		/// Gets the control-list provider
		/// </summary>
		public ISsoProviderListControlFactory ControlFactory { get; set; }

		/// <summary>
		/// Gets the Provider's help functionality.
		/// </summary>
		public ISsoProviderHelp Help { get; set; }

		/// <summary>
		/// Gets the name of the SSO provider, e.g. 'LDAP' or 'Active Directory'.
		/// </summary>
		public string ProviderName { get; private set; }

		/// <summary>
		/// Gets the detailed name of the SSO provider, e.g. 'Microsoft Active Directory Server'.
		/// </summary>
		public string ProviderDetailedName
		{
			get { return Strings.Provider_LongName; }
		}

		/// <summary>
		/// Gets a description to the SSO provider to show the user when
		/// he has chosen the provider to add.
		/// </summary>
		public string ProviderDescription
		{
			get { return Strings.Provider_Description; }
		}

		/// <summary>
		/// Gets information about this DLL for stand-alone tests proving the nature of a SSO provider DLL.
		/// </summary>
		public string ProviderInformation
		{
			get
			{
				// The full assembly name holds the name, version, culture and public key token,
				// which is enough to identify which provider build is loaded.
				string information = GetType().Assembly.FullName;
				Log.Singleton.LogResult(LogId.InformationalFunction, ClassName, "ProviderInformation", information);
				return information;
			}
		}

		/// <summary>
		/// Gets the company that wrote this DLL for stand-alone tests providing some useful support
		/// information to the customer.
		/// </summary>
		public string ProviderCompany
		{
			get
			{
				// Only attributes declared directly on the assembly are read; when no company
				// attribute exists the value falls back to "NA".
				var attribute = GetType().Assembly.GetCustomAttributes(false)
					.OfType<System.Reflection.AssemblyCompanyAttribute>().FirstOrDefault();
				string company = attribute != null ? attribute.Company : "NA";
				Log.Singleton.LogResult(LogId.InformationalFunction, ClassName, "ProviderCompany", company);
				return company;
			}
		}

		/// <summary>
		/// Gets the version of this DLL for stand-alone tests proving the version of a SSO provider DLL.
		/// </summary>
		public string ProviderVersion
		{
			get
			{
				string version = GetType().Assembly.GetName().Version.ToString();
				Log.Singleton.LogResult(LogId.InformationalFunction, ClassName, "ProviderVersion", version);
				return version;
			}
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Shows the dialog for additional SSO provider settings.
		/// </summary>
		/// <returns><c>True</c> if the user settings are OK, otherwise <c>false</c>.</returns>
		public bool ShowSettingsDialog()
		{
			// The open and close entries are always written in pairs, since the close entry sits
			// in the finally block and runs even when the dialog throws.
			Log.Singleton.LogMethod(LogId.OpenDialog, ClassName, "ShowSettingsDialog");
			try
			{
				// The subclass supplies a new settings control on every call, and the form is
				// disposed when the dialog closes.
				using (var form = new SsoSettingsForm(this, CreateSettingsControl()))
					return form.ShowDialog() == DialogResult.OK;
			}
			catch (Exception e)
			{
				// The exception is only logged and then rethrown unchanged, so callers still see
				// the original failure and stack.
				Log.Singleton.Write(e);
				throw;
			}
			finally
			{
				Log.Singleton.LogMethod(LogId.CloseDialog, ClassName, "ShowSettingsDialog");
			}
		}

		/// <summary>
		/// Shows the dialog for search and adding of SSO provider users and groups.
		/// </summary>
		/// <returns><c>True</c> when the user has chosen a user or group, otherwise <c>false</c>.</returns>
		public bool ShowRegisterDialog(out IEnumerable<SsoMember> members)
		{
			// The log uses the name "ShowAddDialog" rather than the method name, so log searches
			// must use that name.
			Log.Singleton.LogMethod(LogId.OpenDialog, ClassName, "ShowAddDialog");
			// members stays null whenever the dialog is cancelled or throws, and only receives a
			// value on OK.
			members = null;
            try
            {
                using (SsoRegisterForm form = CreateRegisterForm(Help))
                {
                    if (form.ShowDialog() ==DialogResult.OK)
                    {
                        // SelectedMembers is read before the form is disposed at the end of the
                        // using block.
                        members = form.SelectedMembers;
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                Log.Singleton.Write(e);
                throw;
            }
            finally
            {
                Log.Singleton.LogMethod(LogId.CloseDialog, ClassName, "ShowAddDialog");
            }
			// Reached for any result other than OK, such as Cancel or closing the window.
			return false;
		}

		/// <summary>
		/// Gets a image list with the possible SSO types included.
		/// </summary>
		public ImageList Icons
		{
			get
			{
				if (_icons == null)
				{
					// Index 0 is the group icon and index 1 is the user icon, so list views that
					// pick icons by index depend on this order.
					_icons = new ImageList();
					_icons.Images.Add(GroupIconSmall);
					_icons.Images.Add(UserIconSmall);
				}
				return _icons;
			}
		}

		#region User messages

		/// <summary>
		/// Shows a information message.
		/// </summary>
		/// <param name="message">Message to show the user.</param>
		public void ShowInformation(string message)
		{
			_messages.ShowInfo(message);
		}

		/// <summary>
		/// Shows a information message using the formating syntax.
		/// </summary>
		/// <param name="message">Message to show the user.</param>
		/// <param name="args">The format arguments.</param>
		public void ShowInformation(string message, params object[] args)
		{
			_messages.ShowInfo(string.Format(message, args));
		}

		/// <summary>
		/// Shows a warning message.
		/// </summary>
		/// <param name="message">Message to show the user.</param>
		public void ShowWarning(string message)
		{
			_messages.ShowWarning(message);
		}

		/// <summary>
		/// Shows a warning message using the formating syntax.
		/// </summary>
		/// <param name="message">Message to show the user.</param>
		/// <param name="args">The format arguments.</param>
		public void ShowWarning(string message, params object[] args)
		{
			_messages.ShowWarning(string.Format(message, args));
		}

		/// <summary>
		/// Shows a error message.
		/// </summary>
		/// <param name="message">Message to show the user.</param>
		public void ShowError(string message)
		{
			_messages.ShowError(message);
		}

		/// <summary>
		/// Shows a error message including all error messages of the
		/// inner exceptions.
		/// </summary>
		/// <param name="e">Exception to show inner exceptions messages of</param>
		/// <param name="message">Message to show the user.</param>
		public void ShowError(Exception e, string message)
		{
			// The outer message comes first and each inner exception follows in order. For
			// example, a wrapper exception with one inner exception gives two entries.
			var errorMessages = new List<string>();
			while (e != null)
			{
				errorMessages.Add(e.Message);
				e = e.InnerException;
			}
			_messages.ShowError(message, errorMessages.ToArray());
		}

		/// <summary>
		/// Shows a error message using the formating syntax.
		/// </summary>
		/// <param name="message">Message to show the user.</param>
		/// <param name="args">The format arguments.</param>
		public void ShowError(string message, params object[] args)
		{
			_messages.ShowError(string.Format(message, args));
		}

		/// <summary>
		/// Shows a error message using the formating syntax including all inner
		/// exception error messages.
		/// </summary>
		/// <param name="message">Message to show the user.</param>
		/// <param name="args">The format arguments.</param>
		public void ShowError(Exception e, string message, params object[] args)
		{
			// This is the same chain walk as in ShowError(Exception, string), but here the main
			// message is formatted with args first.
			var errorMessages = new List<string>();
			while (e != null)
			{
				errorMessages.Add(e.Message);
				e = e.InnerException;
			}
			_messages.ShowError(string.Format(message, args), errorMessages.ToArray());
		}

		#endregion

		#endregion
	}
}
