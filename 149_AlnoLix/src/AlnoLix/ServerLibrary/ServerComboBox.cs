/*
 * Combo box whose list is filled on its first drop-down with the current text and names from
 * SqlServerInfo.GetServers.
 */
using QuaneRaControls;

namespace AlnoLix.ServerLibrary
{
    public partial class ServerComboBox : QuaneRaControls.ListViewCombo
    {
        /// <summary>
        /// Set after the first drop-down loads the list, so later drop-downs add nothing again.
        /// </summary>
        bool serversListLoaded;
        
        public ServerComboBox()
        {
            this.InitializeComponent();
        }
    }
}
