using System;
using System.Data.SqlClient;
using AlnoLix.ServerLibrary.Data;
using QuaneRaControls;

namespace AlnoLix.ServerLibrary
{
    public partial class ServerComboBox
    {

        private void InitializeComponent()
        {
            this.DroppingDown += new System.EventHandler<System.EventArgs>(ServerComboBox_DroppingDown);
            this.UsedDocument = new QuaneRaControls.ListDocTree();
        }

        private void ServerComboBox_DroppingDown(object sender, System.EventArgs e)
        {
            if (!this.serversListLoaded)
            {
                if (this.Text != string.Empty)
                {
                    this.UsedDocument.RootNode.AddChild(this.Text);
                }

                foreach (String serverName in SqlServerInfo.GetServers())
                {
                    this.UsedDocument.RootNode.AddChild(serverName); 
                }

                this.serversListLoaded = true;
            }
        }

    }
}
