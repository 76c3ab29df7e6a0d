/*
 * Shows a dialog that lists the user-interface languages available to the snap-in and stores the
 * chosen one in the current user's registry. On construction it builds a table of
 * SupportedLanguage entries keyed by display name. English is always included; well-known cultures
 * are added with a flag only when a matching satellite resource folder exists beside the executing
 * assembly; any other culture folder found is added without a flag. That table then feeds an image
 * list and the list view, and the entry matching the language passed in is preselected. On OK or
 * double-click, the selected entry's culture ID is written to the registry after a confirmation
 * prompt, but only if it differs from the current one.
 */
#region Using Directives
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using System.Globalization;
using Microsoft.Win32;
using AlnoLix.Resource;
using QuateTo.Resources;
using QuateTo.Controls;
#endregion

namespace AlnoLix.Admin.SnapIn
{
	/// <summary>
	/// Summary description for frmLanguage.
	/// </summary>
	public class frmLanguage : System.Windows.Forms.Form
	{
		/// <summary>
		/// Subkey under HKEY_CURRENT_USER where SaveUILanguage writes the UILanguage value.
		/// </summary>
		private const string Const_RegistryPath = @"Software\TORVODEX AG\DecisionWare Common Object Store Administration";
		private System.ComponentModel.Container components;
		private System.Windows.Forms.Label lblanguage;
		/// <summary>
		/// Maps each language's display name to its SupportedLanguage; the display name is also the
		/// list item text that btnOK_Click uses to look the entry up again, so names must be unique
		/// or Hashtable.Add throws.
		/// </summary>
		private System.Collections.Hashtable m_htSupportedLanguages;
		/// <summary>
		/// Culture ID of the language in use when the dialog opened, such as "de"; it is compared
		/// case-insensitively to preselect a row and to decide whether OK must save, and must not
		/// be null because ToLower is called on it.
		/// </summary>
		private string m_UILanguage;
		private System.Windows.Forms.ListView lvLanguages;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnHelp;
		private System.Windows.Forms.GroupBox splitter;
		/// <summary>
		/// Holds only the flag images, added in the order the table's values are enumerated.
		/// </summary>
		private System.Windows.Forms.ImageList m_ImgList;		
		#region Constructor
		public frmLanguage()
		{
			InitializeComponent();
			// Empty means no row is preselected and any language chosen on OK counts as a change.
			m_UILanguage = string.Empty;
			Localize();
			InitializeSupportedLanguages();
			// Must run after InitializeSupportedLanguages, because it reads the table that method
			// builds.
			FillLanguagesListBox();
			// The FormsManager is bound to this form under the Language subkey of the
			// administration forms key and is held only in a local variable.
			FormsManager manager = new FormsManager(this, SnapinEnvironment.Singleton.AdministrationFormsRegistryKey + @"\Language");
			
		}
		public frmLanguage(string sUILanguage)
		{
			InitializeComponent();
			// A null argument would make FillLanguagesListBox throw when it lowercases this value.
			m_UILanguage = sUILanguage;
			Localize();
			InitializeSupportedLanguages();
			FillLanguagesListBox();
			FormsManager manager = new FormsManager(this, SnapinEnvironment.Singleton.AdministrationFormsRegistryKey + @"\Language");
			
		}
		#endregion
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region InitializeForm
		/// <summary>
		/// Handles the <see cref="InitializeSupportedLanguages"/> method call.
		/// </summary>
		private void InitializeSupportedLanguages()
		{
			System.Globalization.CultureInfo culture;
			m_htSupportedLanguages = new Hashtable();
			// The scan returns an empty list if it fails, in which case only English is offered.
			ArrayList arInstalledLanguages = ScanForInstalledLanguages();
			  // add static languages
                m_htSupportedLanguages.Add(AlnoLix.Resource.StringResource.Singleton.GetString("COS_Supported_Language_English"),
                                      new SupportedLanguage(AlnoLix.Resource.StringResource.Singleton.GetString("COS_Supported_Language_English"),
                                                            "en",
                                                            ImageManager.Singleton.GetImage(FlagsImages.FlagGreatBritain)));
                // Each known culture gets a localized name and a flag only when its folder was
                // found; ArrayList.Contains compares strings exactly, so a folder named "DE" fails
                // this test and is picked up by the loop below instead, without a flag.
                if (arInstalledLanguages.Contains("de"))
                {
                    m_htSupportedLanguages.Add(AlnoLix.Resource.StringResource.Singleton.GetString("COS_Supported_Language_German"),
                                               new SupportedLanguage(AlnoLix.Resource.StringResource.Singleton.GetString("COS_Supported_Language_German"),
                                                                     "de",
                                                                     ImageManager.Singleton.GetImage(FlagsImages.FlagGermany)));
                }
                if (arInstalledLanguages.Contains("fr"))
                {
                    m_htSupportedLanguages.Add(AlnoLix.Resource.StringResource.Singleton.GetString("COS_Supported_Language_French"),
                                          new SupportedLanguage(AlnoLix.Resource.StringResource.Singleton.GetString("COS_Supported_Language_French"),
                                                                "fr",
                                                                ImageManager.Singleton.GetImage(FlagsImages.FlagFrance)));
                }
                if (arInstalledLanguages.Contains("zh-CHS"))
                {
                    m_htSupportedLanguages.Add(AlnoLix.Resource.StringResource.Singleton.GetString("COS_Supported_Language_Chinese"),
                                          new SupportedLanguage(AlnoLix.Resource.StringResource.Singleton.GetString("COS_Supported_Language_Chinese"),
                                                                "zh-CHS",
                                                                ImageManager.Singleton.GetImage(FlagsImages.FlagChina)));
                }
                if (arInstalledLanguages.Contains("cs"))
                {
                    m_htSupportedLanguages.Add(AlnoLix.Resource.StringResource.Singleton.GetString("COS_Supported_Language_Czech"),
                                          new SupportedLanguage(AlnoLix.Resource.StringResource.Singleton.GetString("COS_Supported_Language_Czech"),
                                                                "cs",
                                                                ImageManager.Singleton.GetImage(FlagsImages.FlagCzechRepublic)));
                }
                if (arInstalledLanguages.Contains("es"))
                {
                    m_htSupportedLanguages.Add(AlnoLix.Resource.StringResource.Singleton.GetString("COS_Supported_Language_Spain"),
                                          new SupportedLanguage(AlnoLix.Resource.StringResource.Singleton.GetString("COS_Supported_Language_Spain"),
                                                                "es",
                                                                ImageManager.Singleton.GetImage(FlagsImages.FlagSpain)));
                }
                if (arInstalledLanguages.Contains("ja"))
                {
                    m_htSupportedLanguages.Add(AlnoLix.Resource.StringResource.Singleton.GetString("COS_Supported_Language_Japan"),
                                          new SupportedLanguage(AlnoLix.Resource.StringResource.Singleton.GetString("COS_Supported_Language_Japan"),
                                                                "ja",
                                                                ImageManager.Singleton.GetImage(FlagsImages.FlagJapan)));
                }
                if (arInstalledLanguages.Contains("it"))
                {
                    m_htSupportedLanguages.Add(AlnoLix.Resource.StringResource.Singleton.GetString("COS_Supported_Language_Italian"),
                                          new SupportedLanguage(AlnoLix.Resource.StringResource.Singleton.GetString("COS_Supported_Language_Italian"),
                                                                "it",
                                                                ImageManager.Singleton.GetImage(FlagsImages.FlagItaly)));
                }
                if (arInstalledLanguages.Contains("nl"))
                {
                    m_htSupportedLanguages.Add(AlnoLix.Resource.StringResource.Singleton.GetString("COS_Supported_Language_Dutch"),
                                          new SupportedLanguage(AlnoLix.Resource.StringResource.Singleton.GetString("COS_Supported_Language_Dutch"),
                                                                "nl",
                                                                ImageManager.Singleton.GetImage(FlagsImages.FlagNetherlands)));
                }
                if (arInstalledLanguages.Contains("ru"))
                {
                    m_htSupportedLanguages.Add(AlnoLix.Resource.StringResource.Singleton.GetString("COS_Supported_Language_Russian"),
                                          new SupportedLanguage(AlnoLix.Resource.StringResource.Singleton.GetString("COS_Supported_Language_Russian"),
                                                                "ru",
                                                                ImageManager.Singleton.GetImage(FlagsImages.FlagRussia)));
                }
                if (arInstalledLanguages.Contains("ko"))
                {
                    m_htSupportedLanguages.Add(AlnoLix.Resource.StringResource.Singleton.GetString("COS_Supported_Language_Korean"),
                                          new SupportedLanguage(AlnoLix.Resource.StringResource.Singleton.GetString("COS_Supported_Language_Korean"),
                                                                "ko",
                                                                ImageManager.Singleton.GetImage(FlagsImages.FlagSouthKorea)));
                }
                if (arInstalledLanguages.Contains("pt-BR"))
                {
                    m_htSupportedLanguages.Add(AlnoLix.Resource.StringResource.Singleton.GetString("COS_Supported_Language_PortugueseBrazil"),
                                          new SupportedLanguage(AlnoLix.Resource.StringResource.Singleton.GetString("COS_Supported_Language_PortugueseBrazil"),
                                                                "pt-BR",
                                                                ImageManager.Singleton.GetImage(FlagsImages.FlagBrazil)));
                }
			// add installed languages
			foreach (System.Object objInstalledLanguage in arInstalledLanguages)
			{
				// Adds every scanned folder whose ID is not yet in the table, comparing IDs
				// case-insensitively.
				string strLanguage = objInstalledLanguage.ToString();

				bool bAlreadyIn = false;
				foreach (SupportedLanguage sLanguage in m_htSupportedLanguages.Values)
				{
					if (String.Compare(sLanguage.LanguageID, strLanguage, true) == 0)
					{
						bAlreadyIn = true;
						break;
					}
				}
				if (!bAlreadyIn)
				{
					// GetCultureInfo throws for a folder name that is not a known culture; nothing
					// here catches it, so the exception leaves the constructor.
					culture = System.Globalization.CultureInfo.GetCultureInfo(strLanguage);
					// Such entries are keyed by the culture's display name and carry no icon, so
					// they appear in the list without an image.
					m_htSupportedLanguages.Add(culture.DisplayName,
										  new SupportedLanguage(culture.DisplayName,
																strLanguage,
																null));
				}
			}
        }
		/// <summary>
		/// Handles the <see cref="ScanForInstalledLanguages"/> method call.
		/// </summary>
		private ArrayList ScanForInstalledLanguages()
		{
			ArrayList arLanguages = new ArrayList();

			try
			{

				// current assembly
				Assembly curAssembly = System.Reflection.Assembly.GetExecutingAssembly();

				// For an assembly file "X.dll" this gives coreName "X" and extension ".dll", so
				// each subfolder is searched for "X.resources.dll", the satellite assembly naming
				// pattern.
				string coreName = Path.GetFileNameWithoutExtension(curAssembly.Location);
				string extension = Path.GetExtension(curAssembly.Location);

				// directory of the currently running assembly
				string path = Path.GetDirectoryName(curAssembly.Location);

				// Only immediate subfolders are checked, and a folder's name is taken as the
				// culture ID.
				string[] dirs = Directory.GetDirectories(path);

				for (int i = 0; i < dirs.Length; i++)
				{
					// check folder contains assembly resource which is named similarly to current assembly
					string[] files = Directory.GetFiles(dirs[i], coreName + ".resources" + extension);

					if (files.Length > 0)
					{
						// For example, a "fr" subfolder holding the resource file yields "fr".
						string strLanguage = Path.GetFileName(dirs[i]);
						
						arLanguages.Add(strLanguage);
					}
				}
			}
			catch (Exception)
			{
			}
			// Any I/O or security failure ends the scan silently, and whatever folders were found
			// up to then are returned.
			return arLanguages;
		}

