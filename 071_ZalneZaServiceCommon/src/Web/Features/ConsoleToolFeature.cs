using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using ZalneZa.Common.Exceptions;

namespace ZalneZa.Service.Common.Web.Features
{
	/// <summary>
	/// Base feature implementation detecting whether the feature is installed based on a console application output.
	/// </summary>
	public abstract class ConsoleToolFeature : Feature
	{
		#region Private Properties

		protected abstract string ToolPath { get; }

		/// <summary>
		/// Determines the feature availability status based on the target feature tool output.
		/// </summary>
		/// <param name="toolOutputLines">A collection of target feature tool output lines.</param>
		/// <returns>Current <see cref="FeatureStatus"/> of the feature.</returns>
		protected abstract FeatureStatus GetStatus(IEnumerable<string> toolOutputLines);

		protected virtual string ToolArguments
		{
			get { return string.Empty; }
		}

		#endregion

		#region IFeature Members

		/// <summary>
		/// Gets the current feature availability status.
		/// </summary>
		public sealed override FeatureStatus Status
		{
			get
			{
				FeatureStatus status;
				string exePath = ToolPath;
				// If the tool file is missing, IIS is reported as not installed.
				if (File.Exists(exePath))
				{
					// Setup process configuration settings.
					var process = new Process();
					process.StartInfo = new ProcessStartInfo(exePath, ToolArguments);
					process.StartInfo.WorkingDirectory = Path.GetDirectoryName(exePath);
					process.StartInfo.CreateNoWindow = true;
					process.StartInfo.ErrorDialog = false;
					process.StartInfo.RedirectStandardError = true;
					process.StartInfo.RedirectStandardInput = true;
					process.StartInfo.RedirectStandardOutput = true;
					process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
					process.StartInfo.UseShellExecute = false;

					// Starts the tool process.
					if (process.Start())
					{
						try
						{
							var toolOutputLines = new List<string>();
							// Output is read before waiting for the process to exit, and error output is
							// drained asynchronously, so a full pipe buffer cannot block the tool.
							process.BeginErrorReadLine();
							while (!process.StandardOutput.EndOfStream)
							{
								toolOutputLines.Add(process.StandardOutput.ReadLine());
							}
							process.WaitForExit();
							status = GetStatus(toolOutputLines);
						}
						catch (Exception exception)
						{
							status = new FeatureStatus(FeatureStatusType.Error, exception);
						}
					}
					else
					{
						status = new FeatureStatus(FeatureStatusType.Error);
					}
					// GetStatus may return null when no line matches, and that is reported as
					// Unavailable.
					if (status == null)
					{
						status = new FeatureStatus(FeatureStatusType.Unavailable);
					}
				}
				else
				{
					status = new FeatureStatus(FeatureStatusType.Unavailable, new CommonException(GetType(), "IIS not installed."));
				}
				return status;
			}
		}

		#endregion

		#region Features

		/// <summary>
		/// Feature detecting whether ASP.NET ISAPI module is registered in IIS 7.0/8.0.
		/// </summary>
		public static readonly IFeature AspNetRegistration = new AspNetRegistrationFeature();

		/// <summary>
		/// A collection of all defined features.
		/// </summary>
		public static readonly IEnumerable<IFeature> All = new[]
		{
			AspNetRegistration
		};

		private sealed class AspNetRegistrationFeature : ConsoleToolFeature
		{
			private const string FilterNamePattern = "<filter name=\"";
			private const string ModuleNamePrefix = "ASP.Net_";

			public override string DisplayName
			{
				get { return "ASP.NET Registration"; }
			}

			protected override string ToolPath
			{
				get { return @"c:\Windows\System32\inetsrv\appcmd.exe"; }
			}

			protected override string ToolArguments
			{
				get { return @"list config -section:system.webServer/isapiFilters"; }
			}

			public override FeatureGroup Group
			{
				get { return KnownGroups.Custom; }
			}

			protected override FeatureStatus GetStatus(IEnumerable<string> toolOutputLines)
			{
				FeatureStatus status = null;
				foreach (string line in toolOutputLines)
				{
					if (string.IsNullOrWhiteSpace(line)) { continue; }
					// For example: '<filter name="ASP.Net_4.0.30319_64-2013-09-roll17_A" path="C:\WINDOWS\Microsoft.NET\Framework64\v4.0.30319\aspnet_filter.dll" enabled="true" />'
					string text = line.Trim();
					// Trimming first lets indented XML lines match the filter prefix.
					if (!text.StartsWith(FilterNamePattern))
					{
						// Not a registered module specification.
						continue;
					}

					text = text.Replace(FilterNamePattern, string.Empty);
					// In the example, moduleName is "ASP.Net_4.0.30319_64-2013-09-roll17_A", and
					// the version part reduces to "4.0.30319".
					string moduleName = text.Substring(0, text.IndexOf('"'));
					if (!moduleName.StartsWith(ModuleNamePrefix))
					{
						// Not an ASP.NET module.
						continue;
					}

					string version = moduleName.Replace(ModuleNamePrefix, string.Empty);
					int dashIndex = version.IndexOfAny(new[] { '_', '-' });
					if (dashIndex > -1) { version = version.Substring(0, dashIndex); }
					Version serverVersion;
					if (Version.TryParse(version, out serverVersion))
					{
						// Version(4,0,30319) is not equal to Version(4,0), because the comparison
						// includes build and revision, so only major and minor are compared.
						if (serverVersion.Major == AspNetRequiredVersion.Major && serverVersion.Minor == AspNetRequiredVersion.Minor)
						{
							if (status == null) { status = new FeatureStatus(FeatureStatusType.Available); }
							status.AddExtendedInfo(moduleName, string.Empty);
						}
					}
				}
				return status;
			}

			private static readonly Version AspNetRequiredVersion = new Version(4, 0);
		}

		#endregion
	}
}
