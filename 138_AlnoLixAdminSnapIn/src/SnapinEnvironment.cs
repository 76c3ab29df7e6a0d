/*
 * Provides one lazily created, process-wide object that the snap-in's pages and nodes use for
 * product data, error messages, the UI culture and registry locations. Creating it builds the
 * message service over its own message stack and loads the stored options, so the first access to
 * Singleton also reads those options. Most other members are computed on each call. The culture
 * values come from the current thread or the user's registry key. The file paths join the
 * snap-in's folder with names from DWCoreDefinition. The length limits all share two constants.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;

using AlnoLix.Global;
using AlnoLix.Resource;
using QuateTo.Controls;
using QuateTo.SplashScreen;
using QuateTo.Tools;

namespace AlnoLix.Admin.SnapIn
{
	/// <summary>
	/// The snap-in's environment: product data, the message service and its stack, the stored UI
	/// culture, the registry keys of the forms and extensions, the options and the dialogs of the
	/// root node.
	/// </summary>
	public class SnapinEnvironment
	{
		private const string Const_RegistryPath = @"Software\TORVODEX AG\DecisionWare Common Object Store Administration";
		private const string Const_UILanguage = "UILanguage";
		/// <summary>
		/// Every name limit below returns 255, and every description limit returns 2000.
		/// </summary>
		private const int Const_NameMaxLength = 255;
		private const int Const_DescriptionMaxLength = 2000;

		private static SnapinEnvironment m_Singleton;
		private readonly IMessageStack m_MessageStack = new MessageStack();
		private IMessages m_Messages;

		/// <summary>
		/// The constructor is private, so Singleton is the only way to get an instance.
		/// </summary>
		private SnapinEnvironment()
		{
			// The field initializer creates m_MessageStack before this body runs, so the stack is
			// ready to be passed in.
			m_Messages = new Messages(m_MessageStack, null, ProductName, null);
			SnapinOptions.Singelton.LoadSnapinOptions();
		}

		public static SnapinEnvironment Singleton
		{
			get
			{
				// The instance is created on first access and reused afterwards.
				if (m_Singleton == null)
					m_Singleton = new SnapinEnvironment();
				return m_Singleton;
			}
		}

		#region Product
		public string ProductName { get { return "Common Object Store Administration"; } }
		public string ProductDescription { get { return ProductName; } }
		public string Company { get { return "TORVODEX AG"; } }
		public string ProductVersion { get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(); } }
		/// <summary>
		/// Each read builds a new Icon from a fresh icon handle of the bitmap image.
		/// </summary>
		public Icon Icon { get { return Icon.FromHandle(((Bitmap)ImageManager.Singleton.GetImage(Images.Image_IRMMC)).GetHicon()); } }
		public Icon IconLarge { get { return Icon.FromHandle(((Bitmap)ImageManager.Singleton.GetImage(Images.Image_IRMMC, 2)).GetHicon()); } }
		/// <summary>
		/// Path.GetDirectoryName returns the folder of the snap-in's assembly without a trailing
		/// separator.
		/// </summary>
		public string SnapinRootFolder { get { return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location); } }
		public bool ShowCrashDump { get { return true; } }
		#endregion

		#region Messages
		public IMessages Messages { get { return m_Messages; } }
		public IMessageStack MessageStack { get { return m_MessageStack; } }
		#endregion

		#region Registry
		/// <summary>Application name under which the login boxes keep their credentials.</summary>
		public string RegistryAppName { get { return "COS-Admin"; } }
		/// <summary>HKCU key under which the forms keep their window state.</summary>
		public string AdministrationFormsRegistryKey { get { return Const_RegistryPath + @"\Forms"; } }
		/// <summary>HKLM key whose values name the assemblies of the administration extensions.</summary>
		public string AdministrationExtensionsRegistryKey { get { return Const_RegistryPath + @"\Extensions"; } }
		#endregion

		#region Culture
		/// <summary>The UI language that frmLanguage stored for this user, or empty.</summary>
		public string CurrentStoredUICulture
		{
			get
			{
				// OpenSubKey returns null when the key is missing. A missing key or a missing
				// value both give an empty string, and the using block disposes the key either
				// way.
				using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Const_RegistryPath))
				{
					object value = key == null ? null : key.GetValue(Const_UILanguage);
					return value == null ? string.Empty : value.ToString();
				}
			}
		}

		public string CurrentMainStoredUICulture
		{
			get
			{
				string culture = CurrentStoredUICulture;
				// Takes the first two characters of the stored name, so de-CH gives de. When fewer
				// than two characters are stored, including none, the current thread's two-letter
				// language is used instead.
				return culture.Length >= 2 ? culture.Substring(0, 2) : Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
			}
		}

		public void SetUICulture(string culture)
		{
			// A null or empty name leaves the thread culture unchanged. A name that CultureInfo
			// does not recognise makes it throw.
			if (!string.IsNullOrEmpty(culture))
				Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
		}

		/// <summary>
		/// This property and SnapinSubCulture both return the current thread's full UI culture
		/// name, such as de-CH.
		/// </summary>
		public string UICulture { get { return Thread.CurrentThread.CurrentUICulture.Name; } }
		/// <summary>The culture the server library's administration classes report in.</summary>
		public string SnapinSubCulture { get { return Thread.CurrentThread.CurrentUICulture.Name; } }
		#endregion

		#region Options
		public bool SimpleMode { get { return SnapinOptions.Singelton.SimpleMode; } }
		public bool ShowCosAdministration { get { return SnapinOptions.Singelton.ShowCosAdministration; } }
		public bool ShowSystemUser { get { return SnapinOptions.Singelton.ShowSystemUser; } }
		#endregion

		#region Limits
		public int NameMaxLength { get { return Const_NameMaxLength; } }
		public int DescriptionMaxLength { get { return Const_DescriptionMaxLength; } }
		public int ProjectNameMaxLength { get { return Const_NameMaxLength; } }
		public int ProjectDescriptionMaxLength { get { return Const_DescriptionMaxLength; } }
		public int AleaNameMaxLength { get { return Const_NameMaxLength; } }
		public int AleaDescriptionMaxLength { get { return Const_DescriptionMaxLength; } }
		public int ReportCatalogNameMaxLength { get { return Const_NameMaxLength; } }
		public int ReportCatalogDescriptionMaxLength { get { return Const_DescriptionMaxLength; } }
		public int ConsolidationNameMaxLength { get { return Const_NameMaxLength; } }
		public int ConsolidationDescriptionMaxLength { get { return Const_DescriptionMaxLength; } }
		public int VisualFrameworkNameMaxLength { get { return Const_NameMaxLength; } }
		public int VisualFrameworkDescriptionMaxLength { get { return Const_DescriptionMaxLength; } }
		#endregion

		#region Database files (beside the snap-in)
		/// <summary>
		/// These paths use plain string concatenation rather than Path.Combine. Because the folder
		/// has no trailing separator, each DWCoreDefinition name must start with one.
		/// </summary>
		public string SqlServerInitializeScriptFile { get { return SnapinRootFolder + DWCoreDefinition.SqlServerInitializeScriptFile; } }
		public string SqlServerBinaryFile { get { return SnapinRootFolder + DWCoreDefinition.SqlServerBinaryFile; } }
		public string OracleInitializeScriptFile { get { return SnapinRootFolder + DWCoreDefinition.OracleInitializeScriptFile; } }
		public string OracleSchemaFile { get { return SnapinRootFolder + DWCoreDefinition.OracleSchemaFile; } }
		#endregion

		#region Dialogs
		public void ShowAboutDialog()
		{
			// Each dialog is shown modally and disposed when it closes.
			using (AboutForm dlg = new AboutForm())
			{
				dlg.ShowDialog();
			}
		}

		public void ShowLanguageDialog()
		{
			// frmLanguage receives the stored culture string, which is empty when none is saved.
			using (frmLanguage dlg = new frmLanguage(CurrentStoredUICulture))
			{
				dlg.ShowDialog();
			}
		}

		public void ShowOptionsDialog()
		{
			// frmOptions is given the same SnapinOptions instance that the Options properties
			// above read.
			using (frmOptions dlg = new frmOptions(SnapinOptions.Singelton))
			{
				dlg.ShowDialog();
			}
		}
		#endregion
	}
}
