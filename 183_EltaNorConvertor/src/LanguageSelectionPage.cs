/*
 * Wizard page that picks the convertor's UI language from the languages installed with the
 * executing assembly. The constructor takes the starting language from the context, then from a
 * UILanguage registry value under the current user or the local machine, then from the thread's UI
 * culture, and applies it through SetLanguage. SetLanguage switches the thread culture and has the
 * wizard rerun its pages' resource step, which refills the combo with names in the new language.
 * The handleEvent flag stops selection changes made by code from re-entering SetLanguage.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using QuateTo.Tools;
using EltaNor.Common;
using EltaNor.Forms;
using EltaNor.WindowsHooks;
using Microsoft.Win32;

namespace EltaNor.Convertor
{
	public partial class LanguageSelectionPage : UserControl, IWizardPage
	{
		public LanguageSelectionPage(ConversionContext _context)
		{
			this.context = _context;
			this.handleEvent = true;
			installedLanguages = UILanguageHelper.GetInstalledLanguages(System.Reflection.Assembly.GetExecutingAssembly());
			this.InitializeComponent();
			FillLanguages();
			int language = 0;
			if (context.PreferedLangCultureID != 0)
				language = context.PreferedLangCultureID;
			else
			{
				string regBase = @"SOFTWARE\TORVODEX AG\OlapStudio\Settings";
				RegistryKey key = Registry.CurrentUser.OpenSubKey(regBase);
				if (key == null)
					key = Registry.LocalMachine.OpenSubKey(regBase);
				// A missing UILanguage value reads as 0, and SetLanguage handles any LCID that
				// isn't installed.
				if (key != null)
					language = (int) key.GetValue("UILanguage", 0);
				else
					language = Thread.CurrentThread.CurrentUICulture.LCID;
			}

			SetLanguage(language);
			this.ForEachAction(null, true);
		}

		public int PreviousPage
		{
			get
			{
				return -1;
			}
		}

		public int NextPage
		{
			get
			{
				return -1;
			}
		}

		public string Caption
		{
			get
			{
				return Resources.Strings.LanguageSelection_Caption;
			}
		}

		public string Description
		{
			get
			{
				return Resources.Strings.LanguageSelection_Description;
			}
		}

		public void Activate(bool firstTime, object previousPageData)
		{
		}

		public bool Deactivate(bool advancing, out object nextPageData)
		{
			nextPageData = null;

			return true;
		}

		public bool ErrorInBox
		{
			get
			{
				return false;
			}
		}

		public string ErrorText
		{
			get
			{
				return null;
			}
		}

		public void OnHelp()
		{
			this.context.Context.ApplicationHelp.Open(HelpIDs.App_Stnd_Guid);
		}

		public bool ShowFinishButton
		{
			get
			{
				return false;
			}
		}

		public bool ShowHelpButton
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Refills the language list and reapplies the label texts; when isActive is set, it also
		/// updates the wizard caption and the wizard's own resources.
		/// </summary>
		public void ForEachAction(object parameter, bool isActive)
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(LanguageSelectionPage));

			FillLanguages();
			resources.ApplyResources(this.labelLanguage, "labelLanguage");
			resources.ApplyResources(this.labelNotes, "labelNotes");
			resources.ApplyResources(this.labelWarning1, "labelWarning1");
			resources.ApplyResources(this.labelWarning2, "labelWarning2");

			if (isActive)
			{
				this.context.Wizard.Text = this.context.WizardCaption;
				this.context.Wizard.ApplyResources();
			}
		}


		/// <summary>
		/// Rebuilds the combo from culture display names, which follow the current UI culture, and
		/// keeps the selected index; the reselection is muted so it doesn't call SetLanguage.
		/// </summary>
		void FillLanguages()
		{
			int selectedIndex = this.comboLanguage.SelectedIndex;

			this.comboLanguage.Items.Clear();
			foreach (int lcid in installedLanguages)
			{
				CultureInfo culture = new CultureInfo(lcid);
				this.comboLanguage.Items.Add(culture.DisplayName);
			}

			handleEvent = false;

			this.comboLanguage.SelectedIndex = selectedIndex;

			handleEvent = true;
		}

		/// <summary>
		/// An LCID that isn't installed falls back to the default; if that one is missing too,
		/// index is -1 and the combo is left with no selection. The thread locale follows the UI
		/// culture, and the wizard reruns each page's resource step before the chosen LCID is
		/// stored.
		/// </summary>
		void SetLanguage(int lcid)
		{
			int index = installedLanguages.IndexOf(lcid);

			if (index < 0)
			{
				lcid = 9; // default language: english
				index = installedLanguages.IndexOf(lcid);
			}

			CultureInfo culture = new CultureInfo(lcid);
			Thread.CurrentThread.CurrentUICulture = culture;
			Kernel32.SetThreadLocale(culture.LCID);
			this.context.Wizard.RunForEach(null);
			this.context.LangCultureID = culture.LCID;

			handleEvent = false;

			this.comboLanguage.SelectedIndex = index;

			handleEvent = true;
		}

		List<int> installedLanguages;
		ConversionContext context;
		/// <summary>
		/// False while code changes the combo selection, so the change handler ignores it.
		/// </summary>
		bool handleEvent;

		private void comboLanguage_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Ignores changes made by FillLanguages or SetLanguage; only a user's choice switches
			// the language.
			if (!handleEvent)
				return;

			SetLanguage(installedLanguages[this.comboLanguage.SelectedIndex]);
		}
	}
}
