using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using ZalneZa.Repository.Sso;

namespace FendeZo
{
	/// <summary>
	/// COM view of one registered SsoProvider, over the provider information the server returns.
	/// </summary>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Description("The SsoProviderInfo object")]
	public sealed class SsoProviderInfo
	{
		private ISsoProviderInformation m_Info;

		internal SsoProviderInfo(ISsoProviderInformation info)
		{
			m_Info = info;
		}

		internal ISsoProviderInformation ISsoProviderInformation { get { return m_Info; } }

		[DispId(300000)]
		public Guid ProviderType { get { return m_Info.ProviderType; } }
	}
}
