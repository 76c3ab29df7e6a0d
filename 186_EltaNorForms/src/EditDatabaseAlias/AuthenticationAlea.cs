/*
 * Lets the user edit the ALEA user settings held by the authentication info: a required event
 * agent state picked in a combo box, and a free-text custom properties string. The constructor
 * fills the combo and selects the entry for the stored state. Only after that does it hook the
 * change handler, so the initial selection is not written back. Edits go straight into the
 * settings object: the combo writes on each selection change, and the text box writes when it
 * loses focus. Every read and write goes through AleaUserSettings, which throws unless the
 * settings are of the ALEA kind.
 */
using System;
using System.Windows.Forms;

using EltaNor.Common;
using EltaNor.Forms.Resources;

namespace EltaNor.Forms.EditDatabaseAlias
{
    /// <summary>
    /// Authentication tab for ALEA alias.
    /// </summary>
    internal partial class AuthenticationAlea : UserControl
    {
        private EltaNor.Common.IApplicationConnection _appConnection;
        private IAuthenticationInfo _authenticationInfo;

        /// <summary>
        /// Initializes a new instance of the <see cref="AuthenticationAlea"/> class.
        /// </summary>
	    public AuthenticationAlea(EltaNor.Common.IApplicationConnection appConnection, IAuthenticationInfo authenticationInfo)
	    {
            _appConnection = appConnection;
            _authenticationInfo = authenticationInfo;
		    InitializeComponent();
            FillEAState();
            // If the stored state matches no item, the index is -1, which leaves the combo with no
            // selection.
            comboEventAgentStatus.SelectedIndex = GetEventAgentStateIndex(AleaUserSettings.EVARequiredState);

            this.comboEventAgentStatus.SelectedIndexChanged += new EventHandler(OnEventEAStatusChanged);
            // For WebsiteDimensions applications the state is still shown but cannot be changed.
            if (appConnection.Parent.ApplicationInfo.Type == ApplicationType.WebsiteDimensions)
            {
                this.comboEventAgentStatus.Enabled = false;
            }

            tbProperties.Text = AleaUserSettings.CustomProperties;
	    }

        /// <summary>
        /// Walks the items in order and returns the position of the first one whose Type equals
        /// status, or -1 when none does; for example, Running gives 1 with the items FillEAState
        /// adds.
        /// </summary>
        private int GetEventAgentStateIndex(Torvodex.Olap.ObjectModel.EventAgentState status)
        {
            int index = 0;
            foreach (ItemInfo<Torvodex.Olap.ObjectModel.EventAgentState> item in comboEventAgentStatus.Items)
            {
                if (item.Type == status)
                {
                    return index;
                }
                index++;
            }
            return -1;
        }
        
        /// <summary>
        /// User settings.
        /// </summary>
        private Torvodex.Olap.ObjectModel.IAleaUserSettings AleaUserSettings
        {
            get
            {
                // The type is checked on every access, so any read or write made while the
                // settings are of another kind fails with ArgumentException.
                if (!(_authenticationInfo.GetUserSettings() is Torvodex.Olap.ObjectModel.IAleaUserSettings))
                {
                    throw new ArgumentException(Strings.EDA_WrongUserSettings, "AleaUserSettings");
                }
                return _authenticationInfo.GetUserSettings() as Torvodex.Olap.ObjectModel.IAleaUserSettings;
            }
        }

        /// <summary>
        /// tbProperties_Leave
        /// </summary>
	    private void tbProperties_Leave(object sender, EventArgs e)
	    {
		    AleaUserSettings.CustomProperties = tbProperties.Text;
	    }

        /// <summary>
        /// The order of these items fixes the indices that GetEventAgentStateIndex returns: Any 0,
        /// Running 1, PausedOrGreater 2, StoppedOrGreater 3, Deactivated 4.
        /// </summary>
        private void FillEAState()
        {
            comboEventAgentStatus.Items.Clear();

            comboEventAgentStatus.Items.Add(
                new ItemInfo<Torvodex.Olap.ObjectModel.EventAgentState>(Torvodex.Olap.ObjectModel.EventAgentState.Any, Strings.EDA_EVARequiredState_Any));
            comboEventAgentStatus.Items.Add(
                new ItemInfo<Torvodex.Olap.ObjectModel.EventAgentState>(Torvodex.Olap.ObjectModel.EventAgentState.Running, Strings.EDA_EVARequiredState_Running));
            comboEventAgentStatus.Items.Add(
                new ItemInfo<Torvodex.Olap.ObjectModel.EventAgentState>(Torvodex.Olap.ObjectModel.EventAgentState.PausedOrGreater, Strings.EDA_EVARequiredState_PausedOrGreater));
            comboEventAgentStatus.Items.Add(
                new ItemInfo<Torvodex.Olap.ObjectModel.EventAgentState>(Torvodex.Olap.ObjectModel.EventAgentState.StoppedOrGreater, Strings.EDA_EVARequiredState_StoppedOrGreater));
            comboEventAgentStatus.Items.Add(
                new ItemInfo<Torvodex.Olap.ObjectModel.EventAgentState>(Torvodex.Olap.ObjectModel.EventAgentState.Deactivated, Strings.EDA_EVARequiredState_Deactivated));
        }

        /// <summary>
        /// When shown, the properties row sits 50 pixels below the state row; when hidden, it takes
        /// the state row's place. Both positions are taken from the state controls, which this
        /// method never moves, so repeated calls give the same layout.
        /// </summary>
        public void ShowEVAState(bool show)
        {
            if(show)
            {
                tbProperties.Location = new System.Drawing.Point(comboEventAgentStatus.Location.X, comboEventAgentStatus.Location.Y + 50);
                lblProperties.Location = new System.Drawing.Point(lblEAStatus.Location.X, lblEAStatus.Location.Y + 50);

                comboEventAgentStatus.Visible = true;
                lblEAStatus.Visible = true;
            }
            else
            {
                comboEventAgentStatus.Visible = false;
                lblEAStatus.Visible = false;

                tbProperties.Location = new System.Drawing.Point(comboEventAgentStatus.Location.X, comboEventAgentStatus.Location.Y);
                lblProperties.Location = new System.Drawing.Point(lblEAStatus.Location.X, lblEAStatus.Location.Y);

            }
        }

        /// <summary>
        /// Stores the enum value carried by the selected item, not its index.
        /// </summary>
        private void OnEventEAStatusChanged(object sender, EventArgs e)
        {
            AleaUserSettings.EVARequiredState = 
                (comboEventAgentStatus.SelectedItem as ItemInfo<Torvodex.Olap.ObjectModel.EventAgentState>).Type;
        }

    }
}
