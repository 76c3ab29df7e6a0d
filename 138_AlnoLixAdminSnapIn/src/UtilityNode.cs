/*
 * Builds the utilities branch of the snap-in tree under the root node. The constructor first
 * creates and attaches its own MMC node, then constructs child nodes for user, machine and service
 * logs, web services when they are installed, configuration files, the server list, and one node
 * for each administration extension. Extension assemblies are named by values under a registry key
 * in HKLM, loaded by path or by name, and scanned for exported types that implement
 * IAdminExtension. Load failures are gathered and reported as a single error.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Security.Principal;
using Ironring.Management.MMC;
using AlnoLix.Resource;
using AlnoLix.Tools;
using AlnoLix.Tools.Configuration;
using AlnoLix.ProviderODP;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Win32;
using AlnoLix.Admin.SnapIn.Shared;
using QuateTo.Tools;


namespace AlnoLix.Admin.SnapIn
{
	public class UtilityNode
	{
		/// <summary>
		/// MMC node for this branch; its Tag points back to this object.
		/// </summary>
		private BaseNode m_refBaseNode;
		private LogFiltersNode m_refUserLogFiltersNode;
		private LogFiltersNode m_refMachineLogFiltersNode;
		private LogFiltersNode m_refLogServiceNode;
		private ConfigurationsNode m_refManageConfigurationFilesNodeNode;
		private ServerListNode m_refServerListNode;
		private WebServicesNode m_refWebServicesNode;
		private RootNode _rootNode;

		public UtilityNode(RootNode rootNode)
		{
			_rootNode = rootNode;
			// Runs before the child nodes are built, so BaseNode is already set when they receive
			// this.
			CreateNode();
			
			// server logs
			m_refUserLogFiltersNode = new LogFiltersNode(this, ConfigurationScope.User, StringResource.Singleton.GetStringWithReplace("Cap_Log_User", new string[] { WindowsIdentity.GetCurrent().Name }), false);
			m_refMachineLogFiltersNode = new LogFiltersNode(this, ConfigurationScope.Machine, StringResource.Singleton.GetStringWithReplace("Cap_Log_Server", new string[] { Environment.MachineName }), false);
			// The service log node uses a constructor overload that takes no configuration scope.
			m_refLogServiceNode = new LogFiltersNode(this, StringResource.Singleton.GetString("Cap_Log_Service"), true);

			//Webservices
			if (WebServiceSetting.WSisInstalled())
			{
				// Left null when web services are not installed, so WebServices returns null in
				// that case.
				m_refWebServicesNode = new WebServicesNode(this);
			}
			
			// config files
			m_refManageConfigurationFilesNodeNode = new ConfigurationsNode(this);

			// snapins
			m_refServerListNode = new ServerListNode(this);

            //admin extension
            CreateAdminExtensionNodes();
		}

		protected void CreateNode()
		{
			// Created with the root's snap-in and then added as a child of the root's node.
			m_refBaseNode = new BaseNode(RootNode.BaseNode.Snapin);
			m_refBaseNode.Tag = this;

			m_refBaseNode.DisplayName = StringResource.Singleton.GetString("Cap_UtilityNode");
			NodeImages.SetIcon(m_refBaseNode, Images.Utility);
			m_refBaseNode.OnContextHelpEvent += new Ironring.Management.MMC.NodeNotificationHandler(m_refBaseNode_OnContextHelpEvent);

			RootNode.BaseNode.AddChild(m_refBaseNode);
		}

        /// <summary>
        /// Creates one node for each exported type that implements IAdminExtension. Such a type
        /// needs a public parameterless constructor; abstract types and types without one are
        /// skipped.
        /// </summary>
        private void CreateAdminExtensionNodes()
        {
            List<Assembly> admExts = GetAdminExtensionAssemblies();
            foreach (Assembly assembly in admExts)
            {
                Type[] types = assembly.GetExportedTypes();
                foreach (Type t in types)
                {
                    // Matches the exact interface type, and the first match ends the interface
                    // loop, so a type yields at most one node.
                    foreach (Type inter in t.GetInterfaces())
                    {
                        if (inter.Equals(typeof(IAdminExtension)))
                        {
                            ConstructorInfo constrAdmExt = t.GetConstructor(new Type[] { });
                            if (t.IsAbstract || constrAdmExt == null)
                            {
                                break;
                            }
                            IAdminExtension adm = constrAdmExt.Invoke(new object[] { }) as IAdminExtension;                            
                            new AdminExtensionNode(this, adm);
                            break;
                        }
                    }
                }
            }
        }

        private List<Assembly> GetAdminExtensionAssemblies()
        {
            RegistryKey registryKey = OpenRegistryKey();
            List<Assembly> result = new List<Assembly>();
            // With no key, no extensions are loaded and no error is shown.
            if (registryKey == null)
            {
                return result;
            }
            Assembly newAssembly;
            string assemblyLocation;
            FileInfo file;
            bool errorOccured = false;
            foreach (string valueName in registryKey.GetValueNames())
            {//each valueName can be the path to the assembly ...
                // Only string data is used; a value of another registry type gives null and is
                // skipped.
                assemblyLocation = registryKey.GetValue(valueName) as string;
                if (assemblyLocation != null)
                {
                    try
                    {
                        file = new FileInfo(assemblyLocation);
                        // An existing file is loaded by path; otherwise the text is passed to
                        // Assembly.Load as an assembly name.
                        if (file.Exists)
                        {
                            newAssembly = Assembly.LoadFrom(assemblyLocation);
                        }
                        else
                        {
                            newAssembly = Assembly.Load(assemblyLocation);
                        }
                        result.Add(newAssembly);
                    }
                    catch (Exception ex)
                    {
                        // A failing entry is skipped and its exception queued, so the remaining
                        // entries still load.
                        SnapinEnvironment.Singleton.MessageStack.Add(ex);
                        errorOccured = true;                            
                    }
                }
            }
            if (errorOccured)
            {//only one error-message will be shown for all
                // Example: three values of which two fail give one assembly in the result, two
                // queued exceptions and a single error message.
                SnapinEnvironment.Singleton.Messages.Error(AlnoLix.Resource.Strings_Snapin.Error_CannotLoadExtensions);
            }
            return result;
        }

        private static RegistryKey OpenRegistryKey()
        {
            // Creates the key when it is missing, so the value enumeration has a key to read,
            // which then holds no values. Creating it under HKLM needs write access there; without
            // it, null is returned.
            RegistryKey khr = Registry.LocalMachine.OpenSubKey(SnapinEnvironment.Singleton.AdministrationExtensionsRegistryKey);
            if (khr == null)
            {
                try
                {
                    khr = Registry.LocalMachine.CreateSubKey(SnapinEnvironment.Singleton.AdministrationExtensionsRegistryKey);
                }
                catch (UnauthorizedAccessException)
                {
                    khr = null;
                }
                catch (System.Security.SecurityException)
                {
                    khr = null;
                }
            }
            return khr;
        }
		
		
		public BaseNode BaseNode
		{
			get
			{
				return this.m_refBaseNode;
			}
		}

		public RootNode RootNode
		{
			get
			{
				return _rootNode;
			}
		}

		/// <summary>
		/// The server log is the machine-scope filters node.
		/// </summary>
		public LogFiltersNode ServerLogNode
		{
			get
			{
				return this.m_refMachineLogFiltersNode;
			}
		}
		
		/// <summary>
		/// The application log is the user-scope filters node.
		/// </summary>
		public LogFiltersNode ApplicationLogNode
		{
			get
			{
				return this.m_refUserLogFiltersNode;
			}
		}

		public WebServicesNode WebServices
		{
			get
			{
				return this.m_refWebServicesNode;
			}
		}

		public ConfigurationsNode Configurations
		{
			get
			{
				return this.m_refManageConfigurationFilesNodeNode;
			}
		}

		private void m_refBaseNode_OnContextHelpEvent(object sender, Ironring.Management.MMC.NodeEventArgs args)
		{
			// Context help on this node opens the utilities help topic.
			QuateTo.Controls.HelpProvider.Singleton.ShowHelp(QuateTo.Controls.HelpTopics.UtilitiesNode);
		}
	}
}
