namespace AlnoLix.Controls
{
	using System;
	using System.IO;
	using System.Xml.Serialization;
	using Microsoft.Win32;

	/// <summary>
	/// The user's filter settings of the controls, per repository: each object is stored as XML in a
	/// value named after its type (and the optional key) under the repository's id.
	/// </summary>
	public sealed class RegistryUserSettings
	{
		private const string Const_RegistryPath = "Software\\TORVODEX AG\\DecisionWare Common Object Store Administration\\UserSettings";
		private static RegistryUserSettings m_Singleton;

		private RegistryUserSettings()
		{
		}

		public static RegistryUserSettings Singleton
		{
			get
			{
				if (m_Singleton == null)
				{
					m_Singleton = new RegistryUserSettings();
				}
				return m_Singleton;
			}
		}

		public SsoFilter2 GetSsoFilter2(Guid cosID, string key)
		{
			return (SsoFilter2)Load(cosID, typeof(SsoFilter2), key);
		}

		public SsoFilterControlDataObject GetSsoFilterControlDataObject(Guid cosID)
		{
			return (SsoFilterControlDataObject)Load(cosID, typeof(SsoFilterControlDataObject), null);
		}

		public NameFilter GetNameFilter(Guid cosID)
		{
			return (NameFilter)Load(cosID, typeof(NameFilter), null);
		}

		public NameFilterControlDataObject2 GetNameFilterControlDataObject2(Guid cosID)
		{
			return (NameFilterControlDataObject2)Load(cosID, typeof(NameFilterControlDataObject2), null);
		}

		public void Save(Guid cosID, object settings, string key)
		{
			StringWriter writer = new StringWriter();
			new XmlSerializer(settings.GetType()).Serialize(writer, settings);
			using (RegistryKey oKey = Registry.CurrentUser.CreateSubKey(Const_RegistryPath + "\\" + cosID.ToString("B")))
			{
				oKey.SetValue(ValueName(settings.GetType(), key), writer.ToString());
			}
		}

		/// <summary>
		/// Null where nothing is stored, or where the stored XML no longer reads as the type.
		/// </summary>
		private object Load(Guid cosID, Type type, string key)
		{
			using (RegistryKey oKey = Registry.CurrentUser.OpenSubKey(Const_RegistryPath + "\\" + cosID.ToString("B")))
			{
				string xml = oKey == null ? null : oKey.GetValue(ValueName(type, key)) as string;
				if (xml == null)
				{
					return null;
				}
				try
				{
					return new XmlSerializer(type).Deserialize(new StringReader(xml));
				}
				catch (InvalidOperationException)
				{
					return null;
				}
			}
		}

		private static string ValueName(Type type, string key)
		{
			return key == null ? type.Name : type.Name + "_" + key;
		}
	}
}
