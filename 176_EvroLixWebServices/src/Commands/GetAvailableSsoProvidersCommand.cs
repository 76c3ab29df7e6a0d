/*
 * Asks the server which single sign-on providers are available and deserializes the answer. The
 * command adds no parameters of its own, and Execute turns any failure into an entry in Result.
 */
using System;
using System.Text;

using EvroLix.WSDataProvider.Schedules;

namespace EvroLix.WebServices.Commands
{
	/// <summary>
	/// This command retrieves the available single sign-on providers
	/// </summary>
	public class GetAvailableSsoProvidersCommand : Command
	{
		/// <summary>
		/// Constructs the GetAvailableSsoProvidersCommand object
		/// </summary>
		public GetAvailableSsoProvidersCommand()
		{
			m_sCommandId = "GetAvailableSsoProviders";
		} // GetAvailableSsoProvidersCommand

		protected override void OnWriteParametersNodeChildren(ref StringBuilder buffer)
		{
			base.OnWriteParametersNodeChildren(ref buffer);
		} // OnWriteParametersNodeChildren

		/// <summary>
		/// Executes the command and loads the returned providers
		/// </summary>
		/// <param name="providers">The available providers, null if none were returned</param>
		public CommandStatus Execute(out SsoProviders providers)
		{
			providers = null;
			try
			{
				string responseXml = string.Empty;
				base.Execute(out responseXml);

				// A null, empty or whitespace-only response leaves providers null. Otherwise
				// XmlObject.Load parses it into SsoProviders, and a parse error is recorded in
				// Result with providers still null.
				if (!string.IsNullOrWhiteSpace(responseXml))
				{
					providers = global::EvroLix.WSDataProvider.XmlObject.Load<SsoProviders>(responseXml);
				}
			}
			catch (System.Exception e)
			{
				Result.AddError(e);
			}

			return this.Status;
		} // Execute
	} // class GetAvailableSsoProvidersCommand
} // namespace
