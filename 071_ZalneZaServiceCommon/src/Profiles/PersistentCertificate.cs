using System;
using System.Security.Cryptography.X509Certificates;

namespace ZalneZa.Service.Common.Profiles
{
	/// <summary>
	/// A certificate of a connection profile, kept as the bytes the profile writes to its file.
	/// </summary>
	public sealed class PersistentCertificate
	{
		private readonly X509Certificate2 _certificate;
		private readonly Action<byte[]> _store;

		/// <summary>
		/// A certificate whose bytes are written through <paramref name="store"/> on Save.
		/// </summary>
		public PersistentCertificate(X509Certificate2 certificate, Func<byte[]> load, Action<byte[]> store)
			: this(load, store)
		{
			_certificate = certificate;
		}

		/// <summary>
		/// A certificate whose bytes are already stored (read back from a profile file).
		/// </summary>
		public PersistentCertificate(Func<byte[]> load, Action<byte[]> store)
		{
			_store = store;
		}

		/// <summary>
		/// Hands the certificate's bytes to the profile; stored bytes stay as they are.
		/// </summary>
		public void Save()
		{
			if (_certificate != null)
			{
				_store(_certificate.Export(X509ContentType.Pfx));
			}
		}
	}
}
