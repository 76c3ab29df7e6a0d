/*
 * Wizard page that lists the common object stores from the application context in a drop-down,
 * hosts a login control, and on advancing logs on to the chosen store and keeps the session in the
 * shared ConversionContext. Activate fills and preselects the list once; each change of selection
 * reloads the login providers and calls UnassignSupremeAdministrator on the context. Deactivate
 * checks the input, logs on, makes sure the user holds both the COS and supreme administrator
 * roles (granting the supreme role when only the COS role is present), and reports every failure
 * through ErrorText rather than by throwing.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using QuateTo.Controls;
using AlnoLix.Tools;
using EltaNor.Common;
using EltaNor.Convertor.Resources;
using EltaNor.Forms;

using DWObjModel = AlnoLix.ObjectModel;
using DWSOAP = AlnoLix.Tree;
using DWTools = AlnoLix.Tools;

namespace EltaNor.Convertor
{
    public partial class COSSelectionPage : UserControl, IWizardPage
    {
        private readonly ConversionContext context;
        /// <summary>
        /// Created in code rather than by the designer and docked inside panel; it supplies the
        /// credentials and SSO provider that Deactivate uses.
        /// </summary>
        private readonly COSLoginControl loginControl;
        /// <summary>
        /// Cleared at the start of each Deactivate and exposed through ErrorText; it stays empty
        /// when Deactivate succeeds.
        /// </summary>
        private string error;

        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        public COSSelectionPage(ConversionContext _context)
        {
            context = _context;
            InitializeComponent();

            // This must follow InitializeComponent, because panel only exists once that call has
            // run.
            loginControl = new COSLoginControl(context.Context.ApplicationInfo.Name);
            loginControl.Dock = DockStyle.Fill;
            loginControl.ShowSavePassword = false;
            panel.Controls.Add(loginControl);

            comboRepository.SelectedIndexChanged += this.comboRepository_SelectedIndexChanged;
            error = "";
        }

        private void comboRepository_SelectedIndexChanged(object sender, EventArgs e)
        {
            try {
                DWObjModel.ICommonObjectStore cos =
                    comboRepository.SelectedItem as DWObjModel.ICommonObjectStore;
                // If SelectedItem is not an ICommonObjectStore, cos is null, and the exception
                // this throws is swallowed by the empty catch below.
                loginControl.InitializeProviders(cos.Name, cos.LoginProviders);
                // A new store is chosen, so the context is told to drop any supreme administrator
                // role it granted for the earlier selection. Deactivate may grant that role again.
                context.UnassignSupremeAdministrator();
            }
            catch{}
        }

        public int PreviousPage
        {
            get { return -1; }
        }

        public int NextPage
        {
            get
            {
                // Returns 4 only for a converter whose version is None or Version51; every other
                // case yields -1.
                if (context.Type == ApplicationType.Converter &&
                    (context.Version == SourceVersion.None || context.Version == SourceVersion.Version51))
                {
                    return 4;
                }

                return -1;
            }
        }

        public string Caption
        {
            get
            {
                if (context.Type == ApplicationType.Converter && context.Version == SourceVersion.None)
                    return Strings.COSSelection_Target_Caption;

                return Strings.COSSelection_Source_Caption;
            }
        }
        
        public string Description
        {
            get
            {
                if (context.Type == ApplicationType.Converter && context.Version == SourceVersion.None)
                    return Strings.COSSelection_Target_Description;

                return Strings.COSSelection_Source_Description;
            }
        }

        public void Activate(bool firstTime, object previousPageData)
        {
            if (firstTime)
            {
                DWObjModel.ICommonObjectStore prefered = null;
                try
                {
                    comboRepository.DisplayMember = "Name";
                    // Matching by name ignores case. If several stores match PreferedCosName, the
                    // last one enumerated wins.
                    foreach (DWObjModel.ICommonObjectStore cos in context.Context.CommonObjectStores)
                    {
                        comboRepository.Items.Add(cos);

                        if (context.PreferedCosName != null &&
                            string.Compare(context.PreferedCosName, cos.Name, true) == 0)
                        {
                            prefered = cos;
                        }
                    }
                    // Sorting is applied after all items are added. The later selection is made by
                    // object, not by index, so the reordering does not affect it.
                    comboRepository.Sorted = true;
                }
                catch (Exception ex)
                {
                    // If enumeration fails, the list may stay empty or only partly filled, and the
                    // page still goes on to set UserName.
                    context.Context.Messages.Error(Strings.Error_COSEnumerationFailed, ex);
                }

                // Necessary for firstTime=true, otherwise the control hasn't fully been initialized at this point
                loginControl.UserName = context.PreferedUserName ?? "Admin";

                if (comboRepository.Items.Count > 0)
                {
                    // Setting the selection raises SelectedIndexChanged, which is what first loads
                    // the login providers for that store.
                    if (prefered != null)
                        comboRepository.SelectedItem = prefered;
                    else
                        comboRepository.SelectedIndex = 0;
                }
            }
        }

        public bool Deactivate(bool advancing, out object nextPageData)
        {
            error = "";
            nextPageData = false;
            if (advancing)
            {
                if (comboRepository.SelectedIndex == -1)
                {
                    error = Strings.Error_NoCOS;
                    return false;
                }

                // A user name is required only when the selected SSO provider uses one.
                if ((loginControl.SelectedSsoProvider.EnableUserName) &&
                    (string.IsNullOrEmpty(loginControl.UserName)))
                {
                    error = Strings.Error_UserNamePasswordEmpty;
                    return false;
                }

                Cursor.Current = Cursors.WaitCursor;

                try
                {
                    // Any session from an earlier pass through this page is ended before a new
                    // logon is attempted.
                    if (context.COS != null) context.COS.Logout();
                    context.COS = null;

                    DWObjModel.ICommonObjectStore selected = comboRepository.SelectedItem as DWObjModel.ICommonObjectStore;
                    // The schema is updated before Logon. A store whose database version is
                    // unsupported ends in the DWCoreNotSupportedDatabaseVersionException handler
                    // below.
                    selected.UpdateSchema(loginControl.CurrentCredentials, true, ParentForm.Icon);

                    context.COS = selected.Logon(loginControl.CurrentCredentials);
                    if (context.COS == null)
                    {
                        Cursor.Current = Cursors.Default;
                        error = Strings.Error_LogOnFailed;
                        return false;
                    }
                    Cursor.Current = Cursors.Default;

                    // Both roles are required. If the user has only the COS role, the supreme role
                    // is assigned and both flags are checked again. Without the COS role the user
                    // is logged out at once.
                    if (!context.COS.IsCOSAdministrator || !context.COS.IsSupremeAdministrator)
                    {
                        if (context.COS.IsCOSAdministrator)
                            COSPermitionManagement.AssignSupremeAdministrator(context.COS, loginControl.CurrentCredentials.UserName, loginControl.CurrentCredentials.Password);

                        if (!context.COS.IsCOSAdministrator || !context.COS.IsSupremeAdministrator)
                        {
                            context.COS.Logout();
                            context.COS = null;    // Source COS will be invalid 
                            error = Strings.Error_NotCOSAdmin;
                            return false;
                        }

                        // This is reached only when the user was not already a supreme
                        // administrator and the assignment succeeded.
                        context.UserAddedToSupremeAdmin = true;  // This user has been added to Supreme Admin role. It has to be removed from Supreme Admin role before exit.
                    }

                    // An empty store is accepted only when the version is None.
                    if (context.COS.Projects.Count == 0 && context.Version != SourceVersion.None)
                    {
                        error = Strings.Error_COSEmpty;
                        return false;
                    }

                    // If the Shift key is pressed, user can skip the version selection page during a conversion
                    if ((ModifierKeys & Keys.Shift) == Keys.Shift)
                        nextPageData = true;

                    // EnableDBInterface later reads these credentials to log in to the server a
                    // second time.
                    context.LoginInfo = loginControl.CurrentCredentials;

                    return true;
                }
                catch (DWCoreNotSupportedDatabaseVersionException)
                {
                    error = Strings.Error_COSSchemaNotUpdated;
                }
                catch (Exception)
                {
                    error = Strings.Error_LogOnFailed;
                }

                // Reached only from the two catch blocks; the early returns above reset the cursor
                // themselves.
                Cursor.Current = Cursors.Default;
                return false;
            }

            return true;
        }

        public bool ErrorInBox
        {
            get { return true; }
        }

        public string ErrorText
        {
            get { return error; }
        }

        public void OnHelp()
        {
            context.Context.ApplicationHelp.Open(HelpIDs.ID_INTRO_CHOOSE_COS);
        }

        public bool ShowFinishButton
        {
            get { return false; }
        }

        public bool ShowHelpButton
        {
            get { return true; }
        }

        /// <summary>
        /// Reloads only labelRepository's resource values; both arguments are ignored.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", MessageId = "System.ComponentModel.ComponentResourceManager.#ctor(System.Type)")]
        public void ForEachAction(object parameter, bool isActive)
        {
            System.ComponentModel.ComponentResourceManager rm = new System.ComponentModel.ComponentResourceManager(typeof(COSSelectionPage));
            rm.ApplyResources(this.labelRepository, "labelRepository");
        }
    }
}
