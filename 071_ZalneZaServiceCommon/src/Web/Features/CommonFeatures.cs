/*
 * Two registry-based feature probes are exposed, and All lists both. Each reads the local machine
 * registry afresh every time its Status is read, with no caching. The result is Available when the
 * expected key is found. Otherwise it is Unavailable, and for HTTP Activation it carries a
 * CommonException naming the missing path or subkey. The ASP.NET probe also records every matching
 * version it finds as extended info.
 */
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common.Exceptions;
using ZalneZa.Service.Common.Web.Features.Tools;
using Microsoft.Win32;

namespace ZalneZa.Service.Common.Web.Features
{
	/// <summary>
	/// A set of pre-defined features.
	/// </summary>
	// ReSharper disable once InconsistentNaming
	public static class CommonFeatures
	{
		/// <summary>
		/// Feature detecting whether Microsoft ASP .NET 4.0 is installed on the server.
		/// </summary>
		public static readonly IFeature AspNetInstallation = new AspNetInstallationFeature();

		/// <summary>
		/// Feature detecting whether IIS is configured for WCF over HTTP.
		/// </summary>
		public static readonly IFeature HttpActivation = new HttpActivationFeature();

		/// <summary>
		/// A collection of all defined features.
		/// </summary>
		public static readonly IEnumerable<IFeature> All = new[]
		{
			AspNetInstallation,
			HttpActivation
		};

		// Defines a feature detecting whether Microsoft ASP .NET 4.0 is installed on the server.
		private sealed class AspNetInstallationFeature : Feature
		{
			public override string DisplayName
			{
				get { return "ASP.NET Installation"; }
			}

			public override FeatureStatus Status
			{
				get
				{
					FeatureStatus status = null;
					const string basePath = @"SOFTWARE\Microsoft\ASP.NET";
					// A missing ASP.NET key gives a null section, which skips the scan and falls
					// through to the Unavailable result below.
					using (var aspSection = Registry.LocalMachine.OpenSubKey(basePath))
					{
						if (aspSection != null)
						{
							// ReSharper disable once PossibleNullReferenceException
							foreach (string subkey in aspSection.GetSubKeyNames())
							{
								// string.Equals here is ordinal and case-sensitive, so a subkey
								// name must match exactly.
								if (string.Equals(subkey, "2.0.50727.0"))
								{
									// When both subkeys exist, one Available status is built and
									// receives two Version entries, in the order GetSubKeyNames
									// returns them.
									EnsureFeatureStatus(ref status, "2.0.50727.0");
								}
								if (string.Equals(subkey, "4.0.30319.0"))
								{
									EnsureFeatureStatus(ref status, "4.0.30319.0");
								}
							}
						}
					}
					// Reached with null when the key is absent or neither version subkey is
					// present; no cause exception is attached.
					if (status == null)
					{
						status = new FeatureStatus(FeatureStatusType.Unavailable);
					}
					return status;
				}
			}

			public override FeatureGroup Group
			{
				get { return KnownGroups.Custom; }
			}

			private static void EnsureFeatureStatus(ref FeatureStatus status, string aspnetVersion)
			{
				// A status is created only on the first match; later matches keep it and only
				// append their Version entry.
				if (status == null || status.Type != FeatureStatusType.Available)
				{
					status = new FeatureStatus(FeatureStatusType.Available);
				}
				status.AddExtendedInfo("Version", aspnetVersion);
			}
		}

		// Defines a feature detecting whether IIS is configured for WCF over HTTP.
		private sealed class HttpActivationFeature : Feature
		{
			public override string DisplayName
			{
				get { return "HTTP Activation"; }
			}

			/// <summary>
			/// This name hides Microsoft.Win32.Registry inside this class, so the
			/// Registry.OpenSubKey calls below go through this property and open a new base key on
			/// each read.
			/// </summary>
			private static RegistryKey Registry
			{
				get
				{
					RegistryView registryView = RegistryView.Default;
					// A 32-bit process would otherwise see the redirected 32-bit registry view, so
					// the 64-bit view is requested explicitly.
					if (OperatingSystemInfo.Current.ProcessArchitecture == OperatingSystemInfo.Architecture.Bit32) { registryView = RegistryView.Registry64; }
					RegistryKey rk = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, registryView);
					return rk;
				}
			}

			public override FeatureStatus Status
			{
				get
				{
					FeatureStatus status = null;
					// The OS version selects which registry layout is probed.
					if (OperatingSystemInfo.IsWindows8OrNewer)
					{
						// On Windows 8 and newer 
						const string featureID = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Component Based Servicing\Packages";
						const string packagePrefix = "Microsoft-Windows-NetFx-Shared-WCF-HttpActivation";
						const int CurrentStateInstalled = 112;
						using (var packagesSection = Registry.OpenSubKey(featureID))
						{
							if (packagesSection != null)
							{
								// Every package whose name starts with the prefix overwrites
								// status, so if none is installed the result comes from the last
								// one examined. For example, with two matches where the first has
								// another state and the second equals CurrentStateInstalled, the
								// scan ends Available on the second.
								foreach (string subkey in packagesSection.GetSubKeyNames())
								{
									if (subkey.StartsWith(packagePrefix))
									{
										using (RegistryKey packageSection = packagesSection.OpenSubKey(subkey))
										{
											if (packageSection != null)
											{
												var currentState = (int)packageSection.GetValue("CurrentState");
												FeatureStatusType statusType = currentState == CurrentStateInstalled
																				   ? FeatureStatusType.Available
																				   : FeatureStatusType.Unavailable;
												status = new FeatureStatus(statusType);
											}
											// Packages whose names match the prefix are examined
											// until one is found in the installed state.
											if (status != null && status.Type == FeatureStatusType.Available)
											{
												break;
											}
										}
									}
								}
								// Still null when no subkey starts with the prefix, or when no
								// matching key could be opened.
								if (status == null)
								{
									status = new FeatureStatus(FeatureStatusType.Unavailable,
																new CommonException(GetType(), "No such registry subkey: '{0}'", packagePrefix));
								}
							}
							else
							{
								status = new FeatureStatus(FeatureStatusType.Unavailable,
							                               new CommonException(
															   GetType(),
															   "No such registry path: '{0}'",
															   featureID));
							}
						}
					}
					else
					{
						// Before Windows 8
						const string featureID = @"Software\Microsoft\NET Framework Setup\NDP\v3.0\Setup\Windows Communication Foundation";
						using (var section = Registry.OpenSubKey(featureID))
						{
							if (section != null)
							{
								// The match is exact and case-sensitive, as in the ASP.NET probe.
								bool httpActivationInstalled = section.GetSubKeyNames().Any(subkey => string.Equals(subkey, "HTTPActivation"));
								if (httpActivationInstalled)
								{
									status = new FeatureStatus(FeatureStatusType.Available);
								}
								else
								{
									status = new FeatureStatus(FeatureStatusType.Unavailable, new CommonException(GetType(), "No such registry subkey: '{0}'", "HTTPActivation"));
								}
							}
							else
							{
								status = new FeatureStatus(FeatureStatusType.Unavailable,
																new CommonException(GetType(), "No such registry path: '{0}'", featureID));
							}
						}
					}

					// Every branch above assigns status, so the value returned here is never null.
					return status;
				}
			}

			public override FeatureGroup Group
			{
				get { return KnownGroups.Custom; }
			}
		}
	}
}
