using ZalneZa.Service.Common.Web.Features.Tools;

namespace ZalneZa.Service.Common.Web.Features
{
	/// <summary>
	/// Provides consuming implementations with environment infromation obtained from the current process.
	/// </summary>
	public class EnvironmentProvider : IEnvironmentProvider
	{
		#region Fields

		/// <summary>
		/// This single instance is the only one; the private constructor prevents creating others.
		/// </summary>
		private static readonly IEnvironmentProvider CurrentEnvironment = new EnvironmentProvider();

		#endregion

		#region Private Constructor

		private EnvironmentProvider()
		{
			_systemInfo = OperatingSystemInfo.Current;
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Gets the current environment provider.
		/// </summary>
		public static IEnvironmentProvider Current { get { return CurrentEnvironment; } }

		#endregion

		#region IEnvironmentProvider

		/// <summary>
		/// Gets the path of HTTPActivation registry key.
		/// </summary>
		public string RegistryFeaturePath
		{
			get { return @"Software\Microsoft\InetStp\Components\"; }
		}

		private readonly OperatingSystemInfo _systemInfo;

		/// <summary>
		/// Gets the OS system information.
		/// </summary>
		public OperatingSystemInfo SystemInfo { get { return _systemInfo; } }

		#endregion
	}
}
