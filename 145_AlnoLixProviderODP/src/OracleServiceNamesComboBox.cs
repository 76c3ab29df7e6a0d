/*
 * A combo box that lists Oracle net service names. Refresh loads the name-to-description
 * dictionary from OracleNetServiceNameLoader, keeps it for the OracleNetService property and fills
 * the items with its keys. The m_Refreshing flag stops a nested Refresh, raised by the list
 * updates, from reloading again.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using AlnoLix.Tools;
using AlnoLix.Resource;
using Oracle.DataAccess.Client;
using AlnoLix.ServerAPI;

namespace AlnoLix.ProviderODP
{
     public class OracleServiceNamesComboBox:System.Windows.Forms.ComboBox
     {
         /// <summary>
         /// Replaced on each refresh. It is null whenever the loader returns null.
         /// </summary>
         private Dictionary<string, OracleNetServiceDescription> m_OracleNetService = new Dictionary<string, OracleNetServiceDescription>();
         public OracleServiceNamesComboBox()
         {
             this.InitializeComponent();
         }

         private void InitializeComponent()
         {
             this.Name = "OracleServiceNamesComboBox";
             this.Dock = DockStyle.Fill;
         }

         public Dictionary<string, OracleNetServiceDescription> OracleNetService
         {
             get { return m_OracleNetService; }
         }

         private bool m_Refreshing;

         public override void Refresh()
         {
             base.Refresh();
             // Mono's ComboBox calls Refresh from Items.Clear and EndUpdate: the list is reloaded once.
             if (m_Refreshing)
                 return;
             m_Refreshing = true;
             this.BeginUpdate();
             this.Items.Clear();
             try
             {
                 // If the loader throws, this assignment is skipped, so the dictionary keeps its
                 // earlier entries while the list stays empty.
                 m_OracleNetService = OracleNetServiceNameLoader.GetOracleNetServiceDescriptionsEx();
                 if (m_OracleNetService != null && m_OracleNetService.Count > 0)
                 {
                     foreach (string serviceName in m_OracleNetService.Keys)
                     {
                         this.Items.Add(serviceName);
                     }
                     // Selects the first key in the dictionary's enumeration order, and only when
                     // at least one name was loaded.
                     this.SelectedIndex = 0;
                 }
             }
             catch
             {
             }
             // Runs after the catch as well, so the update bracket opened above is always closed
             // and the flag cleared.
             this.EndUpdate();
             m_Refreshing = false;
         }

         private void ClearItems()
         {
             this.BeginUpdate();
             this.Items.Clear();
             this.EndUpdate();
             // Clears the text as well as the items, but leaves the stored dictionary unchanged.
             this.Text = string.Empty;
         }
     }
}
