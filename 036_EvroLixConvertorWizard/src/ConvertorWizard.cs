using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

using EltaNor.Common;
using EltaNor.Forms;

using EltaNor.ObjectModel;

using EvroLix.ObjectModel;
using EvroLix.Application;

using EvroLix.ConvertorWizard;
using EvroLix.ConvertorWizard.Resources;


namespace EvroLix.ConvertorWizard
{
	/// <summary>
	/// Conversion context for OnVision reporting.
	/// </summary>
	class OVConversionContext : EltaNor.Convertor.ConversionContext
	{
		private OVApplication application;

		/// <summary>
		/// Initializes a new instance of the OVConversionContext class.
		/// </summary>
		/// <param name="_application">The main application instance.</param>
		/// <param name="_wizard">The application wizard if any</param>
		public OVConversionContext(OVApplication _application, WizardForm _wizard) : base(_application.Context, _wizard)
		{
			application = _application;
		}

		/// <summary>
		/// Gets the main application instance.
		/// </summary>
		public OVApplication Application
		{
			get { return application; }
		}

		/// <summary>
		/// Gets the full file name to access the command line support.
		/// </summary>
		public string ConversionSupportPath
		{
			// The path is made by plain concatenation, so ApplicationInfo.Path must end with a
			// directory separator.
			get { return Context.ApplicationInfo.Path + @"Conversion Support\EvroLix.ConvertorWizard.exe"; }
		}
	}

	/// <summary>
	/// Main class of the catalog and report convertor application.
	/// </summary>
	class ConvertorWizard
	{
		private static OVConversionContext context;

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			// prepare title of the application for separate messagebox
			string errorCaption = "";

			// Any exception raised while building or running the wizard ends in a critical message
			// box. errorCaption is still empty if the failure comes before the command line is
			// parsed.
			try
			{
				// the program's context, which the repository configuration reads
				new ConvertorApplicationContext();

				// create some instances to ease some work
				WizardForm wizard = new WizardForm();
				wizard.ShowInTaskbar = true;
				OVApplication application = new OVApplication(ApplicationType.ConvertorWizard, wizard);
				// The application context has to be assigned to the wizard before the conversion
				// context and the pages are created from it.
				wizard.ApplicationContext = application.Context;

				context = new OVConversionContext(application, wizard);

				// parse the command line now! so we have all the info available to use later, but also quit faster when any error found
				if (!context.ParseCommandLine())
					// if command line parsing fails, this app cannot proceed so fast quit
					Environment.Exit(1);

				errorCaption = context.WizardCaption;

				Dictionary<EltaNor.Convertor.SourceVersion, bool> sourceVersions = new Dictionary<EltaNor.Convertor.SourceVersion, bool>();
				// the test whether the environment supports it or not - UDA's old inconvenient applications
				bool source51Supported = File.Exists(context.ConversionSupportPath);
				// Sources 5.1 and 5.2 both depend on the external support executable being
				// present. Sources 10 and 10.1 are always offered.
				sourceVersions.Add(EltaNor.Convertor.SourceVersion.Version51, source51Supported);
				sourceVersions.Add(EltaNor.Convertor.SourceVersion.Version52, source51Supported);
				sourceVersions.Add(EltaNor.Convertor.SourceVersion.Version10, true);
				sourceVersions.Add(EltaNor.Convertor.SourceVersion.Version101, true);

				// add wizard pages
				wizard.AddPage(new EltaNor.Convertor.LanguageSelectionPage(context));
				wizard.AddPage(new EltaNor.Convertor.VersionSelectionPage(context, sourceVersions));
				wizard.AddPage(new EltaNor.Convertor.COSSelectionPage(context));
				wizard.AddPage(new EltaNor.Convertor.ProjectSelectionPage(context));

				EltaNor.Convertor.ConversionPage conversionPage = new EltaNor.Convertor.ConversionPage(context);
				conversionPage.CreateConvertor += new EventHandler<EltaNor.Convertor.CreateConvertorEventArgs>(conversionPage_CreateConvertor);
				wizard.AddPage(conversionPage);

				// setup some wizard properties
				wizard.MinimizeBox = true;
				wizard.ShowLogo = true;
				wizard.Text = context.WizardCaption;
				wizard.Icon = application.Context.ApplicationResources.Icon;
				wizard.ShowIcon = true;
				wizard.StartPosition = FormStartPosition.CenterScreen;

				// important pre-selected language setting and start page setting if language preselected
				if (context.PreferedLangCultureID != 0)
					wizard.StartPage = 1;

				// finally start the wizard
				wizard.Run(false);
				// Run(false) prepares the wizard, and the message loop here keeps the process
				// alive until the form closes.
				System.Windows.Forms.Application.Run(wizard);
			}
			catch (Exception e)
			{
				QuateTo.Controls.CommonBox.ShowCritical(errorCaption, Strings.Error_UnableStartApplication + "\n\n" + e.Message, null);
			}
		}

		/// <summary>
		/// Method called whenever conversion page wants to use a convertor.
		/// </summary>
		private static void conversionPage_CreateConvertor(object sender, EltaNor.Convertor.CreateConvertorEventArgs e)
		{
			// Both Version10 and Version101 sources can be offered. Only ConvertorFrom10 is
			// checked here, and it maps to Convertor101. Any other requested type leaves Convertor
			// null.
			if (context.RequestedConvertor == EltaNor.Convertor.ConvertorType.ConvertorFrom51)
				e.Convertor = new Convertor51(context, e.Progress);
			else if (context.RequestedConvertor == EltaNor.Convertor.ConvertorType.ConvertorFrom52)
				e.Convertor = new Convertor52(context, e.Progress);
			else if (context.RequestedConvertor == EltaNor.Convertor.ConvertorType.ConvertorFrom10)
				e.Convertor = new Convertor101(context, e.Progress);
			else
				e.Convertor = null;
		}
	}
}