		#endregion
		
		#region Miscellaneous Functions
		/// <summary>
		/// Localization of the dialog.
		/// </summary>
		private void Localize()
		{
			// Only the three button captions are localized here; the label and window title come
			// from the form's resources in InitializeComponent.
			this.btnHelp.Text = StringResource.Singleton.GetString("Cap_Help");
			this.btnOK.Text = StringResource.Singleton.GetString("Cap_OK");
			this.btnCancel.Text = StringResource.Singleton.GetString("Cap_Cancel");
		}

		private void FillLanguagesListBox()
		{
			string sSelLanguage = string.Empty;
			try
			{
				// The image list is built first, from the same table, so that image indices exist
				// before the items refer to them.
				FillImageList();
				lvLanguages.BeginUpdate();
				// count is the next image index and advances only for entries with an icon, in the
				// same Values order FillImageList used, so the nth flagged entry gets the nth
				// image; for example, values English (flag), "sv" (none), German (flag) get
				// indices 0, none, 1.
				int count = 0;
				foreach (SupportedLanguage sLanguage in m_htSupportedLanguages.Values)
				{
					// Remembers the display name of the entry whose ID matches the current
					// language; if none matches it stays empty and nothing is selected.
					if(m_UILanguage.ToLower() == sLanguage.LanguageID.ToLower())
					{
						sSelLanguage = sLanguage.Language;
					}
					if(sLanguage.Icon != null)
					{
						lvLanguages.Items.Add(new ListViewItem(sLanguage.Language,count));
						count ++;
					}
					else
					{
						lvLanguages.Items.Add(new ListViewItem(sLanguage.Language));
					}
				}
				// The list view sorts ascending by text, so rows appear alphabetically rather than
				// in table order; each item keeps its own image index.
				lvLanguages.EndUpdate();
				// Select current UI language
				SelectListBoxItem(sSelLanguage);
			}
			catch(Exception e)
			{
				throw e;
			}
			return;
			
		}		
		/// <summary>
		/// Creates a new list on every call and assigns it as both the large and small image list.
		/// </summary>
		private void FillImageList()
		{
			m_ImgList = new ImageList();

			foreach (SupportedLanguage sLanguage in m_htSupportedLanguages.Values)
			{
				if(sLanguage.Icon != null)
				{
					m_ImgList.Images.Add(sLanguage.Icon);
				}
			}

			lvLanguages.LargeImageList = m_ImgList;
			lvLanguages.SmallImageList = m_ImgList;
		}
		/// <summary>
		/// Handles the <see cref="SelectListBoxItem"/> method call.
		/// </summary>
		/// <param name="sItem"></param>
		private void SelectListBoxItem(string sItem)
		{
			// count tracks the position of liI so that the same item can be selected by index; the
			// text match ignores case.
			int count = 0;
			foreach(ListViewItem liI in lvLanguages.Items)
			{
				if(sItem.ToLower() == liI.Text.ToLower())
				{
					lvLanguages.Items[count].Selected = true;
					// Gives the list view focus so the selected row is visibly highlighted.
					lvLanguages.Select();
					break;
				}
				count++;
			}
		}
		/// <summary>
		/// Saves the UI language.
		/// </summary>
		/// <param name="sUILanguageID">The UI language ID.</param>
		private bool SaveUILanguage(string sUILanguageID)
		{
			bool bSave = true;
			try
			{
				// CreateSubKey opens the key or creates it if it is missing, and the using block
				// closes it after the write.
				using (RegistryKey rkUserKey = Registry.CurrentUser.CreateSubKey(Const_RegistryPath))
				{
					rkUserKey.SetValue("UILanguage",sUILanguageID);
				}
			}
			catch (Exception)
			{
				// Any failure, such as denied registry access, is reported only through the false
				// return value.
				bSave = false;
			}
			return bSave;
			
		}
		#endregion
		#region EventHandler
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// The designer also sets this button's DialogResult to Cancel, so a modal caller sees
			// Cancel.
			Close();
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{	
			string sLan = string.Empty;
			try
			{
				// When no row is selected, the dialog simply stays open.
				if(lvLanguages.SelectedItems.Count > 0)
				{
					// The item text is the table key, so this recovers the selected entry.
					SupportedLanguage sLanguage = (SupportedLanguage)m_htSupportedLanguages[lvLanguages.SelectedItems[0].Text];
					sLan = sLanguage.LanguageID;
					// Choosing the language already in use closes the dialog without prompting or
					// writing anything.
					if(m_UILanguage.ToLower() != sLan.ToLower())
					{
						// Cancelling the warning leaves the dialog open with nothing saved.
						if(CommonBox.ShowWarning(SnapinEnvironment.Singleton.ProductName,
							StringResource.Singleton.GetString("Msg_Change_UILanguage"),
							CommonBoxButtons.OKCancel, null) != CommonBoxResult.OK)
						{
							return;
						}
						// The new ID is only written to the registry; nothing in this form applies
						// it to the running UI.
						SaveUILanguage(sLan);
						Close();
					}
					else
					{
						Close();
					}
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
        }

		private void btnHelp_Click(object sender, System.EventArgs e)
		{
			QuateTo.Controls.HelpProvider.Singleton.ShowHelp(HelpTopics.Admin_Language);
		}
		/// <summary>
		/// Both F1 and the Help button open the same help topic.
		/// </summary>
		private void frmLanguage_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			QuateTo.Controls.HelpProvider.Singleton.ShowHelp(HelpTopics.Admin_Language);
		}
		#endregion
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLanguage));
            this.lblanguage = new System.Windows.Forms.Label();
            this.lvLanguages = new System.Windows.Forms.ListView();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.splitter = new System.Windows.Forms.GroupBox();
            this.SuspendLayout();
            // 
            // lblanguage
            // 
            resources.ApplyResources(this.lblanguage, "lblanguage");
            this.lblanguage.Name = "lblanguage";
            // 
            // lvLanguages
            // 
            resources.ApplyResources(this.lvLanguages, "lvLanguages");
            this.lvLanguages.MultiSelect = false;
            this.lvLanguages.Name = "lvLanguages";
            this.lvLanguages.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvLanguages.UseCompatibleStateImageBehavior = false;
            this.lvLanguages.View = System.Windows.Forms.View.List;
            this.lvLanguages.DoubleClick += new System.EventHandler(this.btnOK_Click);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // splitter
            // 
            resources.ApplyResources(this.splitter, "splitter");
            this.splitter.Name = "splitter";
            this.splitter.TabStop = false;
            // 
            // frmLanguage
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.splitter);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.lvLanguages);
            this.Controls.Add(this.lblanguage);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLanguage";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.frmLanguage_HelpRequested);
            this.ResumeLayout(false);

		}
		#endregion
	}

	/// <summary>
	/// Immutable record of a display name, a culture ID and an optional flag image; a null Icon
	/// marks a language found only as a resource folder.
	/// </summary>
	internal class SupportedLanguage
	{
		private string m_Language;
		private string m_LanguageID;
		private Image m_Icon;

		public SupportedLanguage(string sLanguage, string sLanguageID, Image ico)
		{
			m_Language = sLanguage;
			m_LanguageID = sLanguageID;
			m_Icon = ico;
		}
		public string Language
		{
			get
			{
				return m_Language;
			}
		}
		public string LanguageID
		{
			get
			{
				return m_LanguageID;
			}
		}
		public Image Icon
		{	
			get
			{
				return m_Icon;
			}
		}
	}
}
