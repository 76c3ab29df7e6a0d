/*
 * Gathers operating system facts for the environment analysis, partly from Environment and partly
 * from the local machine registry, and wraps the reportable ones in WSPropertyInfo nodes. Any
 * platform other than Win32NT is treated as unsupported: the checks return false or 0, or produce
 * a Warning node with the invalid-system text. The window station check reads the Windows
 * subsystem command line through GetSharedSection and builds a small tree whose children point
 * back at the root.
 */
using System;
using System.IO;
using Microsoft.Win32;

namespace EvroLix.WebConfiguration
{
	/// <summary>
	/// Operating system facts for the environment analysis: version and service pack, 64-bit,
	/// the SysWOW64 folder and the desktop heap of the window stations.
	/// </summary>
	public static class OSInfo
	{
		private const string Const_SubSystemsKey = @"SYSTEM\CurrentControlSet\Control\Session Manager\SubSystems";
		private const string Const_MemoryManagementKey = @"SYSTEM\CurrentControlSet\Control\Session Manager\Memory Management";

		public static bool IsWindows64Bit()
		{
			return Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.Is64BitOperatingSystem;
		}

		public static string GetSysWOW64Folder()
		{
			// The path is only composed and its existence is never checked, so a path is returned
			// on 32-bit systems too.
			return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), "SysWOW64");
		}

		public static int GetServicePackNumber()
		{
			return Environment.OSVersion.Platform == PlatformID.Win32NT ? Environment.OSVersion.Version.MajorRevision : 0;
		}

		public static WSPropertyInfo OperatingSystemVersionInfo
		{
			get
			{
				string name = Strings.Singleton.GetStringByID(Strings.Const_OperatingSystem);
				OperatingSystem os = Environment.OSVersion;
				if (os.Platform != PlatformID.Win32NT)
					return new WSPropertyInfo(name, os.VersionString + " - " + Strings.Singleton.GetStringByID(Strings.Const_InvalidOperatingSystem), WSPropertyInfoValueType.Warning, null);
				// An empty or null service pack string is replaced by the not-installed text
				// before formatting.
				string servicePack = string.IsNullOrEmpty(os.ServicePack) ? Strings.Singleton.GetStringByID(Strings.Const_ServicePackNotInstalled) : os.ServicePack;
				return new WSPropertyInfo(name, string.Format(Strings.Singleton.GetStringByID(Strings.Const_OperatingSystemValueFormat), os.Version, servicePack), WSPropertyInfoValueType.Info, null);
			}
		}

		/// <summary>
		/// The desktop heaps (SharedSection of the Windows subsystem). With several window stations
		/// (checkManyStations: each authenticated user runs in its own) the message says so.
		/// </summary>
		public static WSPropertyInfo GetWindowsStationPropertyInfo(bool checkManyStations)
		{
			WSPropertyInfo root = new WSPropertyInfo(EvroLix.WebConfiguration.Resources.Strings.WindowsStation, null);
			string sharedSection = GetSharedSection();
			// Without a readable SharedSection, the root gets a single Warning child and no
			// resource message.
			if (sharedSection == null)
			{
				root.Children.Add(new WSPropertyInfo(EvroLix.WebConfiguration.Resources.Strings.WindowsStation_DesktopHeaps, Strings.Singleton.GetStringByID(Strings.Const_InvalidOperatingSystem), WSPropertyInfoValueType.Warning, root));
				return root;
			}
			root.Children.Add(new WSPropertyInfo(EvroLix.WebConfiguration.Resources.Strings.WindowsStation_DesktopHeaps, string.Format(EvroLix.WebConfiguration.Resources.Strings.WindowsStation_DesktopHeapsValue, sharedSection), WSPropertyInfoValueType.Info, root));
			// checkManyStations takes priority. Otherwise the part count decides: "x,y,z" has
			// three parts and picks the maximum-resources message, while "x,y" picks the
			// below-maximum one.
			string message = checkManyStations ? EvroLix.WebConfiguration.Resources.Strings.WindowsStation_Msg_ManyWindowsStations
				: sharedSection.Split(',').Length > 2 ? EvroLix.WebConfiguration.Resources.Strings.WindowsStation_Msg_OneWSWithMaximumResources
				: EvroLix.WebConfiguration.Resources.Strings.WindowsStation_Msg_OneWSBelowMaximumResources;
			root.Children.Add(new WSPropertyInfo(EvroLix.WebConfiguration.Resources.Strings.WindowsStation, message, WSPropertyInfoValueType.Info, root));
			return root;
		}

		/// <summary>The session view size (IIS 6): the registry's SessionViewSize in MB, the default when unset.</summary>
		public static WSPropertyInfo WindowsStationSessionViewSizePropertyInfo
		{
			get
			{
				object size = null;
				// A missing key or value leaves size null and yields the Const_Info text;
				// otherwise the raw registry value is shown through ToString.
				using (RegistryKey key = Registry.LocalMachine.OpenSubKey(Const_MemoryManagementKey))
					if (key != null) size = key.GetValue("SessionViewSize");
				return new WSPropertyInfo("SessionViewSize", size == null ? Strings.Singleton.GetStringByID(Strings.Const_Info) : size.ToString(), WSPropertyInfoValueType.Info, null);
			}
		}

		private static string GetSharedSection()
		{
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(Const_SubSystemsKey))
			{
				string windows = key == null ? null : key.GetValue("Windows") as string;
				if (windows == null) return null;
				// The Windows value is split on spaces, and the first part that starts with
				// SharedSection=, in any case, wins: "SharedSection=x,y,z" returns "x,y,z". A
				// missing key, a non-string value or no such part gives null.
				foreach (string part in windows.Split(' '))
					if (part.StartsWith("SharedSection=", StringComparison.OrdinalIgnoreCase))
						return part.Substring("SharedSection=".Length);
				return null;
			}
		}
	}
}
