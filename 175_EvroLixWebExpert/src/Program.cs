using System;
using System.Windows.Forms;
using EvroLix.WebConfiguration;
using EvroLix.WebConfiguration.Configuration;

namespace EvroLix.WebExpert
{
	/// <summary>
	/// The configuration tool's start: the command line (CommandLineManager) chooses the wizard,
	/// the automatic set-up or a new/overwritten application of the given authentication.
	/// </summary>
	internal static class Program
	{
		[STAThread]
		private static int Main(string[] args)
		{
			CommandLineManager commandLine = new CommandLineManager(args);
			if (!commandLine.AreCommandLineParametersValid)
			{
				Console.Log2Console(true, commandLine.GetMessageOfWrongCommandLineParameters());
				return 1;
			}
			try
			{
				switch (commandLine.ExpertConfigurationMode)
				{
					case ExpertConfigurationMode.Wizard:
						Application.EnableVisualStyles();
						Configuration.ExecuteConfiguration_Wizard(commandLine.GetSettingsBag());
						return 0;
					case ExpertConfigurationMode.Automatic:
						int result = 0;
						try
						{
							Configuration.ExecuteConfiguration_ConfigureAutomatically(commandLine.IIsResetMode);
						}
						catch (Exception e)
						{
							Console.Log2Console(e);
							result = 1;
						}
						WriteEnvironmentReports();
						return result;
				}
				SettingsBag settingsBag = commandLine.GetSettingsBag();
				if (settingsBag.AuthenticationType == AuthenticationType.DorverenFs)
					Configuration.ExecuteConfiguration_NewOrOverwriteDorverenFederationServices(settingsBag, commandLine.IIsResetMode);
				else if (settingsBag.AuthenticationType == AuthenticationType.Dorveren)
					Configuration.ExecuteConfiguration_NewOrOverwriteDorveren(settingsBag, commandLine.IIsResetMode);
				else
					Configuration.ExecuteConfiguration_NewOrOverwriteBasicOrWindows(settingsBag, commandLine.IIsResetMode);
				return 0;
			}
			catch (Exception e)
			{
				Console.Log2Console(e);
				return 1;
			}
		}

		/// <summary>The environment analysis of each web services application (or of none), as the analysis page reports it.</summary>
		private static void WriteEnvironmentReports()
		{
			System.Collections.Generic.List<IISApplication> applications = IISConfiguration.GetWebServicesApplications();
			if (applications.Count == 0)
				Console.Log2Console(true, Resources.Strings.Msg_NoWebServicesWebApplicationFound);
			foreach (IISApplication application in applications)
				Console.Log2Console(EnvironmentReport.Singleton.CreateReport(WSEnvironment.GetCompleteWSPropertyInfos(application), application.Name));
		}
	}
}
