/*
 * Runs a UDP discovery search on a background thread for services that implement
 * IConfigurationService, then fills the server combo box with their base URLs and preselects the
 * URL already held in SettingsBag. Initialize starts the search, and every control change made by
 * the worker goes through SetControlProperty so that it runs on the UI thread. Reading IsValid
 * afterwards writes the chosen or typed URL back into SettingsBag. Close stops a search that is
 * still running. SettingsBag must be assigned before the search finishes, because the code that
 * fills the list reads it.
 */
using System;
using System.Collections.ObjectModel;
using System.ServiceModel;
using System.ServiceModel.Discovery;
using System.Threading;
using System.Windows.Forms;
using ZalneZa.Common.Security.Ifs;
using EvroLix.WebConfiguration.Configuration;

namespace EvroLix.WebExpert.Forms.ConfigurationWizard
{
    public partial class ctlDorverenFsDiscover : UserControl
    {
        /// <summary>
        /// Worker that runs Discover; it is kept so Close can abort it while the blocking Find call
        /// is still waiting for answers.
        /// </summary>
        private Thread _backgroundThread;

        /// <summary>
        /// Supplies the stored server URL used for preselection and receives the chosen URL in
        /// IsValid; the discovery code reads it on the UI thread.
        /// </summary>
        public SettingsBag SettingsBag { get; set; }

        public ctlDorverenFsDiscover()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns at once; the label and combo box stay disabled until Discover re-enables them
        /// after its search completes.
        /// </summary>
        public void Initialize()
        {
            _backgroundThread = new Thread(Discover);
            _backgroundThread.Start();

            lblServerName.Enabled = false;
            cboServerName.Enabled = false;
        }

        public void Close()
        {
            StopThreadEventHandler();
        }

        /// <summary>
        /// When the control needs marshalling, the invoker is run through this user control's
        /// Invoke, which blocks the worker until the delegate has finished; otherwise it runs
        /// directly on the calling thread.
        /// </summary>
        private void SetControlProperty(System.Windows.Forms.Control control, MethodInvoker invoker)
        {
            if (control.InvokeRequired)
            {
                Invoke(invoker);
            }
            else
            {
                invoker.Invoke();
            }
        }

        /// <summary>
        /// Body of the background thread: a blocking Find, followed by three marshalled steps that
        /// hide the loading text, enable the label and rebuild the server list.
        /// </summary>
        private void Discover()
        {
            DiscoveryClient discoveryClient = new DiscoveryClient(new UdpDiscoveryEndpoint());
			FindCriteria findCriteria = new FindCriteria(typeof(IConfigurationService));

            SetControlProperty(lblLoading, delegate
                                               {
                                                   lblLoading.Text = Resources.Strings.Msg_DiscoveringConfigurationService;
                                               });
            Collection<EndpointDiscoveryMetadata> endpoints;
            // The catch turns a failed search into an empty collection, so the steps below still
            // run and can show the failure message.
            try
            {
                endpoints = discoveryClient.Find(findCriteria).Endpoints;
            }
            catch (EndpointNotFoundException)
            {
                // Mono's Find throws when no service answers within the search; .NET answers with no endpoints.
                endpoints = new Collection<EndpointDiscoveryMetadata>();
            }

            SetControlProperty(lblLoading, delegate { lblLoading.Visible = false; });

            SetControlProperty(lblServerName, delegate { lblServerName.Enabled = true; });

            SetControlProperty(cboServerName, delegate
                                                  {
                                                      cboServerName.Enabled = true;
                                                      // The list is cleared first, so each search rebuilds
                                                      // it from scratch rather than appending to the
                                                      // previous results.
                                                      cboServerName.Items.Clear();

                                                      bool exists = false;
                                                      foreach (EndpointDiscoveryMetadata endpointDiscoveryMetadata in endpoints)
                                                      {
                                                          string scopes = string.Empty;
                                                          foreach (Uri uri in endpointDiscoveryMetadata.Scopes)
                                                          {
                                                              if (scopes != string.Empty)
                                                                  scopes += ", ";
                                                              scopes += uri.AbsoluteUri;
                                                          }

                                                          string url = endpointDiscoveryMetadata.Address.Uri.AbsoluteUri;
                                                          int index = url.IndexOf(@"/ConfigurationService");
                                                          if (index > 0)
                                                              url = url.Substring(0, index);

                                                          DiscoveryResult dr = new DiscoveryResult
                                                                                   {
                                                                                       URL = url,
                                                                                       Scopes = scopes
                                                                                   };
                                                          cboServerName.Items.Add(dr);
                                                          // Selects the item whose trimmed URL equals the
                                                          // stored value exactly, with case counting; if
                                                          // several items match, the last one stays selected.
                                                          if (dr.URL == SettingsBag.IfsServerHttps)
                                                          {
                                                              cboServerName.SelectedItem = dr;
                                                              exists = true;
                                                          }
                                                      }

                                                      // A stored URL that no endpoint matched is still
                                                      // added as its own item, without scopes, and
                                                      // selected, so a previously entered server stays
                                                      // available.
                                                      if (!exists && SettingsBag.HasIfsServerHttps)
                                                      {
                                                          var dr = new DiscoveryResult
                                                                       {
                                                                           URL = SettingsBag.IfsServerHttps
                                                                       };
                                                          cboServerName.Items.Add(dr);
                                                          cboServerName.SelectedItem = dr;
                                                      }

                                                      // This check looks at the raw endpoint count, so the
                                                      // message appears even when a stored URL was just
                                                      // added to the list; because the check runs inside
                                                      // the marshalled delegate, the worker waits until
                                                      // the message box is closed.
                                                      if (endpoints.Count == 0)
                                                      {
                                                          MessageBox.Show(Resources.Strings.Msg_DiscoveryConfigurationServiceUnsuccessful, 
                                                              Resources.Strings.Cap_IFS_DiscoveryFailed);
                                                      }
                                                  });
        }

        private void StopThreadEventHandler()
        {
            // Only a thread that is still alive is aborted; calling this before Initialize, or
            // after the search ends, does nothing.
            if ((_backgroundThread != null) && (_backgroundThread.IsAlive))
            {
                _backgroundThread.Abort();
            }
        }

        public bool IsValid
        {
            get
            {
                // The entry fails only when there is no selected item and the typed text is empty;
                // the error text is then attached to the combo box.
                if ((cboServerName.SelectedItem == null) && (string.IsNullOrEmpty(cboServerName.Text)))
                {
                    errorProvider.SetError(cboServerName, Resources.Strings.Msg_EmptyIfsApplicationName);
                    return false;
                }

                // A selected item takes precedence over the typed text; note that this getter also
                // writes the chosen URL into SettingsBag.
                if (cboServerName.SelectedItem != null)
                    SettingsBag.IfsServerHttps = ((DiscoveryResult) cboServerName.SelectedItem).URL;
                else
                    SettingsBag.IfsServerHttps = cboServerName.Text;

                return true;
            }
        }

        /// <summary>
        /// One combo box entry; ToString returns URL, so the list shows and autocompletes on the
        /// URL alone.
        /// </summary>
        private class DiscoveryResult
        {
            public string URL { get; set; }
            public string Scopes { get; set; }

            public override string ToString()
            {
                return URL;
            }
        }
    }
}
